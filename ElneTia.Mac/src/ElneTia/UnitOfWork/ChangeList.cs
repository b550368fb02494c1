/*
 * Tracks which repositories hold queued changes and which callbacks wait for the commit. A
 * repository is taken back out one at a time, in the order it first enlisted, while callbacks
 * build up until TakeCommitted hands over and clears the whole batch. One lock guards both lists.
 */
using System;
using System.Collections.Generic;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.UnitOfWork
{
    public class ChangeList : IChangeList
    {
        private readonly object _lock = new object();
        private readonly List<IRepository> _repositories = new List<IRepository>();
        private readonly List<Action> _committed = new List<Action>();

        /// <summary>
        /// A repository is listed once however many changes it holds.
        /// </summary>
        public void Enlist(IRepository repository)
        {
            lock (_lock)
            {
                if (!_repositories.Contains(repository))
                {
                    _repositories.Add(repository);
                }
            }
        }

        public void OnCommitted(Action callback)
        {
            lock (_lock)
            {
                _committed.Add(callback);
            }
        }

        public IRepository TakeRepository()
        {
            lock (_lock)
            {
                if (_repositories.Count == 0)
                {
                    // Null means the list is drained; a repository enlisted later is returned by a
                    // following call.
                    return null;
                }

                // First in, first out, so repositories are saved in the order they first enlisted.
                var repository = _repositories[0];
                _repositories.RemoveAt(0);
                return repository;
            }
        }

        public Action[] TakeCommitted()
        {
            lock (_lock)
            {
                // Copying before clearing means each callback is handed out once.
                var committed = _committed.ToArray();
                _committed.Clear();
                return committed;
            }
        }
    }
}
