namespace Telbezo.Palplus.Integration.Controls.OverlappingChart
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Telbezo.Palplus.Integration.Driver.Controls;
  using Telbezo.Palplus.SampleLibrary;
  using Telbezo.Palplus.Scheduler.DtoImplementation;
  using Telbezo.Palplus.Scheduler.Implementation;

  /// <summary>
  /// The schedule that the overlapping chart shows: the scheduled jobs with their times and their state, measured
  /// against the system time.
  /// </summary>
  public class OverlappingChartViewModel : ViewModelBase
  {
    private readonly List<ScheduledJob> jobs = new List<ScheduledJob>();

    private DateTime systemTime;

    public DateTime SystemTime
    {
      get { return this.systemTime; }
      set
      {
        this.systemTime = value;
        this.OnPropertyChanged(() => this.SystemTime);
      }
    }

    public IReadOnlyList<ScheduledJob> Jobs
    {
      get { return this.jobs; }
    }

    /// <summary>
    /// Starts an empty schedule.
    /// </summary>
    public void Initilaize()
    {
      this.jobs.Clear();
    }

    /// <summary>
    /// Known jobs take their new times; new jobs are queued.
    /// </summary>
    public void UpdateScheduleModel(ITimingInformation timing)
    {
      foreach (var jobTiming in timing.Jobs)
      {
        var job = this.jobs.FirstOrDefault(j => j.JobId == jobTiming.JobId);
        if (job == null)
        {
          job = new ScheduledJob(jobTiming.JobId, jobTiming.SampleId);
          this.jobs.Add(job);
        }

        job.Start = jobTiming.Start;
        job.End = jobTiming.Start + jobTiming.Duration;
      }
    }

    /// <summary>
    /// The status is that of the run when the schedule starts; every job takes it until its own events arrive.
    /// </summary>
    public void InitAndStartSchedule(SampleExecutionStatus status)
    {
      this.SetState(this.jobs, status);
    }

    public void UpdateScheduleExecution(ScheduleEventArgs e)
    {
      this.SetState(this.jobs.Where(j => j.JobId == e.JobId), e.Status);
    }

    public void UpdateSampleState(SampleStateChangedEventArgs e)
    {
      this.SetState(this.jobs.Where(j => j.SampleId == e.SampleId), e.Status);
    }

    private void SetState(IEnumerable<ScheduledJob> scheduledJobs, SampleExecutionStatus status)
    {
      var state = status == SampleExecutionStatus.Running ? JobState.Running
        : status == SampleExecutionStatus.Finished ? JobState.Done
        : status == SampleExecutionStatus.Aborted ? JobState.Aborted
        : status == SampleExecutionStatus.Failed ? JobState.Error
        : JobState.Queued;
      foreach (var job in scheduledJobs)
      {
        job.State = state;
      }
    }
  }
}
