namespace Assets.GameLogic.GameModules.PackModule
{
    /// <summary>A container of pack objects by position (the bag, a role's worn equipment or tattoos).</summary>
    public class PackObjContainer
    {
        public PackObject[] Objects;

        public PackObjContainer(int capacity)
        {
            Objects = new PackObject[capacity];
        }

        public PackObject GetObject(int pos)
        {
            return pos < Objects.Length ? Objects[pos] : null;
        }

        public int Capacity
        {
            get { return Objects.Length; }
        }

        /// <summary>Puts obj at pos (null empties the place).</summary>
        public void SetObject(int pos, PackObject obj)
        {
            Objects[pos] = obj;
            if (obj != null)
            {
                obj.Pos = (byte)pos;
            }
        }

        /// <summary>The first empty place, -1 if full.</summary>
        public int GetEmptyPos()
        {
            return System.Array.IndexOf(Objects, null);
        }

        public int GetEmptyCount()
        {
            return Objects.Length - GetObjectCount();
        }

        /// <summary>How many of item id the container holds, all places together.</summary>
        public int GetSameItemCount(short id)
        {
            int count = 0;
            foreach (PackObject obj in Objects)
            {
                if (obj != null && obj.Data.ID == id)
                {
                    count += obj.Count;
                }
            }
            return count;
        }

        public int GetObjectCount()
        {
            int count = 0;
            foreach (PackObject obj in Objects)
            {
                if (obj != null)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
