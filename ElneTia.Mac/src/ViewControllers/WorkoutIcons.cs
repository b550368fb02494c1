/*
 * Lets reactive code toggle the custom, video, team, notes and instructions icons of a workout
 * record view and set its video and team tooltips. Each flag setter pushes the value into the icon
 * group, relays out the content, and then stores the value, raising a change notification only if
 * it differs. The tooltip properties keep no state of their own and read and write the icon group
 * directly.
 */
using ReactiveUI;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
  public class WorkoutIcons : ReactiveObject
  {
    private bool _isCustom;
    private bool _isVideo;
    private bool _isTeam;
    private bool _hasNotes;
    private bool _hasInstructions;
    
    /// <summary>
    /// Every setter dereferences View.Content, so the view passed here must not be null.
    /// </summary>
    public WorkoutIcons(WorkoutRecordView view)
    {
      View = view;
    }
    public WorkoutRecordView View { get; }
    public bool IsCustom
    {
      get => _isCustom;
      set
      {
        // The view is updated and laid out before the change check, so assigning the same value
        // again still causes a layout pass but raises no notification.
        View.Content.IconsGroup.ShowCustom = value;
        View.Content.Layout();
        this.RaiseAndSetIfChanged(ref _isCustom, value);
      }     
    }

    public bool IsVideo
    {
      get => _isVideo;
      set
      {
        View.Content.IconsGroup.ShowVideo = value;
        View.Content.Layout();
        this.RaiseAndSetIfChanged(ref _isVideo, value);
      }
    }

    public bool IsTeam
    {
      get => _isTeam;
      set
      {
        View.Content.IconsGroup.ShowTeam = value;
        View.Content.Layout();
        this.RaiseAndSetIfChanged(ref _isTeam, value);
      }
    }

    public bool HasNotes
    {
      get => _hasNotes;
      set
      {
        View.Content.IconsGroup.ShowNotes = value;
        View.Content.Layout();
        this.RaiseAndSetIfChanged(ref _hasNotes, value);
      }
    }

    public bool HasInstructions
    {
      get => _hasInstructions;
      set
      {
        View.Content.IconsGroup.ShowInstructions = value;
        View.Content.Layout();
        this.RaiseAndSetIfChanged(ref _hasInstructions, value);
      }
    }

    /// <summary>
    /// Tooltips raise no change notifications, so bindings will not see changes made directly on
    /// the icon group.
    /// </summary>
    public string VideoTooltip
    {
      get => View.Content.IconsGroup.VideoToolTip;
      set => View.Content.IconsGroup.VideoToolTip = value;
    }

    public string TeamTooltip
    {
      get => View.Content.IconsGroup.TeamToolTip;
      set => View.Content.IconsGroup.TeamToolTip = value;
    }
  }
}
