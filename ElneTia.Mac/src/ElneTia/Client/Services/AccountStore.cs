/*
 * Keeps the signed-in account as a single local row with id 1. Save creates that row on first use
 * and overwrites it afterwards, Clear deletes it, and each change is committed to the unit of work
 * straight away.
 */
using System;
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Keeps the account in the local database: one row, replaced at each sign-in.
    /// </summary>
    public class AccountStore : IAccountStore
    {
        private readonly IAccessor _accessor;

        public AccountStore(IAccessor accessor)
        {
            _accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
        }

        /// <summary>
        /// FirstOrDefault gives null when no account is stored; nothing is cached, so each access
        /// queries again.
        /// </summary>
        public Account Account => _accessor.Get<ICanQueryByLinq<Account>>().Query().FirstOrDefault();

        public void Save(int memberId, string username, string password)
        {
            // Reading Account once and branching on it avoids a second row. A first sign-in as
            // member 42 creates row 1, and a later sign-in as member 57 rewrites that same row.
            var account = Account;
            if (account == null)
            {
                _accessor.Get<ICanCreate<Account>>().Create(x =>
                {
                    x.Id = 1;
                    x.MemberId = memberId;
                    x.Username = username;
                    x.Password = password;
                }, null);
            }
            else
            {
                account.MemberId = memberId;
                account.Username = username;
                account.Password = password;
                _accessor.Get<ICanSave<Account>>().Save(account);
            }
            // A single commit covers both branches; without it, the create or save would stay
            // queued in the unit of work.
            _accessor.Get<IUnitOfWork>().Commit();
        }

        public void Clear()
        {
            var account = Account;
            // With no account there is nothing to delete, and no commit runs.
            if (account != null)
            {
                _accessor.Get<ICanDelete<Account>>().Delete(account);
                _accessor.Get<IUnitOfWork>().Commit();
            }
        }
    }
}
