using Assets.GameLogic.Data;

namespace Assets.GameLogic.GameModules.VIPModule
{
    /// <summary>A VIP level: its privileges and salary from the data, and whether its gift and salary can be taken.</summary>
    public class VIPInfo
    {
        public VIPInfo(bool getGift, bool getSalary, VipData data, VipSalaryData salaryData)
        {
            GetVipGift = getGift;
            GetVipSalary = getSalary;
            BasData = data;
            SalaryData = salaryData;
        }

        public bool GetVipGift { get; set; }
        public bool GetVipSalary { get; set; }
        public VipData BasData { get; private set; }
        public VipSalaryData SalaryData { get; private set; }
    }
}
