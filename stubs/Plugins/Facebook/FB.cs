// Stand-in for the Facebook Unity SDK (FB, FBResult, Facebook.MiniJSON): no Facebook here. Init answers at once;
// a login waits for the native side's answer, delivered as the player's
// `send UnityFacebookSDKPlugin OnLoginComplete {json}` (as UnitySendMessage would): "user_id" and "access_token"
// sign the user in, and the profile fields given with them ("name", "email") answer FB.API's "/me"-style queries.
using System.Collections.Generic;
using System.Text.Json;
using Facebook;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isGameShown);

    public delegate void FacebookDelegate(FBResult result);

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    /// <summary>The game object that the native side sends its answers to.</summary>
    public class FacebookPlugin : MonoBehaviour
    {
        void OnLoginComplete(string json)
        {
            FB.LoginComplete(json);
        }
    }
}

namespace Facebook.MiniJSON
{
    /// <summary>MiniJSON's reader: objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, numbers long or double.</summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return Convert(doc.RootElement);
            }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) list.Add(Convert(x));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }
    }
}

public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }

    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }
}

public static class FB
{
    static FacebookDelegate _loginCallback;
    static Dictionary<string, object> _user;

    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; } = "";
    public static string AccessToken { get; private set; } = "";

    /// <summary>
    /// Init creates the UnityFacebookSDKPlugin receiver and calls onInitComplete; onHideUnity and
    /// authResponse are ignored in this stub, whereas the Facebook SDK keeps onHideUnity and calls
    /// it when its dialogs hide or show the game.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        Debug.Log("FB.Init");
        if (GameObject.Find("UnityFacebookSDKPlugin") == null)
        {
            new GameObject("UnityFacebookSDKPlugin").AddComponent<FacebookPlugin>();
        }
        if (onInitComplete != null) onInitComplete();
    }

    public static void Login(string scope, FacebookDelegate callback = null)
    {
        Debug.Log("FB.Login " + scope + ": waiting for UnityFacebookSDKPlugin.OnLoginComplete");
        _loginCallback = callback;
    }

    internal static void LoginComplete(string json)
    {
        _user = Facebook.MiniJSON.Json.Deserialize(json) as Dictionary<string, object> ?? new Dictionary<string, object>();
        IsLoggedIn = _user.ContainsKey("user_id") && _user.ContainsKey("access_token");
        UserId = IsLoggedIn ? _user["user_id"].ToString() : "";
        AccessToken = IsLoggedIn ? _user["access_token"].ToString() : "";
        FacebookDelegate callback = _loginCallback;
        _loginCallback = null;
        if (callback != null) callback(new FBResult(json, _user.ContainsKey("error") ? _user["error"].ToString() : null));
    }

    public static void Logout()
    {
        Debug.Log("FB.Logout");
        IsLoggedIn = false;
        UserId = AccessToken = "";
        _user = null;
    }

    /// <summary>Answers "ID?fields=a,b" for the signed-in user from the profile given at login.</summary>
    public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
    {
        // method and formData only reach the log in this stub; the Facebook SDK sends them with
        // its Graph API request.
        Debug.Log("FB.API " + method + " " + query);
        if (!IsLoggedIn)
        {
            callback(new FBResult(null, "not logged in"));
            return;
        }
        var answer = new Dictionary<string, object> { { "id", UserId } };
        int q = query.IndexOf("fields=");
        if (q >= 0)
            foreach (string field in query.Substring(q + 7).Split(','))
                if (_user.ContainsKey(field)) answer[field] = _user[field];
        callback(new FBResult(JsonSerializer.Serialize(answer)));
    }
}
