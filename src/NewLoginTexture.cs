/*
 * Puts the inspector-assigned Texture on the UITexture of the same object at start, logging an
 * error instead if either is missing.
 */
using UnityEngine;

public class NewLoginTexture : MonoBehaviour
{
    //使用的Texture
    public Texture Texture;
    void Start()
    {
        UITexture ui = GetComponent<UITexture>();
        if (ui == null || Texture == null)
        {
            Debug.LogError("NewLoginTexture null");
            return;
        }
        ui.mainTexture = Texture;
    }
    void Update()
    {
    }
}
