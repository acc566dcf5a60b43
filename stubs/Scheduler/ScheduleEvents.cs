// Stand-in for the maker's scheduler (Telbezo.Palplus.Scheduler.Implementation): the events of a running schedule, a
// job's execution and a sample's state.
using System;
using Telbezo.Palplus.SampleLibrary;

namespace Telbezo.Palplus.Scheduler.Implementation
{
  public class ScheduleEventArgs : EventArgs
  {
    public ScheduleEventArgs(Guid jobId, SampleExecutionStatus status)
    {
      this.JobId = jobId;
      this.Status = status;
    }

    public Guid JobId { get; private set; }

    public SampleExecutionStatus Status { get; private set; }
  }

  public class SampleStateChangedEventArgs : EventArgs
  {
    public SampleStateChangedEventArgs(Guid sampleId, SampleExecutionStatus status)
    {
      this.SampleId = sampleId;
      this.Status = status;
    }

    public Guid SampleId { get; private set; }

    public SampleExecutionStatus Status { get; private set; }
  }
}
