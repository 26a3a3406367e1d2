using UnityEngine;

/// <summary>The formation grid shown under the fighters; Rewind plays its showing backwards.</summary>
public class ShowFormation : MonoBehaviour
{
    public void Rewind()
    {
        if (animation != null)
        {
            animation.Stop();
        }
    }
}
