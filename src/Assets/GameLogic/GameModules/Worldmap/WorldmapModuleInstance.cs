using Assets.Core;

namespace Assets.GameLogic.GameModules.Worldmap
{
    /// <summary>WorldmapModule.Instance, as its callers write it: the module's one instance (Module&lt;WorldmapModule&gt;).</summary>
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
}
