using UnityEngine;
using Assets.Core.PAL;

namespace ForAndroid
{
    /// <summary>The Android side's message handler (UMessage in the channel SDKs): hands each native message to the active SDK; the channels' answers reach the *MessageReceiver objects.</summary>
    public class UnityMessageHandler : MonoBehaviour
    {
        void OnSDKInit(string param)
        {
            Debug.Log("OnSDKInit " + param);
            UCSDK sdk = PlatformAbstractLayer.Instance.SDK as UCSDK;
            if (sdk != null)
            {
                sdk.OnSDKInit(int.Parse(param));
            }
        }

        /// <summary>Several values come as one string joined by ';'.</summary>
        void OnLoginRsp(string param)
        {
            Debug.Log("OnLoginRsp " + param);
            SDKInterface sdk = PlatformAbstractLayer.Instance.SDK;
            string[] args = param.Split(';');
            if (sdk is UCSDK)
            {
                (sdk as UCSDK).OnLoginRsp(args[0], args[1]);
            }
            else if (sdk is KuaiYongSDK)
            {
                (sdk as KuaiYongSDK).OnLoginRsp(args[0], args[1], args[2]);
            }
            else if (sdk is TaiwanSDK)
            {
                (sdk as TaiwanSDK).OnLoginRsp(param, new GameAccount());
            }
            else
            {
                Call(sdk, "OnLoginRsp", param);
            }
        }

        void OnLogout(string param)
        {
            Debug.Log("OnLogout " + param);
            Call(PlatformAbstractLayer.Instance.SDK, "OnLogout", null);
        }

        /// <summary>The one-string (or no-argument) callback of that name on the SDK classes that have it (Anzhi, Baidu, CW, DJ91, DJJ, Dianjin, Elmero, MelveRo, Downjoy, DuoKu, Gfan, Huawei, UC ...).</summary>
        static void Call(SDKInterface sdk, string name, string param)
        {
            System.Reflection.MethodInfo method = sdk.GetType().GetMethod(name, param == null ? System.Type.EmptyTypes : new[] { typeof(string) });
            if (method != null)
            {
                method.Invoke(sdk, param == null ? null : new object[] { param });
            }
        }
    }
}
