/*
 * Job states with explicit integer values 0 to 9, starting with NotAssigned.
 */
namespace Telbezo.Palplus.Integration.Controls.OverlappingChart
{
  /// <summary>
  /// Enumeration JobState.
  /// </summary>
  public enum JobState
  {
    NotAssigned = 0,

    Created = 1,

    Queued = 2,

    Parsed = 3,

    Running = 4,

    Done = 5,

    Refused = 6,

    Deleted = 7,

    Aborted = 8,

    Error = 9
  }
}
