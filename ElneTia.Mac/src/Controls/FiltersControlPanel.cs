/*
 * Builds a macOS filter side panel: a header with the workout count and a close button, a
 * collapsible sort section, a scrolling list of toggle sections, and a footer with a reset button,
 * stacked top to bottom with auto layout. The panel binds to a FiltersViewModel that is looked up
 * again on every access. When the view model's Durations, Zones or Intensities lists become
 * non-null, a toggle section is added, and checking or unchecking an option adds it to or removes
 * it from that list. Sort picks flow from SortingGroup buttons up through SortingOptionsPanel and
 * FiltersSortView, which run view model sort commands and update the sort label. Resets come from
 * the footer button, and also run whenever IsFiltering turns false.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ElneTia.Annotations;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;
using Button = ElneTia.Mac.Controls.Base.Button;
using View = ElneTia.Mac.Controls.Base.View;
namespace ElneTia.Mac.Controls
{
	public class FiltersControlPanel : ElneTia.Mac.Controls.Base.View
	{
		public FiltersHeader Header { get; } = new FiltersHeader { TranslatesAutoresizingMaskIntoConstraints = false };

		public FiltersSortView SortView { get; } = new FiltersSortView { TranslatesAutoresizingMaskIntoConstraints = false };

		public FiltersToggles Toggles { get; } = new FiltersToggles { TranslatesAutoresizingMaskIntoConstraints = false };

		public FiltersFooter Footer { get; } = new FiltersFooter { TranslatesAutoresizingMaskIntoConstraints = false };

		public FiltersControlPanel()
		{
			BackgroundColor = Colors.White;
			CapturesMouse = true;

			AddSubview(Header);
			AddSubview(SortView);
			AddSubview(Toggles);
			AddSubview(Footer);

			SortView.Toggled.Subscribe(_ => OnSortViewToggled());

			// Every non-null value emitted adds one more section to Toggles. The Available* array
			// supplies the option titles, and the observed list receives the checked titles.
			this.WhenAnyValue(v => v.ViewModel.Durations)
				.Where(x => x != null)
				.Subscribe(l => Toggles.AddSection("DURATION", ViewModel.AvailableDurations, l))
				.RegisterWith(this);

			this.WhenAnyValue(v => v.ViewModel.Zones)
				.Where(x => x != null)
				.Subscribe(l => Toggles.AddSection("ZONES", ViewModel.AvailableZones, l))
				.RegisterWith(this);

			this.WhenAnyValue(v => v.ViewModel.Intensities)
				.Where(x => x != null)
				.Subscribe(l => Toggles.AddSection("INTENSITIES", ViewModel.AvailableIntensities, l))
				.RegisterWith(this);

			// Formats the count, e.g. a CountFormatted of "12" shows as "12 Workouts".
			this.WhenAnyValue(v => v.ViewModel.CountFormatted)
				.Subscribe(c => Header.WorkoutsCount.StringValue = $"{c} Workouts")
				.RegisterWith(this);

			// WhenAnyObservable subscribes to the IsChecked stream of the current
			// InstructionsGroup and pushes each checkbox value into HasInstructions.
			this.WhenAnyObservable(v => v.Toggles.InstructionsGroup.IsChecked)
				.Subscribe(c => ViewModel.HasInstructions = c)
				.RegisterWith(this);

			// Runs the view model reset command and then SortView.Reset. The sort reset re-selects
			// Name A - Z, which also executes SortNameAscending and updates the sort label.
			Observable.FromEventPattern(
					ev => Footer.ResetButton.Activated += ev,
					ev => Footer.ResetButton.Activated -= ev)
				.Subscribe(_ =>
				{
					ViewModel.Reset.ExecuteCommand();
					SortView.Reset();
				})
				.RegisterWith(this);

			// WhenAnyValue emits the current value first, so this also resets once at construction
			// if IsFiltering starts out false. After that, DistinctUntilChanged lets only
			// true-to-false transitions through.
			this.WhenAnyValue(v => v.ViewModel.IsFiltering)
				.DistinctUntilChanged()
				.Where(x => !x)
				.Subscribe(_ =>
				{
					SortView.Reset();
					Toggles.Reset();
				})
				.RegisterWith(this);


			// Vertical chain: Header is 40 high at the top, SortView sits below it, Toggles
			// follows after a 20-point gap, and Footer is 60 high at the bottom. Toggles has no
			// height of its own and takes whatever height remains.
			this.AddConstraints(
				Header.WithSameLeft(this),
				Header.WithSameTop(this),
				Header.WithSameRight(this),
				Header.Height().EqualTo(40));

			this.AddConstraints(
				SortView.WithSameLeft(this),
				SortView.Below(Header),
				SortView.WithSameRight(this));

			// The single NSLayoutConstraint is kept in a field so OnSortViewToggled can change its
			// Constant later.
			AddConstraint(_sortHeightConstraint = SortView.Height().EqualTo(50).ToLayoutConstraints().Single());

			this.AddConstraints(
				Toggles.WithSameLeft(this),
				Toggles.Below(SortView, 20),
				Toggles.WithSameRight(this));

			this.AddConstraints(
				Footer.WithSameLeft(this),
				Footer.Below(Toggles),
				Footer.WithSameRight(this),
				Footer.WithSameBottom(this),
				Footer.Height().EqualTo(60));
		}

		/// <summary>
		/// Not cached; each use resolves the view model from the accessor again.
		/// </summary>
		private FiltersViewModel ViewModel => AppDelegate.Accessor.Get<FiltersViewModel>();

		private readonly NSLayoutConstraint _sortHeightConstraint;

		private bool _isSortViewExpanded;

		/// <summary>
		/// Flips between 50 (the button row alone) and 260 (button row plus sort options). The flag
		/// starts false, so the first Toggled expands the section. The flag stays correct only if
		/// Toggled fires exactly once per open and once per close.
		/// </summary>
		private void OnSortViewToggled()
		{
			_isSortViewExpanded = !_isSortViewExpanded;
			_sortHeightConstraint.Constant = _isSortViewExpanded ? 260 : 50;
		}

		public class FiltersHeader : View
		{
			public TextBlock WorkoutsCount { get; } = new TextBlock { FontSize = 12, TranslatesAutoresizingMaskIntoConstraints = false };

			public NSButton CloseButton { get; } = new CloseButton { TranslatesAutoresizingMaskIntoConstraints = false };

			public FiltersHeader()
			{
				BackgroundColor = Colors.Blue;

				var title = new TextBlock
				{
					FontFamily = "SFUIDisplay-Bold",
					FontSize = 16,
					StringValue = "Filters",
					TranslatesAutoresizingMaskIntoConstraints = false
				};

				AddSubview(title);
				AddSubview(WorkoutsCount);
				AddSubview(CloseButton);

				this.AddConstraints(
					title.AtLeftOf(this, 20),
					title.AtTopOf(this, 6));

				this.AddConstraints(
					CloseButton.AtRightOf(this, 12),
					CloseButton.WithSameCenterY(this),
					CloseButton.Width().EqualTo(24),
					CloseButton.Height().EqualTo(0).WidthOf(CloseButton));

				this.AddConstraints(
					WorkoutsCount.WithSameCenterX(this),
					WorkoutsCount.WithSameBaseline(title));
			}
		}

		/// <summary>
		/// The 50-point button row sits at the top; the options panel below it gets room only when
		/// the parent raises the height constraint.
		/// </summary>
		public class FiltersSortView : View
		{
			private readonly ToggleOpenClosedButton _button =
				new ToggleOpenClosedButton {TranslatesAutoresizingMaskIntoConstraints = false};

			private readonly SortingOptionsPanel _content = new SortingOptionsPanel { TranslatesAutoresizingMaskIntoConstraints = false };

			private readonly ISubject<Unit> _toggled = new Subject<Unit>();

			private readonly ISubject<Unit> _sortingChanged = new Subject<Unit>();

			public FiltersSortView()
			{
				BackgroundColor = Colors.GreyLighter;

				AddSubview(_button);
				AddSubview(_content);

				// Clicking the row only emits Toggled; the parent does the actual resizing.
				_button.Activated += (s, e) => _toggled.OnNext(Unit.Default);

				// SortingOptionsPanel already called Reset in its own constructor, before this
				// subscription existed. Because a plain Subject does not replay, that first pick
				// never reaches OnSortSelected, and the label keeps its initial text.
				_content.SortSelected.Subscribe(OnSortSelected).RegisterWith(this);

				this.AddConstraints(
					_button.WithSameLeft(this),
					_button.WithSameTop(this),
					_button.WithSameRight(this),
					_button.Height().EqualTo(50));

				this.AddConstraints(
					_content.WithSameLeft(this),
					_content.Below(_button),
					_content.WithSameRight(this));
			}

			public IObservable<Unit> Toggled => _toggled;

			public IObservable<Unit> SortingChanged => _sortingChanged;

			public void Reset()
			{
				_content.Reset();
			}

			/// <summary>
			/// Copies the description into the label. If the button is Selected (the open state),
			/// it emits Toggled so the parent collapses the section, then returns the button to
			/// Normal so the arrow flips back.
			/// </summary>
			private void OnSortSelected(string sort)
			{
				_button.SortingByValue.StringValue = sort;
				if (_button.ControlState == Common.ControlState.Selected)
				{
					_toggled.OnNext(Unit.Default);
				}

				_button.ControlState = Common.ControlState.Normal;
			}

			/// <summary>
			/// The button carries "SORTING BY" plus the current value, with down and up arrows
			/// swapped by ControlState.
			/// </summary>
			private class ToggleOpenClosedButton : Button
			{
				public TextBlock SortingByValue { get; } = new TextBlock
				{
					FontFamily = "SFUIDisplay-Bold",
					FontSize = 12,
					StringValue = "Name A - Z",
					TextColor = Colors.Black,
					TranslatesAutoresizingMaskIntoConstraints = false
				};

				private readonly View _closedArrow = new PaintedView(_ => Icons.DrawIconArrowDown(Colors.Charcoal), new CGSize(16, 10))
				{
					TranslatesAutoresizingMaskIntoConstraints = false
				};

				private readonly View _openedArrow = new PaintedView(_ => Icons.DrawIconArrowUp(Colors.Charcoal), new CGSize(16, 10))
				{
					Hidden = true,
					TranslatesAutoresizingMaskIntoConstraints = false
				};

				public ToggleOpenClosedButton()
					: base(true, true)
				{
					// Draws a 1-point line, with 40% alpha, along the bottom border view.
					Action <CGRect> painter = r => Shapes.DrawHorizontalLine(r.Location, Colors.GreyLight.ColorWithAlpha(0.4f), r.Width, 1);

					var lowerBorder = new PaintedView(painter, null) { TranslatesAutoresizingMaskIntoConstraints = false };

					var sortingByLabel = new TextBlock
					{
						FontFamily = "SFUIDisplay-Bold",
						FontSize = 12,
						StringValue = "SORTING BY",
						TextColor = Colors.GreyLight,
						TranslatesAutoresizingMaskIntoConstraints = false
					};


					SetPainter(r => Draw(r, Colors.GreyLighter), Common.ControlState.Normal);
					SetPainter(r => Draw(r, Colors.BlueLight), Common.ControlState.Pressed);
					SetPainter(r => Draw(r, Colors.BlueLight), Common.ControlState.MouseOver);

					AddSubview(sortingByLabel);
					AddSubview(SortingByValue);
					AddSubview(_closedArrow);
					AddSubview(_openedArrow);
					AddSubview(lowerBorder);

					this.AddConstraints(
						sortingByLabel.AtLeftOf(this, 20),
						sortingByLabel.AtTopOf(this, 14));

					this.AddConstraints(
						SortingByValue.ToRightOf(sortingByLabel, 14),
						SortingByValue.WithSameBaseline(sortingByLabel));

					this.AddConstraints(
						_openedArrow.AtRightOf(this, 14),
						_openedArrow.WithSameCenterY(this));

					// The closed arrow is placed exactly on top of the opened arrow; SetArrowState
					// keeps only one of them visible.
					this.AddConstraints(
						_closedArrow.SameAs(_openedArrow));

					this.AddConstraints(
						lowerBorder.WithSameLeft(this),
						lowerBorder.WithSameBottom(this),
						lowerBorder.WithSameRight(this),
						lowerBorder.Height().EqualTo(1));
				}

				/// <summary>
				/// Fills the background and re-syncs the arrows on each repaint.
				/// </summary>
				private void Draw(CGRect bounds, NSColor color)
				{
					Shapes.DrawRectangle(bounds, color, null, 1);
					SetArrowState();
				}

				/// <summary>
				/// Overridden so the arrows also update when the state is set in code, not only
				/// when the button repaints.
				/// </summary>
				public override Common.ControlState ControlState
				{
					get { return base.ControlState; }
					set
					{
						base.ControlState = value;
						SetArrowState();
					}
				}

				/// <summary>
				/// Selected means open and shows the up arrow; every other state shows the down
				/// arrow.
				/// </summary>
				private void SetArrowState()
				{
					_closedArrow.Hidden = ControlState == Common.ControlState.Selected;
					_openedArrow.Hidden = ControlState != Common.ControlState.Selected;
				}
			}

			/// <summary>
			/// Holds five sort groups with a single selection across all of them; the chosen
			/// description is re-published through SortSelected.
			/// </summary>
			private class SortingOptionsPanel : VerticalStackView
			{
				private readonly SortingGroup
					_dateGroup,
					_durationGroup,
					_intensityGroup,
					_nameGroup,
					_tssGroup;

				private readonly ISubject<string> _sortSelected = new Subject<string>();

				public SortingOptionsPanel()
					: base(12, false, new NSEdgeInsets(24, 0, 0, 24))
				{
					var vm = AppDelegate.Accessor.Get<FiltersViewModel>();

					// Only the Name group uses the short description form, e.g. "Name A - Z". The
					// others join both titles, e.g. "Date Newest - Oldest".
					AddSubview(
						_nameGroup =
							new SortingGroup("Name", "A - Z", "Z - A", true, vm.SortNameAscending, vm.SortNameDescending));
					AddSubview(
						_dateGroup =
							new SortingGroup("Date", "Newest", "Oldest", false, vm.SortUpdatedAscending, vm.SortUpdatedDescending));
					AddSubview(
						_durationGroup =
							new SortingGroup(
								"Duration",
								"Shortest",
								"Longest",
								false,
								vm.SortDurationAscending,
								vm.SortDurationDescending));
					AddSubview(_tssGroup = new SortingGroup("TSS", "Lowest", "Highest", false, vm.SortTssAscending, vm.SortTssDescending));
					AddSubview(
						_intensityGroup =
							new SortingGroup(
								"Intensity",
								"Lowest",
								"Highest",
								false,
								vm.SortIntensityFactorAscending,
								vm.SortIntensityFactorDescending));

					_nameGroup.ItemSelected.Subscribe(OnItemSelected).RegisterWith(this);
					_dateGroup.ItemSelected.Subscribe(OnItemSelected).RegisterWith(this);
					_durationGroup.ItemSelected.Subscribe(OnItemSelected).RegisterWith(this);
					_tssGroup.ItemSelected.Subscribe(OnItemSelected).RegisterWith(this);
					_intensityGroup.ItemSelected.Subscribe(OnItemSelected).RegisterWith(this);

					// Selects Name A - Z at construction. This runs the whole click path: the
					// group emits, all groups are deselected, and then the Name ascending button
					// is marked Selected and SortNameAscending executes.
					Reset();
				}

				public IObservable<string> SortSelected => _sortSelected;

				public void Reset()
				{
					_nameGroup.SelectItem("A - Z");
				}

				/// <summary>
				/// Clears every group, including the one that was clicked. The clicked group marks
				/// its own button Selected after this returns, so exactly one button ends up
				/// selected.
				/// </summary>
				private void OnItemSelected(string description)
				{
					// reset
					_nameGroup.DeselectAll();
					_dateGroup.DeselectAll();
					_durationGroup.DeselectAll();
					_tssGroup.DeselectAll();
					_intensityGroup.DeselectAll();

					_sortSelected.OnNext(description);
				}

				/// <summary>
				/// A row with a label and two outlined buttons, fixed at 24 points high.
				/// </summary>
				private class SortingGroup : View
				{
					private readonly bool _simpleDescription;

					private readonly TextBlock _label = new TextBlock
					{
						FontFamily = "SFUIDisplay-Bold",
						TextColor = Colors.GreyLight,
						TranslatesAutoresizingMaskIntoConstraints = false
					};

					private readonly Button _ascendingButton = new OutlinedButton(true, true)
					{
						Style = OutlineButtonStyle.Sorting,
						TranslatesAutoresizingMaskIntoConstraints = false
					};

					private readonly Button _descendingButton = new OutlinedButton(true, true)
					{
						Style = OutlineButtonStyle.Sorting,
						TranslatesAutoresizingMaskIntoConstraints = false
					};

					private readonly ISubject<string> _itemSelected = new Subject<string>();

					public SortingGroup(string label, string ascending, string descending, bool simpleDescription,
						System.Windows.Input.ICommand ascAction,
						System.Windows.Input.ICommand descAction)
					{
						_label.StringValue = label;
						_ascendingButton.Title = ascending;
						_descendingButton.Title = descending;

						_simpleDescription = simpleDescription;

						_ascendingButton.Activated += (s, e) => OnItemSelected(s as Button, ascAction);
						_descendingButton.Activated += (s, e) => OnItemSelected(s as Button, descAction);

						AddSubview(_label);
						AddSubview(_ascendingButton);
						AddSubview(_descendingButton);

						this.AddConstraints(
							_label.AtLeftOf(this, 20),
							_label.WithSameCenterY(this));

						this.AddConstraints(
							_descendingButton.AtRightOf(this, 20),
							_descendingButton.WithSameTop(this),
							_descendingButton.WithSameBottom(this),
							_descendingButton.Width().EqualTo(120));

						this.AddConstraints(
							_ascendingButton.ToLeftOf(_descendingButton, 10),
							_ascendingButton.WithSameTop(this),
							_ascendingButton.WithSameBottom(this),
							_ascendingButton.WithSameWidth(_descendingButton));

						this.AddConstraints(
							this.Height().EqualTo(24));
					}

					/// <summary>
					/// Reports a 24-point intrinsic height with no intrinsic width, so the stack
					/// view can size each row.
					/// </summary>
					public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, 24);

					public IObservable<string> ItemSelected => _itemSelected;

					private void OnItemSelected(Button selectedItem, System.Windows.Input.ICommand action)
					{
						// The other button is needed only for the two-title description.
						var otherButton = ReferenceEquals(selectedItem, _ascendingButton) ? _descendingButton : _ascendingButton;

						// The selection is emitted before this button is marked Selected, so the
						// panel's DeselectAll runs first and does not clear the new selection.
						_itemSelected.OnNext(_simpleDescription
							? $"{_label.StringValue} {selectedItem.Title}"
							: $"{_label.StringValue} {selectedItem.Title} - {otherButton.Title}");

						selectedItem.ControlState = Common.ControlState.Selected;
						// The command receives a null parameter.
						action.Execute(null);
					}

					/// <summary>
					/// Compares the text against both button titles and clicks each match. Text
					/// that matches neither title does nothing.
					/// </summary>
					public void SelectItem(string title)
					{
						if (_ascendingButton.Title == title)
						{
							_ascendingButton.PerformClick(this);
						}

						if (_descendingButton.Title == title)
						{
							_descendingButton.PerformClick(this);
						}
					}

					public void DeselectAll()
					{
						_ascendingButton.ControlState = Common.ControlState.Normal;
						_descendingButton.ControlState = Common.ControlState.Normal;
					}
				}
			}
		}

		/// <summary>
		/// Shows a scrollable stack with InstructionsGroup first and the sections added through
		/// AddSection after it.
		/// </summary>
		public class FiltersToggles : ElneTia.Mac.Controls.Base.View
		{
			private readonly VerticalStackView _stack = new VerticalStackView(20, false)
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			public ToggleGroup InstructionsGroup { get; } = new ToggleGroup("INSTRUCTIONS ONLY");

			private readonly ISubject<Unit> _filtersChanged = new Subject<Unit>();

			public FiltersToggles()
			{
				InstructionsGroup.IsChecked.Subscribe(_ => _filtersChanged.OnNext(Unit.Default)).RegisterWith(this);

				var scroller = new ScrollView(false)
				{
					DocumentView = _stack,
					VerticalScroller = new ScrollBarLight(),
					TranslatesAutoresizingMaskIntoConstraints = false
				};

				// The stack is pinned left, top and right to the clip view but not to the bottom,
				// so it grows with its content and scrolls.
				scroller.AddConstraints(
					_stack.WithSameLeft(scroller.ContentView),
					_stack.WithSameTop(scroller.ContentView),
					_stack.WithSameRight(scroller.ContentView));
				_stack.AddSubview(InstructionsGroup);

				AddSubview(scroller);

				this.AddConstraints(scroller.SameAs(this));
			}

			public IObservable<Unit> FiltersChanged => _filtersChanged;

			/// <summary>
			/// Unchecks every option in each ToggleSection, then unchecks the instructions toggle.
			/// </summary>
			public void Reset()
			{
				foreach (var section in _stack.Subviews.OfType<ToggleSection>())
				{
					section.Reset();
				}

				InstructionsGroup.Checked = false;
			}

			/// <summary>
			/// Checking an option appends its title to selected; unchecking removes it. Either
			/// change also emits FiltersChanged.
			/// </summary>
			public void AddSection(string title, string[] options, IReactiveList<string> selected)
			{
				var section = new ToggleSection(title, options);
				section.ItemChecked.Subscribe(item =>
				{
					selected.Add(item);
					_filtersChanged.OnNext(Unit.Default);
				}).RegisterWith(this);
				section.ItemUnchecked.Subscribe(item =>
				{
					selected.Remove(item);
					_filtersChanged.OnNext(Unit.Default);
				}).RegisterWith(this);
				_stack.AddSubview(section);
			}

			private class ToggleSection : View
			{
				private readonly VerticalStackView _stack = new VerticalStackView(0, false)
				{
					TranslatesAutoresizingMaskIntoConstraints = false
				};

				private readonly ISubject<string> _itemUnchecked = new Subject<string>();

				private readonly ISubject<string> _itemChecked = new Subject<string>();

				/// <summary>
				/// The title is optional. When it is blank, no label is added and the option stack
				/// fills the whole section.
				/// </summary>
				public ToggleSection([CanBeNull] string title, [NotNull] string[] options)
				{
					TextBlock titleLabel = null;
					if (!string.IsNullOrWhiteSpace(title))
					{
						AddSubview(
							titleLabel = new TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 12, StringValue = title, TextColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false });

						this.AddConstraints(titleLabel.AtLeftOf(this, 20), titleLabel.AtTopOf(this, 0));
					}

					foreach (var option in options)
					{
						var group = new ToggleGroup(option) { InSection = true };
						_stack.AddSubview(group);

						// Reports the row's Title, which is the label text, so the strings sent to
						// the view model lists match the option names given here.
						group.IsChecked.Subscribe(x => OnOptionChanged(group.Title, x));
					}

					AddSubview(_stack);
					// With a title, the stack hangs below the title label; without one, it takes
					// the section's full frame.
					if (titleLabel == null)
					{
						this.AddConstraints(_stack.SameAs(this));
					}
					else
					{
						this.AddConstraints(
							_stack.WithSameLeft(this),
							_stack.Below(titleLabel),
							_stack.WithSameRight(this),
							_stack.WithSameBottom(this));
					}
				}

				public IObservable<string> ItemUnchecked => _itemUnchecked;

				public IObservable<string> ItemChecked => _itemChecked;

				public void Reset()
				{
					foreach (var toggleGroup in _stack.Subviews.OfType<ToggleGroup>())
					{
						toggleGroup.Checked = false;
					}
				}

				/// <summary>
				/// Splits the checkbox stream into separate checked and unchecked streams of option
				/// titles.
				/// </summary>
				private void OnOptionChanged(string option, bool isChecked)
				{
					if (isChecked)
					{
						_itemChecked.OnNext(option);
					}
					else
					{
						_itemUnchecked.OnNext(option);
					}
				}
			}

			/// <summary>
			/// One row of the panel: a title, a checkbox, and a 1-point bottom border. A mouse
			/// press anywhere on the row flips the checkbox.
			/// </summary>
			public class ToggleGroup : Button
			{
				private readonly View _border = new View { BackgroundColor = Colors.GreyLighter, TranslatesAutoresizingMaskIntoConstraints = false };

				private readonly TextBlock _title = new TextBlock { TranslatesAutoresizingMaskIntoConstraints = false };

				private readonly SettingCheckbox _checkbox = new SettingCheckbox { TranslatesAutoresizingMaskIntoConstraints = false };

				public ToggleGroup(string title)
					: base(false, false)
				{
					BackgroundColor = NSColor.Red;
					_title.StringValue = title;

					// Painters are set only for Normal and MouseOver; Draw also handles Pressed
					// with the hover colours.
					SetPainter(r => Draw(r, Common.ControlState.Normal), Common.ControlState.Normal);
					SetPainter(r => Draw(r, Common.ControlState.MouseOver), Common.ControlState.MouseOver);

					AddSubview(_title);
					AddSubview(_checkbox);
					AddSubview(_border);

					this.AddConstraints(
						_title.AtLeftOf(this, 20),
						_title.AtTopOf(this, 7),
						_title.AtBottomOf(this, 9));

					this.AddConstraints(
						_checkbox.AtRightOf(this, 26),
						_checkbox.WithSameCenterY(this));

					// The border starts at the title's left edge rather than the row's, so it is
					// indented 20 points.
					this.AddConstraints(
						_border.WithSameLeft(_title),
						_border.WithSameBottom(this),
						_border.WithSameRight(this),
						_border.Height().EqualTo(1));

					// Applies the standalone style: bold 12-point black text with the border
					// hidden. Rows inside a section switch to InSection = true after construction.
					InSection = false;
				}

				public IObservable<bool> IsChecked => _checkbox.IsCheckedObservable;

				public override string Title => _title.StringValue;

				public bool Checked
				{
					get { return _checkbox.Checked; }
					set { _checkbox.Checked = value; }
				}

				/// <summary>
				/// The base handler runs first, and then the checked state is inverted. This pushes
				/// a new value through IsChecked to whoever is listening.
				/// </summary>
				public override void MouseDown(NSEvent theEvent)
				{
					base.MouseDown(theEvent);
					Checked = !Checked;
				}

				/// <summary>
				/// Hover and pressed fill light blue with a black title. Otherwise the fill is
				/// white, and the title is grey inside a section or black outside one.
				/// </summary>
				private void Draw(CGRect bounds, Common.ControlState state)
				{
					if (state == Common.ControlState.MouseOver || state == Common.ControlState.Pressed)
					{
						Shapes.DrawRectangle(bounds, Colors.BlueLight, null, 1);
						_title.TextColor = Colors.Black;
					}
					else
					{
						Shapes.DrawRectangle(bounds, Colors.White, null, 1);
						_title.TextColor = InSection ? Colors.Grey : Colors.Black;
					}
				}

				/// <summary>
				/// There is no separate field; the value is read back from the border's visibility.
				/// Setting it switches the font between regular 14 grey and bold 12 black.
				/// </summary>
				public bool InSection
				{
					get { return !_border.Hidden; }
					set
					{
						if (value)
						{
							_title.FontFamily = "SFUIDisplay-Regular";
							_title.FontSize = 14;
							_title.TextColor = Colors.Grey;
						}
						else
						{
							_title.FontFamily = "SFUIDisplay-Bold";
							_title.FontSize = 12;
							_title.TextColor = Colors.Black;
						}
						_border.Hidden = !value;
					}
				}
			}
		}

		/// <summary>
		/// Holds only the reset button, 20 points from the left and vertically centred. The parent
		/// panel subscribes to the button's Activated event.
		/// </summary>
		public class FiltersFooter : ElneTia.Mac.Controls.Base.View
		{
			public NSButton ResetButton = new OutlinedButton(false, false)
			{
				Style = OutlineButtonStyle.Light,
				Title = "Reset All Filters",
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			public FiltersFooter()
			{
				AddSubview(ResetButton);

				this.AddConstraints(
					ResetButton.AtLeftOf(this, 20),
					ResetButton.WithSameCenterY(this));
			}
		}
	}
}
