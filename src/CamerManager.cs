/*
 * Plays camera effects as named states on the Animator attached to the same object. Other code
 * reaches it through the static Instance, which Awake sets.
 */
using UnityEngine;

public class CamerManager : MonoBehaviour
{

    public static CamerManager Instance;
    private void Awake()
    {
        Instance = this;
        m_Animator = transform.GetComponent<Animator>();
    }
    private Animator m_Animator;

    public void Pause(bool pause)
    {
        // Normal mode follows Time.timeScale, so a pause that sets the time scale to zero also
        // freezes the camera animation. UnscaledTime keeps the animation running whatever the time
        // scale is.
        m_Animator.updateMode = pause ? AnimatorUpdateMode.Normal : AnimatorUpdateMode.UnscaledTime;
    }

    public void PlayZoom()
    {
        m_Animator.Play("cameraIn");
    }

    public void PlayPull()
    {
        m_Animator.Play("cameraOut");
    }

    public void PlayGameOver()
    {
        m_Animator.Play("gameOver");
    }

    public void ResetSetting()
    {
        m_Animator.Play("NULL");
        transform.localScale = Vector3.one;
        transform.position = new Vector3(83.5f, 2.2f, -6.9f);
    }
}
