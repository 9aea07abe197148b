/*
 * Tracks one key and exposes four flags: held, pressed, released and double-tapped. UpDate must be
 * called once per frame, because it clears the previous frame's flags and then reads Input again.
 */
using UnityEngine;

public class DoubleKey
{
    private KeyCode m_KeyCode;
    private int m_KeyDown = 0;
    private bool m_IsDouble = false;
    private bool m_IsKeyDown = false;
    private bool m_IsKeyUp = false;
    private bool m_IsKey = false;
    private Timer m_CD;

    public DoubleKey(KeyCode key)
    {
        m_KeyCode = key;
        m_CD = new Timer(0.05f, false);
        // This callback reports a single press and clears the tap count. It is how a first tap
        // that gets no second tap within the window still turns into a key-down.
        TimerUtil.OnComplete(m_CD, () => { m_IsKeyDown = true; ClearTouchCount(); });
    }

    public bool GetKeyDouble()
    {
        return m_IsDouble;
    }

    public bool GetKeyDown()
    {
        return m_IsKeyDown;
    }

    public bool GetKeyUp()
    {
        return m_IsKeyUp;
    }

    public bool GetKey()
    {
        return m_IsKey;
    }

    public void ClearTouchCount()
    {
        m_CD.Stop();
        m_KeyDown = 0;
    }

    public void UpDate()
    {
        // Each flag lasts one frame. m_CD.Update runs after this reset, so a flag set by its
        // callback stays true for the rest of this frame.
        if (m_IsDouble) m_IsDouble = false;
        if (m_IsKeyDown) m_IsKeyDown = false;
        if (m_IsKeyUp) m_IsKeyUp = false;
        if (m_IsKey) m_IsKey = false;
        m_CD.Update();


        if (Input.GetKeyDown(m_KeyCode))
        {
            m_KeyDown++;
            // If a press arrives while the window is still running, it counts as the second tap.
            // The count jumps to 2, so the block below raises m_IsDouble and stops the window.
            if (m_CD.IsStart()) m_KeyDown = 2;
            if (m_KeyDown == 1) m_CD.ResetStart();
        }
        if (m_KeyDown == 2)
        {
            m_IsDouble = true;
            m_KeyDown = 0;
            m_CD.Stop();
        }

        if (Input.GetKey(m_KeyCode))
        {
            m_IsKey = true;
        }

        if (Input.GetKeyDown(m_KeyCode))
        {
            m_IsKeyDown = true;
        }
        if (Input.GetKeyUp(m_KeyCode))
        {
            m_IsKeyUp = true;
        }
    }
}
