/*
 * A plain data holder for one activity entry: name, description, start and end times, open and
 * all-day flags, an icon, level bounds and a link query string. It has no methods or behaviour of
 * its own, so other code fills and reads its fields.
 */
using UnityEngine;

namespace Assets.GameLogic.GameModules.ActivityModule
{
    public class STActivityInfo
    {
        public uint nBaseId;
        public string strName;          //活动名称
        public string strDesc;          //活动描述
        public uint nStartTime;         //活动开启时间
        public uint nEndTime;           //活动结束时间
        public bool bOpen;              //是否开启
        public bool bAllDay;            //是否全天
        public string strIcon;
        public int minLevel;            //开启等级限制
        public int maxLevel;            //关闭等级限制
        public int nStartState;
        public int dontShowInMainUI;
        //活动链接
        public string queryString;      //链接url

        public int nHPPercent;
    }
}
