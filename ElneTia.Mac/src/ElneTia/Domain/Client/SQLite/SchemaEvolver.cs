using System;
using SQLite;
using ElneTia.SQLite;

namespace ElneTia.Domain.Client.SQLite
{
    /// <summary>
    /// Brings the schema up to the newest update script. The number of the last script run is kept
    /// in the database's user_version, and each script runs in a transaction with that number.
    /// </summary>
    public class SchemaEvolver : ISchemaEvolver
    {
        private readonly ISqliteCommandLoader _commandLoader;
        private readonly ISQLiteMapper _mapper;

        public SchemaEvolver(ISqliteCommandLoader commandLoader, ISQLiteMapper mapper)
        {
            _commandLoader = commandLoader ?? throw new ArgumentNullException(nameof(commandLoader));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        public void Evolve(SQLiteConnection connection, bool dbAlreadyExists)
        {
            var version = dbAlreadyExists ? connection.ExecuteScalar<int>("PRAGMA user_version") : 0;

            foreach (var command in _commandLoader.GetCommands(version))
            {
                connection.RunInTransaction(() =>
                {
                    connection.Execute(command.Item2);
                    connection.Execute($"PRAGMA user_version = {command.Item1}");
                });
            }

            _mapper.Map(connection);
        }
    }
}
