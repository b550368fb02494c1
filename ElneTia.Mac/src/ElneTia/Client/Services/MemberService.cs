/*
 * Signs in by asking the Members API, then stores the account and makes the local member table
 * hold exactly the signed-in member before committing. It also saves profile edits locally and
 * pushes them to the server, and signs out by emptying the table. After each commit that changes
 * the member, MemberModelCache is reloaded so readers of the cache see the same member as the
 * database. Sign-in failures come back as LoginResult values rather than exceptions.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ElneTia.Adapter;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.NonPortable.Http;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Signs the member in and out and keeps the signed-in member. The local database holds only
    /// the signed-in member, so its one member row is the current member; none means signed out.
    /// </summary>
    public class MemberService : IMemberService
    {
        private readonly IAccessor _accessor;

        public MemberService(IAccessor accessor)
        {
            _accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
        }

        /// <summary>
        /// Returns null when no row exists, which is the signed-out state.
        /// </summary>
        public Member CurrentMember => _accessor.Get<ICanQueryByLinq<Member>>().Query().FirstOrDefault();

        public async Task<LoginResult> LoginAsync(string username, string password)
        {
            Model.SignInModel signIn;
            try
            {
                // Nothing local is touched until this call succeeds, so a failed sign-in keeps the
                // previous state.
                signIn = await _accessor.Get<Members>().SignInAsync(username, password).ConfigureAwait(false);
            }
            catch (HttpException ex) when (ex.StatusCode == HttpStatusCode.Unauthorized)
            {
                // A 401 from the server is the only case read as wrong credentials.
                return LoginResult.InvalidUsernameOrPassword;
            }
            catch (Exception ex)
            {
                // Every other failure, including other HTTP statuses, is logged in full and
                // reported as a connection failure.
                _accessor.Get<IFileLogger>().WriteLine($"Sign-in failed: {ex}", GetType().Name);
                return LoginResult.ConnectionFailed;
            }

            // The comparison is exact and case-sensitive, so any status but "active" stops here,
            // before the account or member row is saved.
            if (signIn.AccountStatus != "active")
            {
                return LoginResult.AccountInactive;
            }

            // The account first: the member row is what makes the member signed in.
            _accessor.Get<IAccountStore>().Save(signIn.MemberId, username, password);
            // The same adapter that sync uses maps the server's member model onto the entity, so
            // both paths fill the same fields.
            var adapter = _accessor.Get<ISyncAdapter<Member, Model.V2.MemberModel>>();
            // ToList materialises the rows before any delete runs, and every member with another
            // id is removed so one row remains.
            foreach (var other in _accessor.Get<ICanQueryByLinq<Member>>().Query().ToList().Where(x => x.Id != signIn.MemberId))
            {
                _accessor.Get<ICanDelete<Member>>().Delete(other);
            }
            // Looks up the signed-in member again, because it may already exist from an earlier
            // sign-in.
            var member = _accessor.Get<ICanQueryByLinq<Member>>().Query().FirstOrDefault(x => x.Id == signIn.MemberId);
            if (member == null)
            {
                // A new row is filled by the adapter inside the create callback.
                _accessor.Get<ICanCreate<Member>>().Create(x => adapter.Update(x, signIn.Member), null);
            }
            else
            {
                // An existing row is updated in place and saved, keeping its local identity.
                adapter.Update(member, signIn.Member);
                _accessor.Get<ICanSave<Member>>().Save(member);
            }
            // One commit covers the deletes and the create or save together.
            _accessor.Get<IUnitOfWork>().Commit();
            // Loaded from CurrentMember after the commit, so the cache reflects what was actually
            // stored.
            _accessor.Get<MemberModelCache>().Load(CurrentMember);
            return LoginResult.Success;
        }

        /// <summary>
        /// The local save and commit come first, so the edit is kept even when the server update
        /// fails.
        /// </summary>
        public async Task SaveAsync(Member member)
        {
            _accessor.Get<ICanSave<Member>>().Save(member);
            _accessor.Get<IUnitOfWork>().Commit();
            _accessor.Get<MemberModelCache>().Load(member);
            try
            {
                // The server gets the volume as a whole percentage, rounded from the stored
                // fraction: 0.456 becomes 46. A failure here is only logged; the method still
                // completes normally.
                await _accessor.Get<Members>().UpdateCurrentAsync(new
                {
                    ftp = member.Ftp,
                    weightKg = member.WeightKg,
                    isMetric = member.IsMetric,
                    gender = member.Gender,
                    wheelCircumferenceMm = member.WheelCircumferenceMm,
                    settings = new
                    {
                        powerSmoothingSeconds = member.PowerSmoothingSeconds,
                        showWorkoutText = member.ShowWorkoutText,
                        workoutTextSounds = member.WorkoutTextSounds,
                        pedalToResume = member.PedalToResume,
                        intervalSounds = member.IntervalSounds,
                        soundVolume = (int) Math.Round(member.IntervalBeepVolume * 100)
                    }
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _accessor.Get<IFileLogger>().WriteLine($"Saving the member failed: {ex}", GetType().Name);
            }
        }

        /// <summary>
        /// Deletes every member row, commits, then clears the stored account, the reverse of the
        /// order sign-in uses.
        /// </summary>
        public void LogOut()
        {
            foreach (var member in _accessor.Get<ICanQueryByLinq<Member>>().Query().ToList())
            {
                _accessor.Get<ICanDelete<Member>>().Delete(member);
            }
            _accessor.Get<IUnitOfWork>().Commit();
            _accessor.Get<IAccountStore>().Clear();
        }
    }
}
