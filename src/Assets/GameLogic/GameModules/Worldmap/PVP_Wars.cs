/*
 * Two plain holders: a boss-kill entry with a name, a rank and coin and crystal amounts, and a map
 * entry pairing server map data with its bid table record. The map entry's bid result defaults to
 * 0, and its battle state is left for callers to set.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    using Assets.Core;
    using Assets.GameLogic.Data;
    using CProto;

    public class KillBossInfo
    {
        public int Coin;
        public int Crystal;
        public string Name;
        public int Ranking;

        public KillBossInfo(string name, int ranking, int coin, int crystal)
        {
            this.Name = name;
            this.Ranking = ranking;
            this.Coin = coin;
            this.Crystal = crystal;
        }
    }

    public class PVPMapInfo
    {
        public int BattleState;
        public int BidResult;
        public GangbidData BaseData;
        public CProto.MapData MapData;

        public PVPMapInfo(CProto.MapData mapData, GangbidData baseData, int result = 0)
        {
            this.MapData = mapData;
            this.BaseData = baseData;
            this.BidResult = result;
        }
    }
}
