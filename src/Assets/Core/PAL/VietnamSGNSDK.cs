namespace Assets.Core.PAL
{
    /// <summary>The Vietnamese (SGN) channel's SDK adapter; the message receiver only holds a reference to it.</summary>
    public class VietnamSGNSDK
    {
    }
}
