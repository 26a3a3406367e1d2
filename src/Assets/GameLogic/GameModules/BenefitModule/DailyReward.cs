namespace Assets.GameLogic.GameModules.BenefitModule
{
    /// <summary>A line of the sign-in list: a kind of benefit, what it gives and costs, and its state (0 closed, 1 to take, 2 taken).</summary>
    public class DailyReward
    {
        public BenefitModule.RewardType Type;
        public int Level;
        public int Count;
        public int Gold;
        public string Icon;
        public int VipLevel;
        public int Times;
        public object Param;
        public string Callback;
        public int state;
        public string Name;

        public DailyReward(BenefitModule.RewardType type, int level, int count, int gold, string icon, int vipLevel, int times, object param, string callback, int state, string name)
        {
            Type = type;
            Level = level;
            Count = count;
            Gold = gold;
            Icon = icon;
            VipLevel = vipLevel;
            Times = times;
            Param = param;
            Callback = callback;
            this.state = state;
            Name = name;
        }
    }
}
