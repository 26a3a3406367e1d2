/*
 * Stores the fight-finish message. It registers on construction, and each CMD_FIGHT_FINSC replaces
 * Result with a freshly decoded message. BattleModule.Update reads a non-null Result as the end of
 * the fight.
 */
using System;
using CProto;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.GameLogic.GameModules.BattleModule
{
    /// <summary>Keeps the battle's result when the server sends it.</summary>
    public class BattleResultManager : IDisposable
    {
        public CMD_FIGHT_FINSC Result;

        public BattleResultManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_FIGHT_FINSC, OnFightFin);
        }

        void OnFightFin(ref byte[] data, int msgLen)
        {
            Result = new CMD_FIGHT_FINSC();
            Result.Decode(ref data, 0, msgLen);
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_FIGHT_FINSC, OnFightFin);
        }
    }
}
