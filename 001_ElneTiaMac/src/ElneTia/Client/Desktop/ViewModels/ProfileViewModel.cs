using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The member's profile page. The units follow the measuring system chosen; the FTP must be a
    /// whole number above zero and the weight a number above zero.
    /// </summary>
    public class ProfileViewModel : ViewModel
    {
        const string Metric = "Metric (kg, km)";
        const string Imperial = "Imperial (lbs, mi)";

        string _name;
        string _username;
        IFileId _avatar;
        Gender _gender;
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
            _ftpError = this.WhenAnyValue(x => x.Ftp, x =>
                {
                    int value;
                    return !int.TryParse(x, out value) || value <= 0;
                })
                .ToProperty(this, x => x.FtpError);
            _weightError = this.WhenAnyValue(x => x.Weight, x =>
                {
                    double value;
                    return !double.TryParse(x, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || value <= 0;
                })
                .ToProperty(this, x => x.WeightError);
            Register(_isMetric, _weightUnits, _ftpError, _weightError);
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

        public ReactiveCommand<Unit, Unit> ViewSubscriptionCommand { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> LogOut { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> Save { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });
    }
}
