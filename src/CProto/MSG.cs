namespace CProto
{
    /// <summary>
    /// The one set of message ids. A request CMD_XCS and its answer CMD_XSC share one id; MsgID, ProtoID and
    /// C2SPROTO name the same ids in the styles that the modules use. Each area adds its ids in a file of its own
    /// (these classes are partial).
    /// </summary>
    public static partial class MSG
    {
    }

    public static partial class ProtoID
    {
    }

    public static partial class C2SPROTO
    {
    }
}

namespace Assets.Core.Network
{
    /// <summary>The ids in MsgID style. It sits in Assets.Core.Network, where all its callers see it (TacticsModule has no using CProto).</summary>
    public static partial class MsgID
    {
    }
}
