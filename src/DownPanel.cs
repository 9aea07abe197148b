/*
 * Looks up button components on its own transform at Start; the fields are read nowhere else in
 * this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownPanel:MonoBehaviour
{
    private MyButton Left;
    private MyButton Right;
    private Button Def;

    private void Start()
    {
        Left = transform.GetComponent<MyButton>();
        Right = transform.GetComponent<MyButton>();
        Def =transform.GetComponent<Button>();
    }
}
