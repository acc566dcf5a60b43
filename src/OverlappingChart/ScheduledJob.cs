namespace Telbezo.Palplus.Integration.Controls.OverlappingChart
{
  using System;

  /// <summary>
  /// A job of the schedule as the chart holds it: its sample, its planned times and its state.
  /// </summary>
  public class ScheduledJob
  {
    internal ScheduledJob(Guid jobId, Guid sampleId)
    {
      this.JobId = jobId;
      this.SampleId = sampleId;
      this.State = JobState.Queued;
    }

    public Guid JobId { get; private set; }

    public Guid SampleId { get; private set; }

    public DateTime Start { get; internal set; }

    public DateTime End { get; internal set; }

    public JobState State { get; internal set; }
  }
}
