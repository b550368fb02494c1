/*
 * Loads numbered SQL update scripts embedded in the assembly that holds SchemaEvolver and returns
 * the ones above a given number, lowest first.
 */
using System;
using System.Linq;
using ElneTia.Client.Interfaces;
using ElneTia.Domain.Client.SQLite;
using ElneTia.Extensions;

namespace ElneTia.SQLite
{
    public class SqliteCommandLoader : ISqliteCommandLoader
    {
        public SqliteCommandLoader(IAssemblyLocator assemblyLocator)
        {
            AssemblyLocator = assemblyLocator;
        }

        public IAssemblyLocator AssemblyLocator { get; }

        public Tuple<int, string>[] GetCommands(int min)
        {
            // Names must parse as integers once ".sql" is stripped; with min 3 and scripts 2, 4,
            // 10, this yields 4 then 10.
            return ResourceLoader.GetEmbeddedResources(AssemblyLocator.GetAssembly<SchemaEvolver>(), "Domain/Updates").Select(x => new { Integer = int.Parse(x.Name.Replace(".sql", string.Empty)), Item = x })
                .Where(a => a.Integer > min).OrderBy(a => a.Integer).Select(a => new Tuple<int, string>(a.Integer, a.Item.GetStream().ReadToEnd())).ToArray();
        }
    }
}
