namespace Assets.Core.PAL
{
    /// <summary>The 360 SDK's token answer, as the message receiver keeps it (nothing reads its fields).</summary>
    public class QH360TokenInfo
    {
        public QH360TokenInfo(string infoStr)
        {
        }
    }
}
