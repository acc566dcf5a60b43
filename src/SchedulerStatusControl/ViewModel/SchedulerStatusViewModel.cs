/*
 * Holds what the scheduler status view binds to: a message that notifies on each assignment, and
 * one overlapping chart model created with the object and never replaced.
 */
namespace Telbezo.Palplus.Integration.Controls.SchedulerStatusControl.ViewModel
{
  using Telbezo.Palplus.Integration.Controls.OverlappingChart;
  using Telbezo.Palplus.Integration.Driver.Controls;

  /// <summary>
  /// The scheduler's status: its message and the schedule of its overlapping chart.
  /// </summary>
  public class SchedulerStatusViewModel : ViewModelBase
  {
    private string statusMessage;

    public SchedulerStatusViewModel()
    {
      this.OverlappingStatus = new OverlappingChartViewModel();
    }

    public string StatusMessage
    {
      get { return this.statusMessage; }
      set
      {
        this.statusMessage = value;
        // Raises the notification on every set, even when the message is unchanged.
        this.OnPropertyChanged(() => this.StatusMessage);
      }
    }

    public OverlappingChartViewModel OverlappingStatus { get; private set; }
  }
}
