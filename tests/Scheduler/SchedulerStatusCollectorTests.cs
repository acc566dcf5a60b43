/*
 * Tests SchedulerStatusControlCollectorProcessor, which routes each collector row by its key to
 * the SchedulerStatusViewModel it was built with. Started sends an InitSchedule row with a system
 * time, a two-job schedule, a sample status and a message. Later rows mark jobs finished or
 * failed, replace the schedule, or reset it. The chart object stays the same throughout and only
 * its job list changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Integration.Controls.OverlappingChart;
using Telbezo.Palplus.Integration.Controls.SchedulerStatusControl.ViewModel;
using Telbezo.Palplus.Integration.Controls.Wpf;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using Telbezo.Palplus.SampleLibrary;
using Telbezo.Palplus.Scheduler.DtoImplementation;
using Telbezo.Palplus.Scheduler.Implementation;
using Xunit;

namespace PalPlusControls.Tests.Scheduler
{
  public class SchedulerStatusCollectorTests
  {
    /// <summary>
    /// A fixed start time, so job starts and ends can be compared exactly.
    /// </summary>
    private static readonly DateTime Start = new DateTime(2026, 12, 13, 8, 0, 0);
    private static readonly Guid Sample1 = Guid.NewGuid();
    private static readonly Guid Sample2 = Guid.NewGuid();
    private static readonly Guid Job1 = Guid.NewGuid();
    private static readonly Guid Job2 = Guid.NewGuid();
    private static readonly Guid Job3 = Guid.NewGuid();

    private static void Process(SchedulerStatusControlCollectorProcessor processor, string key, object data)
    {
      // Sends a package holding a single row with the given key and data.
      processor.Process(new ControlCollectorDataPackage(new[] { new ControlDataCollectorRow(key, data) }));
    }

    private static SchedulerStatusViewModel Started(SchedulerStatusControlCollectorProcessor processor)
    {
      // Job1 runs 5 minutes from Start, and Job2 runs 2 minutes from Start+5. Both belong to
      // Sample1.
      var timing = new TimingInformation(new[]
      {
        new JobTiming(Job1, Sample1, Start, TimeSpan.FromMinutes(5)),
        new JobTiming(Job2, Sample1, Start.AddMinutes(5), TimeSpan.FromMinutes(2)),
      });
      // InitSchedule takes a list in this order: system time, timing, sample status, message.
      Process(processor, "InitSchedule", new List<object> { Start, timing, SampleExecutionStatus.Running, "Running batch" });
      return processor.Model;
    }

    [Fact]
    public void InitScheduleSetsMessageTimeAndScheduleAndAnUnknownKeyThrows()
    {
      var processor = new SchedulerStatusControlCollectorProcessor(new SchedulerStatusViewModel());
      var model = Started(processor);

      Assert.Equal("Running batch", model.StatusMessage);
      Assert.Equal(Start, model.OverlappingStatus.SystemTime);
      Assert.Equal(new[] { Job1, Job2 }, model.OverlappingStatus.Jobs.Select(j => j.JobId));
      // Job2 ends at Start + 5 + 2 = Start+7. The Running status sets every job to Running.
      Assert.Equal(Start.AddMinutes(7), model.OverlappingStatus.Jobs[1].End);
      Assert.All(model.OverlappingStatus.Jobs, j => Assert.Equal(JobState.Running, j.State));

      // A key the processor does not know throws ArgumentOutOfRangeException.
      Assert.Throws<ArgumentOutOfRangeException>(() => Process(processor, "Unknown", null));
    }

    [Fact]
    public void EventsChangeOnlyTheirJobsAndAnUpdatedScheduleKeepsTheirState()
    {
      var processor = new SchedulerStatusControlCollectorProcessor(new SchedulerStatusViewModel());
      // The chart reference is kept to show that later rows change this same object.
      var chart = Started(processor).OverlappingStatus;

      Process(processor, "OnScheduleExecutionEvent", new ScheduleEventArgs(Job1, SampleExecutionStatus.Finished));
      // Job1 is absent from the update, yet it stays in the list as Done. Job2 moves to Start+6
      // and stays Running, and Job3 is added.
      Process(processor, "OnScheduleUpdated", new TimingInformation(new[]
      {
        new JobTiming(Job2, Sample1, Start.AddMinutes(6), TimeSpan.FromMinutes(2)),
        new JobTiming(Job3, Sample2, Start.AddMinutes(8), TimeSpan.FromMinutes(1)),
      }));
      // The failure of Sample2 marks only its own job, Job3, as Error.
      Process(processor, "OnSampleStateChanged", new SampleStateChangedEventArgs(Sample2, SampleExecutionStatus.Failed));

      Assert.Equal(new[] { JobState.Done, JobState.Running, JobState.Error }, chart.Jobs.Select(j => j.State).ToArray());
      Assert.Equal(Start.AddMinutes(6), chart.Jobs[1].Start);

      // A null time with an empty schedule clears the jobs, and the system time no longer equals
      // Start.
      Process(processor, "InitSchedule", new List<object> { null, new TimingInformation(new JobTiming[0]), SampleExecutionStatus.Running, null });
      Assert.Empty(chart.Jobs);
      Assert.NotEqual(Start, chart.SystemTime);
    }
  }
}
