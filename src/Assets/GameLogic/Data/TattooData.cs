/*
 * Holds one tattoo record and fills it from a binary stream. Decode reads the fields strictly in
 * declaration order: a 16-bit ID, a length-prefixed UTF-16 description, fourteen 32-bit stats and
 * two 16-bit values, the same block again for the Init values, then two trailing 16-bit fields.
 * The layout has no tags or field count, so the stream must match this order exactly. A record
 * with a 4-character description spans 128 + 2×4 = 136 bytes. Key exposes the ID as the record's
 * identifier.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;

namespace Assets.GameLogic.Data
{
    /// <summary>
    /// Every field keeps its default value until Decode runs.
    /// </summary>
    public class TattooData : Assets.Core.DataManager.DataBase
    {
        public short ID;		// equip id
        public string desc;		// 纹章名称
        public int physicalAtk;		// 物理攻击
        public int physicalDef;		// 物理防御
        public int magicAtk;		// 魔法攻击
        public int magicDef;		// 魔法防御
        public int skillAtk;		// 技能攻击
        public int skillDef;		// 技能防御
        public int HP;		// 生命
        public int initAnger;		// 初始怒气
        public int critical;		// 必杀命中
        public int antiCritical;		// 抗暴击
        public int accurate;		// 必中加成
        public int miss;		// 规避率
        public int block;		// 格挡
        public int antiBlock;		// 穿刺
        public short criticalValue;		// 暴击加成
        public short blockValue;

        /// <summary>
        /// Each Init field mirrors the stat with the same base name above, and the Init block is
        /// read in the same relative order, starting right after blockValue.
        /// </summary>
        public int physicalAtkInit;		// 物理攻击初始值
        public int physicalDefInit;		// 物理防御初始值
        public int magicAtkInit;		// 魔法攻击初始值
        public int magicDefInit;		// 魔法防御初始值
        public int skillAtkInit;		// 技能攻击初始值
        public int skillDefInit;		// 技能防御初始值
        public int HPInit;		// 生命初始值
        public int initAngerInit;		// 初始怒气初始值
        public int criticalInit;		// 必杀命中初始值
        public int antiCriticalInit;		// 抗暴击初始值
        public int accurateInit;		// 必中加成初始值
        public int missInit;		// 规避率初始值
        public int blockInit;		// 格挡初始值
        public int antiBlockInit;		// 穿刺初始值
        public short criticalValueInit;		// 暴击加成初始值
        public short blockValueInit;     //初始值

        public short initSoulforce;		// 投入忘情值
        public short ceofUpgrade;		// 升阶忘情值系数

        /// <summary>
        /// Returns ID unchanged, so two records with the same ID produce the same key.
        /// </summary>
        public short Key()
        {
            return ID;
        }


        /// <summary>
        /// Reads from the stream's current position and stops just past this record, so records
        /// stored back to back can be decoded by calling this repeatedly on one stream. Integers
        /// are converted with BitConverter, which uses the platform's byte order.
        /// </summary>
        public void Decode(MemoryStream s)
        {

            // word and dword are reused for every 2-byte and 4-byte field, and each read
            // overwrites them before conversion.
            byte[] flag = new byte[1];
            byte[] word = new byte[2];
            byte[] dword = new byte[4];

            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);

            s.Read(word, 0, 2);
            // The prefix counts UTF-16 code units, not bytes, so it is doubled. A prefix of 6
            // reads 12 bytes and yields a 6-character string, and a prefix of 0 reads nothing.
            short idesc = BitConverter.ToInt16(word, 0);
            byte[] sdesc = new byte[idesc * 2];
            s.Read(sdesc, 0, idesc * 2);
            // In .NET the encoding name "unicode" maps to little-endian UTF-16.
            desc = Encoding.GetEncoding("unicode").GetString(sdesc);

            s.Read(dword, 0, 4);
            physicalAtk = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            physicalDef = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            magicAtk = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            magicDef = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            skillAtk = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            skillDef = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            HP = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            initAnger = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            critical = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            antiCritical = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            accurate = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            miss = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            block = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            antiBlock = BitConverter.ToInt32(dword, 0);

            // criticalValue and blockValue are 2-byte fields, so reading switches back to word
            // here. Reading them as 4 bytes would shift every later field.
            s.Read(word, 0, 2);
            criticalValue = BitConverter.ToInt16(word, 0);

            s.Read(word, 0, 2);
            blockValue = BitConverter.ToInt16(word, 0);

            s.Read(dword, 0, 4);
            physicalAtkInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            physicalDefInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            magicAtkInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            magicDefInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            skillAtkInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            skillDefInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            HPInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            initAngerInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            criticalInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            antiCriticalInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            accurateInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            missInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            blockInit = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            antiBlockInit = BitConverter.ToInt32(dword, 0);

            // This is the same 2-byte pair as criticalValue and blockValue, and it closes the Init
            // block.
            s.Read(word, 0, 2);
            criticalValueInit = BitConverter.ToInt16(word, 0);

            s.Read(word, 0, 2);
            blockValueInit = BitConverter.ToInt16(word, 0);

            // These last two fields come after the whole Init block, and the record ends after
            // ceofUpgrade.
            s.Read(word, 0, 2);
            initSoulforce = BitConverter.ToInt16(word, 0);

            s.Read(word, 0, 2);
            ceofUpgrade = BitConverter.ToInt16(word, 0);
        }
    }
}
