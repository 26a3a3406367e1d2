/*
 * Parses the 360 SDK's JSON member report into three string fields.
 */
using System.Text.Json;

namespace Assets.Core.PAL
{
    /// <summary>The signed-in 360 user as the SDK reports it (JSON: id, name, ticket).</summary>
    public class QH360MemberInfo
    {
        public string id;
        public string name;
        public string ticket;

        public QH360MemberInfo(string infoStr)
        {
            JsonElement info = JsonDocument.Parse(infoStr).RootElement;
            JsonElement v;
            // A missing key yields an empty string, and a present value of any JSON kind becomes
            // its text form.
            id = info.TryGetProperty("id", out v) ? v.ToString() : string.Empty;
            name = info.TryGetProperty("name", out v) ? v.ToString() : string.Empty;
            ticket = info.TryGetProperty("ticket", out v) ? v.ToString() : string.Empty;
        }
    }
}
