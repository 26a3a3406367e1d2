using System.IO;

namespace Assets.Core.DataManager
{
    /// <summary>A record of a game data table: decoded from the table's bytes, found by its key.</summary>
    public interface DataBase
    {
        short Key();
        void Decode(MemoryStream s);
    }
}
