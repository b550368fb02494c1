/*
 * Edits the signed-in member's profile. Load copies the member's name, gender, units, weight, FTP
 * and wheel size into text properties, and ReactiveUI pipelines derive the units label and the two
 * input errors from them. Save parses the texts back onto the member and hands it to the member
 * service. Weight is stored in kilograms but edited in the chosen units, so a later change of
 * measuring system converts the text in place. Save runs only while neither error is set, which is
 * what lets SaveAsync parse without checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The member's profile page. The units follow the measuring system chosen; the FTP must be a
    /// whole number and the weight a number, each from 1 to 1000. The weight shows in the member's
    /// units and is converted when the units change.
    /// </summary>
    public class ProfileViewModel : ViewModel
    {
        /// <summary>
        /// These are the two entries of the measuring system list. IsMetric compares
        /// MeasuringSystem with Metric, so these texts are also the values the code tests against.
        /// </summary>
        const string Metric = "Metric (kg, km)";
        const string Imperial = "Imperial (lbs, mi)";
        /// <summary>
        /// The factor is used both ways: kilograms times it give pounds for display, and pounds
        /// divided by it give kilograms for storage.
        /// </summary>
        const double PoundsPerKg = 2.20462262;

        string _name;
        string _username;
        IFileId _avatar;
        Gender _gender;
        /// <summary>
        /// The field starts as Imperial, so before Load, or with no member, IsMetric is false and
        /// WeightUnits reads lbs.
        /// </summary>
        string _measuringSystem = Imperial;
        string _weight;
        string _ftp;
        string _wheelCircumference;
        bool _allowLogout;
        readonly ObservableAsPropertyHelper<bool> _isMetric;
        readonly ObservableAsPropertyHelper<string> _weightUnits;
        readonly ObservableAsPropertyHelper<bool> _ftpError;
        readonly ObservableAsPropertyHelper<bool> _weightError;

        public ProfileViewModel(IAccessor accessor) : base(accessor)
        {
            _isMetric = this.WhenAnyValue(x => x.MeasuringSystem, x => x == Metric)
                .ToProperty(this, x => x.IsMetric);
            _weightUnits = this.WhenAnyValue(x => x.IsMetric, x => x ? "kg" : "lbs")
                .ToProperty(this, x => x.WeightUnits);
            // FTP is an error unless the text is a whole number from 1 to 1000. Null or empty text
            // counts as an error, which keeps Save disabled.
            _ftpError = this.WhenAnyValue(x => x.Ftp, x =>
                {
                    int value;
                    return !int.TryParse(x, out value) || value < 1 || value > 1000;
                })
                .ToProperty(this, x => x.FtpError);
            // Weight accepts decimals in the current culture's format and must lie from 1 to 1000
            // in whichever units are shown.
            _weightError = this.WhenAnyValue(x => x.Weight, x =>
                {
                    double value;
                    return !double.TryParse(x, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || value < 1 || value > 1000;
                })
                .ToProperty(this, x => x.WeightError);
            Register(_isMetric, _weightUnits, _ftpError, _weightError);

            // Load runs before the conversion subscription below exists, so setting
            // MeasuringSystem from the member does not convert the weight Load has just written.
            Load();
            LoadAvatar();
            AllowLogout = true;
            // Skip(1) drops the value that is current at subscription. Each later change of system
            // converts the shown weight, e.g. 70 kg switched to Imperial shows 154.3, and switched
            // back shows 70.
            Register(this.WhenAnyValue(x => x.MeasuringSystem, x => x == Metric).Skip(1).Subscribe(ConvertWeight));

            ViewSubscriptionCommand = ReactiveCommand.Create(() => { Accessor.Get<IPresentationEngine>().Add<SubscriptionViewModel>(RegionNames.Modal); });
            // Logs the member out, empties the modal region and shows the login screen in the
            // shell content region.
            LogOut = ReactiveCommand.Create(() =>
            {
                Accessor.Get<IMemberService>().LogOut();
                var presentationEngine = Accessor.Get<IPresentationEngine>();
                presentationEngine.RemoveAll(RegionNames.Modal);
                presentationEngine.Add<LoginViewModel>(RegionNames.ShellContent);
            });
            // Save is enabled only while both FtpError and WeightError are false.
            Save = ReactiveCommand.CreateFromTask(SaveAsync,
                this.WhenAnyValue(x => x.FtpError, x => x.WeightError, (ftpError, weightError) => !ftpError && !weightError));
            // Cancel reloads the stored member and discards edits. If the stored system differs,
            // the old weight text is briefly converted before Load overwrites it.
            Cancel = ReactiveCommand.Create(Load);
        }

        /// <summary>
        /// Shows the signed-in member's values.
        /// </summary>
        void Load()
        {
            var member = Accessor.Get<IMemberService>().CurrentMember;
            // With no signed-in member the fields keep their values. On a new view model Ftp and
            // Weight stay null, so both errors hold and Save stays disabled.
            if (member == null)
            {
                return;
            }
            Name = $"{member.FirstName} {member.LastName}";
            Username = member.Username;
            // Any gender text other than "Female" shows as Men.
            Gender = member.Gender == "Female" ? Gender.Women : Gender.Men;
            MeasuringSystem = member.IsMetric ? Metric : Imperial;
            // Weight is stored in kg. Imperial members see it converted, and both units are
            // rounded to one decimal, e.g. 70 kg shows as 154.3.
            Weight = Math.Round(member.IsMetric ? member.WeightKg : member.WeightKg * PoundsPerKg, 1).ToString(CultureInfo.CurrentCulture);
            Ftp = member.Ftp.ToString(CultureInfo.CurrentCulture);
            WheelCircumference = member.WheelCircumferenceMm.ToString(CultureInfo.CurrentCulture);
        }

        void LoadAvatar()
        {
            // ObserveOn brings the Avatar update onto the main thread, whatever thread the
            // download finishes on.
            Register(DownloadAvatar(Accessor).ObserveOn(RxApp.MainThreadScheduler).Subscribe(x => Avatar = x));
        }

        /// <summary>
        /// The picture at the member's avatar address, kept in the file store as "Avatars/&lt;id&gt;.png"
        /// in the application data; the kept one shows when it cannot be fetched. Nothing without a member.
        /// </summary>
        internal static IObservable<IFileId> DownloadAvatar(IAccessor accessor)
        {
            var member = accessor.Get<IMemberService>().CurrentMember;
            if (member == null)
            {
                return Observable.Empty<IFileId>();
            }
            // The avatar address is asked from the members API inside the deferred download, so
            // nothing is requested until the result is subscribed to.
            return DownloadPicture(accessor, "Avatars", member.Id + ".png", async () => (await accessor.Get<Api.Members>().GetCurrentAsync()).AvatarUrl);
        }

        /// <summary>
        /// The picture at the address given, kept in the file store as "&lt;folder&gt;/&lt;name&gt;" in the
        /// application data; the kept one when it cannot be fetched.
        /// </summary>
        internal static IObservable<IFileId> DownloadPicture(IAccessor accessor, string folder, string name, Func<System.Threading.Tasks.Task<string>> getUrl)
        {
            // The same path is used for writing and as the result on failure, so a picture kept
            // from an earlier download is what shows when a fetch fails.
            var fileId = new FileId(Path.Combine(SpecialFolder.ApplicationData.ToContainer(), folder), name);
            // This runs on each subscription: it gets the address, downloads its bytes, writes
            // them to the file store, then emits the file's id.
            return Observable.FromAsync(async () => accessor.Get<IFileStore>().WriteArray(fileId, await accessor.Get<IHttpGetClient>().GetAsync(await getUrl())))
                .Select(_ => (IFileId) fileId)
                .Catch<IFileId, Exception>(ex =>
                {
                    // A failure at any step (address, download or write) is logged, and the stored
                    // file's id is still emitted, so the view shows whatever was kept before.
                    accessor.Get<IFileLogger>().WriteLine($"Fetching {folder}/{name} failed: {ex.Message}", nameof(ProfileViewModel));
                    return Observable.Return<IFileId>(fileId);
                });
        }

        /// <summary>
        /// Called with the new IsMetric value. Weight text that does not parse is left as typed.
        /// </summary>
        void ConvertWeight(bool isMetric)
        {
            double value;
            if (double.TryParse(Weight, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                // The weight is divided by PoundsPerKg going to kg and multiplied going to lbs,
                // and each switch rounds again to one decimal.
                Weight = Math.Round(isMetric ? value / PoundsPerKg : value * PoundsPerKg, 1).ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// This runs only through Save, whose enabling condition guarantees that Ftp and Weight
        /// parse under the same culture and styles the error checks used.
        /// </summary>
        async System.Threading.Tasks.Task SaveAsync()
        {
            var memberService = Accessor.Get<IMemberService>();
            var member = memberService.CurrentMember;
            var weight = double.Parse(Weight, NumberStyles.Float, CultureInfo.CurrentCulture);
            int wheelCircumference;
            member.Ftp = int.Parse(Ftp, CultureInfo.CurrentCulture);
            member.IsMetric = IsMetric;
            // Imperial input is converted back to kg for storage, e.g. 154.3 lbs gives about 69.99
            // kg.
            member.WeightKg = IsMetric ? weight : weight / PoundsPerKg;
            member.Gender = Gender == Gender.Women ? "Female" : "Male";
            // Wheel circumference is optional. Empty, non-numeric or non-positive text keeps the
            // stored value.
            if (int.TryParse(WheelCircumference, out wheelCircumference) && wheelCircumference > 0)
            {
                member.WheelCircumferenceMm = wheelCircumference;
            }
            await memberService.SaveAsync(member);
        }

        public string Name
        {
            get { return _name; }
            set { this.RaiseAndSetIfChanged(ref _name, value); }
        }

        public string Username
        {
            get { return _username; }
            set { this.RaiseAndSetIfChanged(ref _username, value); }
        }

        public IFileId Avatar
        {
            get { return _avatar; }
            set { this.RaiseAndSetIfChanged(ref _avatar, value); }
        }

        public IEnumerable<Gender> Genders { get; } = new[] { Gender.Men, Gender.Women };

        public Gender Gender
        {
            get { return _gender; }
            set { this.RaiseAndSetIfChanged(ref _gender, value); }
        }

        public IEnumerable<string> MeasuringSystems { get; } = new[] { Metric, Imperial };

        public string MeasuringSystem
        {
            get { return _measuringSystem; }
            set { this.RaiseAndSetIfChanged(ref _measuringSystem, value); }
        }

        /// <summary>
        /// IsMetric is derived from MeasuringSystem. To change the units, set MeasuringSystem.
        /// </summary>
        public bool IsMetric => _isMetric.Value;

        public string WeightUnits => _weightUnits.Value;

        public string Weight
        {
            get { return _weight; }
            set { this.RaiseAndSetIfChanged(ref _weight, value); }
        }

        public string Ftp
        {
            get { return _ftp; }
            set { this.RaiseAndSetIfChanged(ref _ftp, value); }
        }

        public string WheelCircumference
        {
            get { return _wheelCircumference; }
            set { this.RaiseAndSetIfChanged(ref _wheelCircumference, value); }
        }

        public bool FtpError => _ftpError.Value;

        public bool WeightError => _weightError.Value;

        public bool AllowLogout
        {
            get { return _allowLogout; }
            set { this.RaiseAndSetIfChanged(ref _allowLogout, value); }
        }

        public ReactiveCommand<Unit, Unit> ViewSubscriptionCommand { get; }

        public ReactiveCommand<Unit, Unit> LogOut { get; }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
