/*
 * Checks that opening the same database file twice runs the numbered schema scripts only on the
 * first open. A RecordingLoader wraps the real command loader and logs each request as the minimum
 * version asked for, followed by the script numbers it got back. Between the two opens the test
 * reads the file directly, checking its user_version and that two tables exist, and a row written
 * in the first session must be readable in the second. The log must show one full run from 0 and
 * one empty run from the latest version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client;
using ElneTia.Client.Domain;
using ElneTia.Domain.Client.SQLite;
using ElneTia.SQLite;
using SQLite;
using Xunit;

namespace ElneTia.Mac.Tests.Data
{
    public class SchemaEvolverTests
    {
        [Fact]
        public void TheSchemaIsCreatedOnceAndNotAgain()
        {
            // Both TestDatabase instances get this one folder, so the second opens the file the
            // first one created.
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "elnetia-schema-" + Guid.NewGuid().ToString("N"));
            var loader = new RecordingLoader();
            // The schema scripts are numbered 1, 2, ... up to the latest.
            var latest = new SqliteCommandLoader(new AssemblyLocator()).GetCommands(0).Max(x => x.Item1);
            var first = new TestDatabase(c => c.Register<ISqliteCommandLoader>(loader), folder);
            first.Add<Team>(x => { x.Id = 1; x.Name = "kept"; });
            first.UnitOfWork.Commit();
            // Close releases the container but keeps the folder, unlike Dispose, so the file is
            // still there to reopen.
            first.Close();

            using (var connection = new SQLiteConnection(first.FilePath, true))
            {
                Assert.Equal(latest, connection.ExecuteScalar<int>("PRAGMA user_version"));
                Assert.Equal(2, connection.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name IN ('Team', 'Workout')"));
            }

            using (var second = new TestDatabase(c => c.Register<ISqliteCommandLoader>(loader), folder))
            {
                Assert.Equal("kept", second.Get<TeamRepository>().GetById(1).Name);
            }

            // With latest 3, the expected log is "0: 1,2,3" and then "3: ", because the second
            // open asks from 3 and gets no scripts.
            Assert.Equal(new[] { $"0: {string.Join(",", Enumerable.Range(1, latest))}", $"{latest}: " }, loader.Calls);
        }

        /// <summary>
        /// Forwards to a real SqliteCommandLoader and returns its result unchanged, so the schema
        /// is built as usual while every request is recorded.
        /// </summary>
        private class RecordingLoader : ISqliteCommandLoader
        {
            private readonly SqliteCommandLoader _loader = new SqliteCommandLoader(new AssemblyLocator());

            public List<string> Calls { get; } = new List<string>();

            public Tuple<int, string>[] GetCommands(int min)
            {
                var commands = _loader.GetCommands(min);
                Calls.Add($"{min}: {string.Join(",", commands.Select(x => x.Item1))}");
                return commands;
            }
        }
    }
}
