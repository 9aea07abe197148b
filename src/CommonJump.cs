/*
 * Shows one of four icons for a jump type, fades it through the Alpha field each frame, and hands
 * its parent back to CreatObjManager when a timer runs out. Awake builds the timer before OnEnable
 * restarts it, so every activation of a reused object gets a fresh countdown.
 */
using System.Resources;
using UnityEngine;

public class CommonJump:MonoBehaviour
{
    public enum JumpType
    {
        Weak,
        Def,
        CDef,
        Double
    }

    public float Alpha;

    private Timer m_DestroyTimer;

    public SpriteRenderer sprite;
    private void Awake()
    {
        // The parent transform, not this object, is what goes to DestroyEff when Timer(2)
        // completes.
        m_DestroyTimer = TimerUtil.OnComplete(new Timer(2), () =>
        {
            Singleton<CreatObjManager>.Instance.DestroyEff(transform.parent);
        });
    }

    public void Update()
    {
        // The color is rebuilt because only its alpha should follow the Alpha field; red, green
        // and blue are kept.
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Alpha);
        m_DestroyTimer.Update();
    }

    private void OnEnable()
    {
        m_DestroyTimer.ResetStart();
    }

    public void Show(JumpType type)
    {
       switch (type)
        {
            case JumpType.Weak:
                sprite.sprite = Singleton<SpriteManager>.Instance.GetIcon("xieqi");
                break;
            case JumpType.Def:
                sprite.sprite = Singleton<SpriteManager>.Instance.GetIcon("cambo12");
                break;
            case JumpType.CDef:
                sprite.sprite = Singleton<SpriteManager>.Instance.GetIcon("cambo13");
                break;
            case JumpType.Double:
                sprite.sprite = Singleton<SpriteManager>.Instance.GetIcon("cambo14");
                break;

        }
}

}
