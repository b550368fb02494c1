using System;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Interfaces
{
    /// <summary>
    /// The pending work of the unit of work: repositories holding changes, and the callbacks to
    /// run once those changes are committed.
    /// </summary>
    public interface IChangeList
    {
        void Enlist(IRepository repository);

        void OnCommitted(Action callback);

        IRepository TakeRepository();

        Action[] TakeCommitted();
    }
}
