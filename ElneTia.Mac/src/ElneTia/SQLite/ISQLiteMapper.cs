/*
 * Contract for applying a mapping to a given SQLite connection.
 */
using SQLite;

namespace ElneTia.SQLite
{
    public interface ISQLiteMapper
    {
        void Map(SQLiteConnection connection);
    }
}
