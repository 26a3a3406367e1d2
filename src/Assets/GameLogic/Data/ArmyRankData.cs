/*
 * Decodes army rank records and serves them by rank ID through a singleton built on first use,
 * which loads Data/ArmyRankData in its constructor. A record is a 2-byte ID followed by a name
 * stored as a 2-byte character count and that many UTF-16 characters.
 */
using System;
using System.IO;
using System.Text;

// In the global namespace: CharacterBarManager and BattlePlayerManager both name it without a common `using`.
    /// <summary>A military rank: its name.</summary>
    public class ArmyRankData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string rankName;

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            byte[] word = new byte[2];

            // BitConverter reads in the machine's byte order.
            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);

            s.Read(word, 0, 2);
            short irankName = BitConverter.ToInt16(word, 0);
            // The count is in characters, two bytes each in UTF-16: a count of 4 reads 8 bytes.
            byte[] srankName = new byte[irankName * 2];
            s.Read(srankName, 0, irankName * 2);
            rankName = Encoding.GetEncoding("unicode").GetString(srankName);
        }
    }

    /// <summary>The military ranks table (Data/ArmyRankData), loaded when first asked.</summary>
    public class ArmyRankDataManager
    {
        static ArmyRankDataManager _instance;

        public static ArmyRankDataManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ArmyRankDataManager();
                }
                return _instance;
            }
        }

        private Assets.Core.DataManager.DataManager<ArmyRankData> _data = new Assets.Core.DataManager.DataManager<ArmyRankData>();

        ArmyRankDataManager()
        {
            _data.Load("Data/ArmyRankData");
        }

        public ArmyRankData GetData(short rank)
        {
            // The as cast gives null when the stored object is missing or is not an ArmyRankData.
            return _data.GetData(rank) as ArmyRankData;
        }
    }
