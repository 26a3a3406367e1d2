using Assets.Core;

namespace Assets.GameLogic.GameModules.ArmyGroupModule
{
    /// <summary>ArmyGroupManager.Instance, as its callers write it: the module's one instance (Module&lt;ArmyGroupManager&gt;).</summary>
    public static class ArmyGroupManagerInstance
    {
        extension(ArmyGroupManager)
        {
            public static ArmyGroupManager Instance
            {
                get { return Module<ArmyGroupManager>.Instance; }
            }
        }
    }
}
