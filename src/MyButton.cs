using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// On-screen hold button: pointer down calls OnEnterOnce, then OnEnter; pointer up calls OnExit. A button
/// that is not interactable takes no press.
/// </summary>
public class MyButton : Button
{
    public Action OnEnterOnce;
    public Action OnEnter;
    public Action OnExit;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (!IsInteractable())
        {
            return;
        }
        if (OnEnterOnce != null)
        {
            OnEnterOnce();
        }
        if (OnEnter != null)
        {
            OnEnter();
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (OnExit != null)
        {
            OnExit();
        }
    }
}
