/*
 * Connects a profile form to its view model when the view loads. It binds the header name,
 * username, avatar and buttons to view model properties and commands, and fills the gender and
 * units pickers from view model lists. It two-way binds the editable fields. Save and Cancel both
 * remove the view model from the modal region through the presentation engine. Field validity is
 * rechecked when a field's text or its view-model error flag changes, and the FTP and weight error
 * states together enable or disable Save.
 */
using AppKit;

using Foundation;

using ReactiveUI;

using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.BindingTypeConverters;
using ElneTia.Mac.Controls;
using ElneTia.Mac.ViewElements;
using Splat;
using ElneTia.Client.Desktop;

namespace ElneTia.Mac.ViewControllers
{
    public class ProfileViewController : ViewController<Views.ProfileView, ProfileViewModel>
    {
        /// <summary>
        /// Read through the app delegate's main window controller on every access rather than
        /// stored.
        /// </summary>
        MainWindow Window { get { return AppDelegate.MainWindowController.Window; } }

        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();
            this.BindCommand(ViewModel, vm => vm.ViewSubscriptionCommand, vc => vc.View.Inputs.AccountInformationButton).RegisterWith(this);

            // Each modal close is reduced to Unit and observed on the task pool, so the picker
            // toggles are posted back to the main thread before touching the AppKit controls.
            Window.ModalClosing.Select(_ => Unit.Default).ObserveOn(RxApp.TaskpoolScheduler).Subscribe(_ => {
                // The UI handles the values strangely, so in order to make sure it always shows the initial default gender, need to toggle that property to force a state change
                AppDelegate.BeginInvokeOnMainThread(() => {
                    View.Inputs.GenderInput.Toggle(true, true);
                    View.Inputs.UnitsInput.Toggle(true, true);
                });
            }).RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.Name, vc => vc.View.Header.Name.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.Username, vc => vc.View.Header.Username.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.Avatar, vc => vc.View.Header.Avatar.Image, FileIdBindingTypeConverter.Instance).RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.LogOut, vc => vc.View.Header.LogoutButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.Save, vc => vc.View.Footer.SaveButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.Cancel, vc => vc.View.Footer.CancelButton).RegisterWith(this);

            // WhenAnyObservable follows whatever Save command the current ViewModel holds, and
            // each value it emits closes the modal.
            this.WhenAnyObservable(vc => vc.ViewModel.Save).Subscribe(_ =>
            {
                ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel);
            }).RegisterWith(this);

            this.WhenAnyObservable(vc => vc.ViewModel.Cancel).Subscribe(_ =>
            {
                ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel);
            }).RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.Genders)
                .Subscribe(x => {
                    // Items are added only while the picker is empty, so later emissions of
                    // Genders do not duplicate entries. The initial selection is Men when Gender
                    // is Men and Women for any other value.
                    if (!View.Inputs.GenderInput.Items.Any()) {
                        View.Inputs.GenderInput.AddItems(x.Select(g => g.ToString()), ViewModel.Gender == Gender.Men ? Gender.Men.ToString() : Gender.Women.ToString());
                    }
                }).RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.MeasuringSystems)
                .Subscribe(x => {
                    // Uses the same empty-picker guard as gender. The initial selection is one of
                    // two fixed labels chosen by IsMetric.
                    if (!View.Inputs.UnitsInput.Items.Any()) {
                        View.Inputs.UnitsInput.AddItems(x, ViewModel.IsMetric ? "Metric (kg, km)" : "Imperial (lbs, mi)");
                    }
                }).RegisterWith(this);

		this.OneWayBind(ViewModel, vm => vm.WeightUnits, vc => vc.View.Inputs.WeightUnits).RegisterWith(this);

                // These come after the picker subscriptions, which WhenAnyValue runs at once with
                // the current values, so the pickers already hold items when SelectedItem is first
                // bound.
                this.Bind(ViewModel, vm => vm.Gender, vc => vc.View.Inputs.GenderInput.SelectedItem).RegisterWith(this);
                this.Bind(ViewModel, vm => vm.MeasuringSystem, vc => vc.View.Inputs.UnitsInput.SelectedItem).RegisterWith(this);
                
                this.Bind(ViewModel, vm => vm.Weight, vc => vc.View.Inputs.WeightInput.StringValue).RegisterWith(this);
                this.Bind(ViewModel, vm => vm.Ftp, vc => vc.View.Inputs.FtpInput.StringValue).RegisterWith(this);
                this.Bind(ViewModel, vm => vm.WheelCircumference, vc => vc.View.Inputs.CircumferenceInput.StringValue).RegisterWith(this);

                this.WhenAnyValue(vc => vc.ViewModel.AllowLogout)
                    .Subscribe(AllowLogoutChanged).RegisterWith(this);

        // Either the text or the view model's error flag changing reruns validation. The emitted
        // pair is ignored, and current values are read directly.
        this.WhenAnyValue(v => v.View.Inputs.FtpInput.StringValue, v => v.ViewModel.FtpError)
            .Subscribe(vals => {
                VerifyInput(View.Inputs.FtpInput.StringValue, ViewModel.FtpError, View.Inputs.FtpInput, View.Inputs.FtpErrorLabel);
            });

        this.WhenAnyValue(v => v.View.Inputs.WeightInput.StringValue, v => v.ViewModel.WeightError)
            .Subscribe(vals => {
                VerifyInput(View.Inputs.WeightInput.StringValue, ViewModel.WeightError, View.Inputs.WeightInput, View.Inputs.WeightErrorLabel);
            });

        // Save is disabled while either field is marked Errored. For example, a valid FTP with an
        // empty weight gives true, so Save is disabled.
        this.WhenAnyValue(v => v.View.Inputs.FtpInput.Errored, v => v.View.Inputs.WeightInput.Errored, (ftpErrored, weightErrored) => ftpErrored || weightErrored).Subscribe(UpdateSaveButton);
        }

        /// <summary>
        /// The logout button and the parentheses around it are always shown or hidden together.
        /// </summary>
        private void AllowLogoutChanged(bool allowLogout)
        {
            if (!allowLogout)
            {
                View.Header.LeftParen.Hidden = true;
                View.Header.LogoutButton.Hidden = true;
                View.Header.RightParen.Hidden = true;
            }
            else
            {
                View.Header.LeftParen.Hidden = false;
                View.Header.LogoutButton.Hidden = false;
                View.Header.RightParen.Hidden = false;
            }
        }

        /// <summary>
        /// A field counts as errored when the view model flags it invalid or when its text is null
        /// or empty, so an empty field blocks saving even without a view model error. The error
        /// label is shown exactly when the field is errored.
        /// </summary>
        void VerifyInput(string inputString, bool inputIsInvalid, TextInput inputTextBox, ProfileLabel errorLabel)
        {
                if (inputIsInvalid || String.IsNullOrEmpty(inputString))
                {
                    inputTextBox.Errored = true;
                    errorLabel.Hidden = false;
                }
                else
                {
                    inputTextBox.Errored = false;
                    errorLabel.Hidden = true;
                }
        }

        void UpdateSaveButton(bool isErrored)
        {
            View.Footer.SaveButton.Enabled = !isErrored;
        }
    }
}
