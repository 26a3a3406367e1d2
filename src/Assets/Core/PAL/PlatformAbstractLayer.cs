/*
 * Lazily creates one PlatformAbstractLayer. Its constructor reads the SDK setting and instantiates
 * that class by reflection, exposing it as SDK.
 */
using System;
using UnityEngine;

namespace Assets.Core.PAL
{
    /// <summary>Holds the active channel SDK: the class named in Resources/Settings/SDK ("sdk = Name"), DefaultSDK unless set.</summary>
    public class PlatformAbstractLayer
    {
        static PlatformAbstractLayer _instance;

        public static PlatformAbstractLayer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlatformAbstractLayer();
                }
                return _instance;
            }
        }

        public SDKInterface SDK { get; private set; }

        private PlatformAbstractLayer()
        {
            string name = "DefaultSDK";
            TextAsset asset = ResourceMgr.Load("Settings/SDK") as TextAsset;
            if (asset != null)
            {
                foreach (string line in asset.text.Split('\n'))
                {
                    // A line counts only if it splits around '=' into exactly two parts, the key
                    // is "sdk" and the value is not empty. For example, "sdk = PPSDK" picks PPSDK,
                    // and a later valid line overrides an earlier one.
                    string[] kv = line.Split('=');
                    if (kv.Length == 2 && kv[0].Trim() == "sdk" && kv[1].Trim().Length > 0)
                    {
                        name = kv[1].Trim();
                    }
                }
            }
            Debug.Log("SDK: " + name);
            // The name is resolved in this namespace, for example Assets.Core.PAL.PPSDK, and the
            // class needs a public parameterless constructor.
            SDK = (SDKInterface)Activator.CreateInstance(Type.GetType(typeof(PlatformAbstractLayer).Namespace + "." + name));
        }
    }
}
