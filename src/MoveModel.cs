/*
 * Moves a transform toward a target fixed at construction: its starting position plus dir times
 * moveDis. Update must run every frame. Once the transform is within the stop distance, movement
 * ends and the callbacks chained through OnComplete fire once. Start records the starting x that
 * GetCurNor measures against.
 */
using UnityEngine;
public static class MoveModelUtil
{
    public static MoveModel OnComplete(this MoveModel move, System.Action action)
    {
        // Callbacks accumulate with +=, and the model is returned so calls can be chained.
        move._OnComplete += action;
        return move;
    }
}

public class MoveModel
{
    private float m_MoveDis;

    private float m_MoveSpeed;

    private float m_MoveToStopTarget;

    private Vector3 m_Dir;

    public System.Action _OnComplete;

    bool m_IsStart = false;

    Transform m_Trans;

    Vector3 m_TargetPos;

    float m_TransX;
    public MoveModel() { }
    public MoveModel(Transform transform, float moveDis, Vector3 dir, float moveSpeed, float stopDis)
    {
        m_MoveDis = moveDis;
        m_MoveSpeed = moveSpeed;
        m_Dir = dir;
        m_MoveToStopTarget = stopDis;
        m_Trans = transform;
        m_TargetPos = transform.position + dir * moveDis;
    }


    public void Start()
    {
        m_IsStart = true;
        m_TransX = m_Trans.position.x;
    }

    public void Stop()
    {
        m_IsStart = false;
    }

    public void Update()
    {
        if (m_IsStart == true)
        {
            if (Vector3.Distance(m_Trans.position, m_TargetPos) > m_MoveToStopTarget)
            {
                // Each frame covers the fraction deltaTime times speed of the remaining gap, so
                // the move eases out. For example, speed 5 at 60 fps covers about 8% per frame.
                // The stop distance is what ends the move.
                m_Trans.position = Vector3.Lerp(m_Trans.position, m_TargetPos, Time.deltaTime * m_MoveSpeed);
            }
            else
            {
                m_IsStart = false;
                if (_OnComplete != null) _OnComplete();
            }
        }
    }

    public bool IsStart()
    {
        return m_IsStart;
    }

    public float GetCurNor()
    {
        float nor = 0;
        // Passes the larger x first, so the same call handles movement both leftward and
        // rightward.
        if (m_TransX > m_TargetPos.x)
        {
            nor = MathfUtil.Normalized(m_Trans.position.x, m_TransX, m_TargetPos.x);
        }
        else
        {
            nor = MathfUtil.Normalized(m_Trans.position.x, m_TargetPos.x, m_TransX);
        }

        return nor;
    }
}
