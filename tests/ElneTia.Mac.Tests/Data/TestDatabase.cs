/*
 * Builds a TinyIoC container with the program's unit of work, repositories, queries and SQLite
 * container, backed by a file named Container.sqlite in a temporary folder. The folder is new and
 * uniquely named unless the caller passes one in. Profiler, file logger and app-data startup are
 * replaced by inner classes that do nothing or keep lines in memory. A caller can add or replace
 * registrations through the register callback. Close releases the SQLite container and keeps the
 * folder so the same file can be reopened, while Dispose also deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ElneTia.Client;
using ElneTia.Client.Interfaces;
using ElneTia.Client.SQLite;
using ElneTia.Domain.Client.SQLite;
using ElneTia.Interfaces;
using ElneTia.Interfaces.ImplementationUtil;
using ElneTia.Interfaces.Repository;
using ElneTia.SQLite;
using TinyIoC;

namespace ElneTia.Mac.Tests.Data
{
    /// <summary>
    /// A database file in a fresh temporary folder, opened through the program's own registrations.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        private readonly string _folder;

        public TestDatabase(Action<TinyIoCContainer> register = null, string folder = null)
        {
            // With no folder given, a GUID makes the path unique per instance. CreateDirectory
            // does nothing if the folder already exists, which is what lets a reopen reuse it.
            _folder = folder ?? Path.Combine(Path.GetTempPath(), "elnetia-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);

            IoC = new TinyIoCContainer();
            // The accessor wraps this same container, so anything resolved through it sees every
            // registration made here.
            IoC.Register<IAccessor, Accessor>(new Accessor(IoC));
            IoC.Register<IProfiler, NoProfiler>().AsSingleton();
            IoC.Register<IFileLogger, MemoryLogger>().AsSingleton();
            IoC.Register<IAppDataInitializationService, NoAppData>().AsSingleton();
            IoC.Register<IAssemblyLocator, AssemblyLocator>().AsSingleton();
            IoC.Register<ISqliteCommandLoader, SqliteCommandLoader>().AsSingleton();
            IoC.Register<ISchemaEvolver, SchemaEvolver>().AsSingleton();
            IoC.Register<ISQLiteMapper, SQLiteMapper>().AsSingleton();
            // Runs after the defaults above, so registering one of those interfaces again replaces
            // it, as the schema test does with its loader. It also runs before the data layer is
            // registered and the file is opened, so the replacement is in place for that step.
            register?.Invoke(IoC);
            TinyIoCRegistrations.RegisterUnitOfWorkAndRepositories(IoC);
            TinyIoCRegistrations.RegisterQueries(IoC);
            // Comes last because it receives FilePath and may resolve anything registered before
            // it.
            TinyIoCRegistrations.InstantiateAndRegisterSqliteContainer(IoC, FilePath);
        }

        public TinyIoCContainer IoC { get; }

        public string Folder => _folder;

        public string FilePath => Path.Combine(_folder, "Container.sqlite");

        public Container Container => IoC.Resolve<Container>();

        public IUnitOfWork UnitOfWork => IoC.Resolve<IUnitOfWork>();

        public T Get<T>() => IoC.Resolve<T>();

        /// <summary>
        /// Queues a new entity; it is stored on the next commit.
        /// </summary>
        public T Add<T>(Action<T> initialization) => IoC.Resolve<ICanCreate<T>>().Create(initialization, null);

        /// <summary>
        /// Disposes the resolved Container and leaves the file on disk.
        /// </summary>
        public void Close() => Container.Dispose();

        public void Dispose()
        {
            Close();
            // A recursive delete removes the database file and anything else written into the
            // folder.
            Directory.Delete(_folder, true);
        }

        private class NoProfiler : IProfiler
        {
            public IDisposable Step(string name) => new NoStep();
        }

        private class NoStep : IDisposable
        {
            public void Dispose()
            {
            }
        }

        private class MemoryLogger : IFileLogger
        {
            public List<string> Lines { get; } = new List<string>();

            /// <summary>
            /// Each line is stored as "source: message".
            /// </summary>
            public void WriteLine(string message, string source) => Lines.Add(source + ": " + message);
        }

        private class NoAppData : IAppDataInitializationService
        {
            public void CheckAndInitialize(string containerFilePath)
            {
            }
        }
    }
}
