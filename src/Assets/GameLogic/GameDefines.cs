/*
 * Holds game-wide static settings: a shared config reference, server address strings, a resource
 * version, occupation name strings, quality colours and several enums. QualityBGColor and
 * QualityTextColor look up a quality level in two parallel eight-entry colour tables. Levels
 * outside the table are clamped to the nearest end. The QualityType values White through DeepBlue
 * run from 0 to 7, which matches the table indices, and Max is 8.
 */
using UnityEngine;

namespace Assets.GameLogic
{
    public static class GameDefines
    {
        /// <summary>
        /// It is static and unassigned here, so it stays null until other code sets it.
        /// </summary>
        public static Assets.GameLogic.Data.GlobalConfig CSConfig;

		/// <summary>
		/// 账号系统服地址
		/// </summary>
		public static string DRAVEVANAcountURL = "http://account.example/api/rest.php";
		
		/// <summary>
		/// 资源版本号（安卓默认）
		/// </summary>
		public static uint GameVersion = 1;

        /// <summary>
        /// Kept alongside the numeric GameVersion, but the two are separate fields and this class
        /// does not keep them in step.
        /// </summary>
        public static string GameVersionStr = "1";
        /// <summary>
        /// 检测新版本地址，在quickstart内部赋予
        /// </summary>
        public static string DRAVEVANNewVersionNotifyURL = "http://www.update.example/test.php";
        /// <summary>
        /// 统计玩家数据地址
        /// </summary>
        public static string DRAVEVANCollectDevURL = "http://account.example/usrinfo.php";

		

        /// 职业
        public static string[] OcupationName = new string[] { "ocupation_warrior", 
                                                              "ocupation_gunman", 
                                                              "ocupation_magician", 
                                                              "ocupation_guard", 
                                                              "ocupation_flamen", 
                                                              "ocupation_wizard", 
                                                              "ocupation_assassin", 
                                                              "ocupation_valiant" };

        /// <summary>
        /// Both colour tables must keep exactly eight entries in QualityType order, because the
        /// lookup methods hard-code 8 and 7 as their bounds.
        /// </summary>
        private static Color[] qualityBGColor = new Color[8]
        {
            new Color(0x48/255f,0x48/255f,0x48/255f),//一般（白）
            new Color(0x2F/255f,0xA2/255f,0x42/255f),//优秀（绿）
            new Color(0x18/255f,0xAA/255f,0xDB/255f),//精良（蓝）
            new Color(0xAD/255f,0x21/255f,0xBE/255f),//卓越（紫）
            new Color(0xD3/255f,0x93/255f,0x02/255f),//史诗（金）
            new Color(0xF7/255f,0x50/255f,0x04/255f),//传说（绿化）
            new Color(0xff/255f,0x00/255f,0x00/255f),//鸿蒙（红）
            new Color(0x0D/255f,0x00/255f,0xC3/255f)//仙器（深蓝）
        };

        private static Color[] qualityTextColor = new Color[8]
        {
            Color.white,//一般（白）
            Color.green,//优秀（绿）
            new Color(0x18/255f,0xAA/255f,0xDB/255f),//精良（蓝）
            Color.magenta,//卓越（紫）
            new Color(0xff/255f, 0.82f, 0x00/255f),//史诗（金）
            new Color(0xf7/255f, 0x50/255f, 0x04/255f),//传说（绿化）
            new Color(0xff/255f, 0x00/255f, 0x00/255f),//鸿蒙（红）
            new Color(0x28/255f, 0x6f/255f, 0xff/255f)//仙器（深蓝）
        };

        /// <summary>
        /// Levels 0 to 7 index the table directly, 8 or more returns entry 7, and negative levels
        /// return entry 0. So QualityBGColor(12) gives the last colour and QualityBGColor(-1) gives
        /// the first.
        /// </summary>
        public static Color QualityBGColor(int quality)
        {
            if (quality >= 0 && quality < 8) return qualityBGColor[quality];
            else if (quality >= 8) return qualityBGColor[7];
            else return qualityBGColor[0];
        }

        /// <summary>
        /// Uses the same clamping as QualityBGColor, but over the text colours, so QualityType.Max
        /// (8) maps to entry 7.
        /// </summary>
        public static Color QualityTextColor(int quality)
        {
            if (quality >= 0 && quality < 8) return qualityTextColor[quality];
            else if (quality >= 8) return qualityTextColor[7];
            else return qualityTextColor[0];
        }

        #region enum
        /// <summary>
        /// Opposite directions have opposite signs (Left is -1 and Right is 1), so negating the
        /// underlying int reverses a direction.
        /// </summary>
        public enum Dir
        {
            Down = -2,
            Left = -1,
            Center = 0,
            Right = 1,
            Up = 2,
        }

        /// <summary>
        /// These are Unity render-queue numbers, and lower queues draw first. MapPath through
        /// MiracleWing sit just above Transparent, so they draw after ordinary transparent objects
        /// and in the listed order.
        /// </summary>
        public enum RenderQueue
        {
            Background = 1000,
            Geometry = 2000,
            Rim = 2100,
            AlphaTest = 2450,
            Transparent = 3000,          
            MapPath = 3100,
            MapPathHiLi = 3101,
            MapNode = 3102,
            Particle = 3103,
            Shadow = 3104,			// 阴影
            MasterShadow = 3105,	// Master阴影，使Master飘起
            DirIndicator = 3106,	// 方向指示
			MiracleWing = 3107,		// 奇迹之晨
			Overlay = 4000,	
        }
        #endregion

        public enum QualityType
        {
            White = 0,
            Green = 1,
            Blue = 2,
            Purple = 3,
            /// <summary>
            /// Members without a number continue counting from Purple, so Golden is 4, Greaves is
            /// 5, Red is 6 and DeepBlue is 7.
            /// </summary>
            Golden,					//金色
            Greaves,				//橙色
            Red,					//红色
            DeepBlue,				//深蓝色
            /// <summary>
            /// Max is 8, one past the last quality, and it equals the length of the colour tables.
            /// </summary>
            Max,

        }

        /// <summary>
        /// 性别
        /// </summary>
        public enum Gender
        {
            female = 0,
            male	= 1,
        }

        /// <summary>
        /// 英雄移动状态：手动、自动
        /// </summary>
        public enum MoveType
        {
            Manual,
            Auto,
        }

    }
}
