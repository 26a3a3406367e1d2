using UnityEngine;

namespace ForAndroid
{
    /// <summary>The Android side's message handler (UMessage in the channel SDKs); the channels' answers reach the *MessageReceiver objects.</summary>
    public class UnityMessageHandler : MonoBehaviour
    {
    }
}
