/*
 * Contract for evolving a schema, given whether the database already exists.
 */
using Splat;
using SQLite;
using ElneTia;

namespace ElneTia.SQLite
{
    public interface ISchemaEvolver
    {
        void Evolve(SQLiteConnection connection, bool dbAlreadyExists);
    }
}
