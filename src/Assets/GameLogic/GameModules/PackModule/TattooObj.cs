using Assets.GameLogic.Data;

namespace Assets.GameLogic.GameModules.PackModule
{
    /// <summary>A tattoo: its tattoo data, its level and the one attribute it raises.</summary>
    public class TattooObj : PackObject
    {
        public TattooData ExData;
        public int Level;

        /// <summary>Which attribute the tattoo raises: the index of its first non-zero growth value.</summary>
        public int Attribute
        {
            get
            {
                int[] values = Growth();
                for (int i = 0; i < values.Length; i++)
                {
                    if (values[i] != 0)
                    {
                        return i;
                    }
                }
                return -1;
            }
        }

        /// <summary>The attribute's value at the tattoo's level: initial value plus growth per level.</summary>
        public int GetAttribValue()
        {
            int attrib = Attribute;
            return attrib < 0 ? 0 : Init()[attrib] + Growth()[attrib] * Level;
        }

        public override string GetTipText()
        {
            return string.Format("{0} Lv.{1} +{2}", ExData.desc, Level, GetAttribValue());
        }

        int[] Growth()
        {
            return new int[] { ExData.physicalAtk, ExData.physicalDef, ExData.magicAtk, ExData.magicDef, ExData.skillAtk, ExData.skillDef, ExData.HP };
        }

        int[] Init()
        {
            return new int[] { ExData.physicalAtkInit, ExData.physicalDefInit, ExData.magicAtkInit, ExData.magicDefInit, ExData.skillAtkInit, ExData.skillDefInit, ExData.HPInit };
        }
    }
}
