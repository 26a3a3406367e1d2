/*
 * Toggles every MonoBehaviour under this object, inactive ones included; when shown, it restarts
 * tweenScale from zero scale so the bar grows in.
 */
using UnityEngine;

public class CharacterBarPvp : MonoBehaviour 
{
    public UILabel meLabel;
    public UILabel cpLabel;
    public TweenScale tweenScale;

    public void Show(bool show)
    {
        for (int i = 0; i < GetComponentsInChildren<MonoBehaviour>(true).Length; i++)
        {
            var uiBase = GetComponentsInChildren<MonoBehaviour>(true)[i];
            uiBase.enabled = show;
        }

        if (show)
        {
            tweenScale.transform.localScale = Vector3.zero;
            tweenScale.Reset();
            tweenScale.Play(true);
        }
    }
}
