using CProto;

namespace Assets.GameLogic.GameModules.MiracleModule
{
    /// <summary>The wing or the pet: takes the server's miracle messages of its type and tells its listeners.</summary>
    public interface MiracleSubSystemInterface
    {
        void RegisterEvent(MiracleMgr.MiracleChange handler);
        void UnregisterEvent(MiracleMgr.MiracleChange handler);
        void OnMiracleInfo(CMD_MIRACLE_INFOSC proto);
        void OnStrengthenMsg(CMD_MIRACLE_WING_STRENGTHENSC proto);
        void OnUpgradeMsg(CMD_MIRACLE_WING_UPGRADESC proto);
        void OnRenameMsg(CMD_MIRACLE_PET_RENAMESC proto);
    }
}
