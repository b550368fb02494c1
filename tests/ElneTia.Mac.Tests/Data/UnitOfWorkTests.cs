/*
 * Checks TestDatabase's unit of work. Added, saved and deleted rows stay pending until Commit. A
 * commit that throws from a change handler writes none of its changes. Disposing the container
 * during a commit rolls it back and lets Dispose return. Two tests give the database its own temp
 * folder and reopen it to see what actually reached disk.
 */
using System;
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Domain.Client.SQLite;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;
using Xunit;

namespace ElneTia.Mac.Tests.Data
{
    public class UnitOfWorkTests
    {
        [Fact]
        public void ChangesAreWrittenOnlyWhenCommitted()
        {
            // A unique folder, so the reopened database holds only what this test wrote.
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "elnetia-uow-" + Guid.NewGuid().ToString("N"));
            var db = new TestDatabase(folder: folder);
            var members = db.Get<MemberRepository>();
            var member = db.Add<Member>(x => { x.Id = 3; x.Username = "new"; x.Ftp = 180; });
            db.Add<Member>(x => { x.Id = 4; x.Username = "gone"; x.Ftp = 180; });
            // Nothing is written before Commit.
            Assert.Equal(0, members.GetCount());

            db.UnitOfWork.Commit();
            Assert.Equal(2, members.GetCount());

            member.Ftp = 210;
            members.Save(member);
            members.Delete(members.GetById(4));
            db.UnitOfWork.Commit();
            // Closed before it is reopened from the same folder.
            db.Close();

            using (var reopened = new TestDatabase(folder: folder))
            {
                var stored = reopened.Get<MemberRepository>().Query().ToArray();
                // Member 3 has its saved Ftp and member 4 is gone.
                Assert.Equal(new[] { (3, "new", 210) }, stored.Select(x => (x.Id, x.Username, x.Ftp)));
            }
        }

        [Fact]
        public void AFailedCommitRollsBackEveryChange()
        {
            using (var db = new TestDatabase(c => c.Register<IChangeEventHandler<Member, int, ICanCreate<Member>>>(new RefuseName("refused"))))
            {
                var members = db.Get<MemberRepository>();
                db.Add<Member>(x => { x.Id = 1; x.Username = "kept"; x.Ftp = 200; });
                db.Add<Member>(x => { x.Id = 2; x.Username = "refused"; x.Ftp = 200; });

                // The handler's exception comes out of Commit, and the count of 0 shows that
                // "kept" was rolled back as well.
                Assert.Throws<InvalidOperationException>(() => db.UnitOfWork.Commit());
                Assert.Equal(0, members.GetCount());

                // After the failure the unit of work still commits: only member 5 is written, and
                // the rolled-back rows are not retried.
                db.Add<Member>(x => { x.Id = 5; x.Username = "later"; x.Ftp = 200; });
                db.UnitOfWork.Commit();
                Assert.Equal(new[] { 5 }, members.Query().ToArray().Select(x => x.Id));
            }
        }

        [Fact]
        public void ADisposeDuringACommitRollsItBackAndReturns()
        {
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "elnetia-uow-" + Guid.NewGuid().ToString("N"));
            var disposeOnSecond = new DisposeOnCreate();
            var db = new TestDatabase(c => c.Register<IChangeEventHandler<Member, int, ICanCreate<Member>>>(disposeOnSecond), folder);
            // Set after construction, since the database creates the container.
            disposeOnSecond.Container = db.Container;
            db.Add<Member>(x => { x.Id = 1; x.Username = "first"; x.Ftp = 200; });
            db.Add<Member>(x => { x.Id = 2; x.Username = "second"; x.Ftp = 200; });

            // The commit is expected not to throw here, and the reopened count of 0 shows that the
            // first member was rolled back too.
            db.UnitOfWork.Commit();

            Assert.True(disposeOnSecond.Returned);
            using (var reopened = new TestDatabase(folder: folder))
                Assert.Equal(0, reopened.Get<MemberRepository>().GetCount());
        }

        /// <summary>
        /// Disposes the container from another thread while the commit's transaction is open, and records
        /// whether Dispose returned.
        /// </summary>
        private class DisposeOnCreate : IChangeEventHandler<Member, int, ICanCreate<Member>>
        {
            public ElneTia.SQLite.Container Container;
            public bool Returned;

            public void Performing(Member entity)
            {
                // Only on the second create, while the first insert is inside the open
                // transaction. Wait gives false if Dispose is still running after 10 seconds.
                if (entity.Id == 2)
                    Returned = System.Threading.Tasks.Task.Run(Container.Dispose).Wait(TimeSpan.FromSeconds(10));
            }

            public void Committed(Member entity)
            {
            }
        }

        private class RefuseName : IChangeEventHandler<Member, int, ICanCreate<Member>>
        {
            private readonly string _name;

            public RefuseName(string name) => _name = name;

            public void Performing(Member entity)
            {
                if (entity.Username == _name)
                    throw new InvalidOperationException("refused");
            }

            public void Committed(Member entity)
            {
            }
        }
    }
}
