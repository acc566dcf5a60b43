// Stand-in for the maker's scheduler (Telbezo.Palplus.Scheduler.DtoImplementation): the timing of a schedule, each job
// of a sample with its planned start and duration.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbezo.Palplus.Scheduler.DtoImplementation
{
  public interface ITimingInformation
  {
    IReadOnlyList<JobTiming> Jobs { get; }
  }

  public class TimingInformation : ITimingInformation
  {
    public TimingInformation(IEnumerable<JobTiming> jobs)
    {
      this.Jobs = jobs.ToList();
    }

    public IReadOnlyList<JobTiming> Jobs { get; private set; }
  }

  public class JobTiming
  {
    public JobTiming(Guid jobId, Guid sampleId, DateTime start, TimeSpan duration)
    {
      this.JobId = jobId;
      this.SampleId = sampleId;
      this.Start = start;
      this.Duration = duration;
    }

    public Guid JobId { get; private set; }

    public Guid SampleId { get; private set; }

    public DateTime Start { get; private set; }

    public TimeSpan Duration { get; private set; }
  }
}
