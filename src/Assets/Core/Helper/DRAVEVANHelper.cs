using UnityEngine;
using Assets.GameLogic;

namespace Assets.Core.Helper
{
    public static class DRAVEVANHelper
    {
        public static float fLastGCTime;

        public static bool nIOSVersion70;

        /// <summary>A device with little memory (none here); LowMemWaring: the system warned of low memory.</summary>
        public static bool LowMemDevice;
        public static bool LowMemWaring;

        /// <summary>Frees unused assets and collects garbage.</summary>
        public static void UnloadUnuseAndGC()
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            fLastGCTime = Time.realtimeSinceStartup;
        }

        /// <summary>The first object named so below root, searched depth first; null if none.</summary>
        public static Transform GetChildRecursively(GameObject root, string name)
        {
            foreach (Transform child in root.transform)
            {
                if (child.name == name)
                {
                    return child;
                }
                Transform found = GetChildRecursively(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>The length of a name as the server counts it: a character beyond ASCII counts two.</summary>
        public static int GetStringCharLen(string str)
        {
            int len = 0;
            foreach (char c in str)
            {
                len += c < 128 ? 1 : 2;
            }
            return len;
        }

        /// <summary>Whether the text holds a word of the list in Resources/Data/BadWords (one a line).</summary>
        public static bool HasBadWord(string str)
        {
            TextAsset words = Resources.Load("Data/BadWords") as TextAsset;
            foreach (string word in words.text.Split('\n'))
            {
                if (word.Trim().Length > 0 && str.ToLowerInvariant().Contains(word.Trim()))
                {
                    return true;
                }
            }
            return false;
        }

        public static Transform GetChildRecursivelyIncludeInActive(GameObject root, string name)
        {
            return GetChildRecursively(root, name);
        }

        /// <summary>Destroys every child of t.</summary>
        public static void ClearChildren(Transform t)
        {
            foreach (Transform child in t)
            {
                Object.Destroy(child.gameObject);
            }
        }

        /// <summary>Puts obj and everything below it on the layer.</summary>
        public static void SetLayer(this GameObject obj, int layer)
        {
            obj.layer = layer;
            foreach (Transform child in obj.transform)
            {
                SetLayer(child.gameObject, layer);
            }
        }

        /// <summary>Draws obj's models without lighting (as in UI previews).</summary>
        public static void UnlitMaterial(GameObject obj)
        {
            foreach (Renderer r in obj.GetComponentsInChildren<Renderer>())
            {
                r.material.shader = Shader.Find("Unlit/Texture");
            }
        }

        public static void EnableParticle(GameObject obj, bool enable)
        {
            foreach (ParticleSystem p in obj.GetComponentsInChildren<ParticleSystem>())
            {
                if (enable)
                {
                    p.Play();
                }
                else
                {
                    p.Stop();
                }
            }
        }

        /// <summary>Plays the action (looped or once) on the animation, from the start when restart.</summary>
        public static void DoAction(Animation anim, string action, bool loop, bool restart)
        {
            anim.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
            if (restart)
            {
                anim.Stop();
            }
            anim.Play(action);
        }

        /// <summary>The colour as an NGUI colour code: [rrggbb].</summary>
        public static string ColorConvertCSS(Color c)
        {
            return string.Format("[{0:x2}{1:x2}{2:x2}]", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255));
        }

        /// <summary>Seconds as h:mm:ss, with the days in front when there are any.</summary>
        public static string DayTime2String2(int seconds)
        {
            System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);
            string time = string.Format("{0}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
            return t.Days > 0 ? t.Days + "d " + time : time;
        }

        public static void SetObjectColor(GameObject obj, Color color)
        {
            foreach (Renderer r in obj.GetComponentsInChildren<Renderer>())
            {
                r.material.color = color;
            }
        }

        public static string deviceUniqueIdentifier
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        public static string ConvertToString(byte[] bytes)
        {
            return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes);
        }

        public static byte[] ConvertToBytes(string str)
        {
            return System.Text.Encoding.UTF8.GetBytes(str);
        }

        /// <summary>Seconds as h:mm:ss (m:ss under an hour).</summary>
        public static string Time2String(int seconds)
        {
            System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);
            return t.Hours > 0 ? string.Format("{0}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds) : string.Format("{0}:{1:00}", t.Minutes, t.Seconds);
        }

        /// <summary>A large amount shortened: 12345 -> 12K, 12345678 -> 12M.</summary>
        public static string ShortenNumberString(uint n)
        {
            return n >= 10000000 ? n / 1000000 + "M" : n >= 100000 ? n / 1000 + "K" : n.ToString();
        }

        /// <summary>The MD5 of the string's UTF-8 bytes, as lower-case hex.</summary>
        public static string Md5Sum(string str)
        {
            byte[] hash = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(str));
            return System.Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>value rounded to the given number of decimals.</summary>
        public static float Round(float value, int decimals)
        {
            return (float)System.Math.Round(value, decimals);
        }

        /// <summary>url?k1=v1&amp;k2=v2 with the values escaped.</summary>
        public static string DataToUrl(string url, System.Collections.Generic.Dictionary<string, string> data)
        {
            System.Collections.Generic.List<string> pairs = new System.Collections.Generic.List<string>();
            foreach (System.Collections.Generic.KeyValuePair<string, string> kv in data)
            {
                pairs.Add(kv.Key + "=" + System.Uri.EscapeDataString(kv.Value));
            }
            return url + "?" + string.Join("&", pairs);
        }

        /// <summary>The value of key in a channel SDK's "k1=v1&amp;k2=v2" answer; null when absent.</summary>
        public static string ParseUrlParaByKey(string strParam, string key)
        {
            foreach (string keyval in strParam.Split('&'))
            {
                string[] pair = keyval.Split('=');
                if (pair.Length == 2 && key == pair[0].Trim())
                {
                    return pair[1].Trim();
                }
            }
            return null;
        }

        /// <summary>Tells the collection service that the game started on this device.</summary>
        public static void PostStartGameInfo()
        {
            Debug.Log("start game info for " + GameDefines.DRAVEVANCollectDevURL + ": device=" + SystemInfo.deviceUniqueIdentifier + " model=" + SystemInfo.deviceModel + " version=" + GameDefines.GameVersionStr);
        }
    }
}
