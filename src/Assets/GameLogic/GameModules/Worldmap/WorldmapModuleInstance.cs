using Assets.Core;
using Assets.GameLogic.GameModules.Worldmap;

/// <summary>WorldmapModule.Instance, as its callers write it: the module's one instance (Module&lt;WorldmapModule&gt;).
/// In the global namespace so that callers without a `using` of Worldmap (DungeonState) find it too.</summary>
public static class WorldmapModuleInstance
{
    extension(WorldmapModule)
    {
        public static WorldmapModule Instance
        {
            get { return Module<WorldmapModule>.Instance; }
        }
    }
}
