/*
 * Applies collected scheduler data rows to the scheduler status view model and its overlapping
 * chart model. Each row carries a string key, which selects how its Data is cast and which update
 * runs. InitSchedule resets and starts the chart from a four-item list. The other keys update the
 * schedule, execution or sample state in place, or set the status text. A null row or a missing
 * chart model is logged and skipped, while an unknown key throws.
 */
using System;
using System.Collections.Generic;
using Telbezo.Palplus.Integration.Controls.OverlappingChart;
using Telbezo.Palplus.Integration.Controls.SchedulerStatusControl.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using Telbezo.Palplus.SampleLibrary;
using Telbezo.Palplus.Scheduler.DtoImplementation;
using Telbezo.Palplus.Scheduler.Implementation;
using NLog;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
    internal class SchedulerStatusControlCollectorProcessor : ControlCollectorDataProcessor
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        internal readonly SchedulerStatusViewModel Model;

        /// <summary>
        /// Read through the view model on every access, so a replaced or cleared chart model is
        /// seen at once.
        /// </summary>
        internal OverlappingChartViewModel OverlappingModel
        {
            get { return Model.OverlappingStatus; }
        }

        internal SchedulerStatusControlCollectorProcessor(SchedulerStatusViewModel viewModel)
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");
            Model = viewModel;
        }

        protected override void Process(ControlDataCollectorRow row)
        {
            if (row == null)
            {
                logger.Error("The Process Data Row is Null! This should not happen!");
                return;
            }
            if (OverlappingModel == null)
            {
                logger.Error("The OverlappingModel is Disposed or Null!");
                return;
            }

            // The cast throws if the key is not a string.
            string key = (string)row.Key;
            logger.Debug("Process Data Row [{0}]", key);

            switch (key)
            {
                case "InitSchedule":
                    // Expected list layout: index 0 is the system time or null, 1 the timing
                    // information, 2 the execution status and 3 the status message. A null time
                    // falls back to the local clock. Initilaize runs first, then the schedule
                    // model is filled from the timing, and only then is it started with the
                    // status.
                    List<object> data = (List<object>)row.Data;
                    ITimingInformation timing = (ITimingInformation)data[1];
                    SampleExecutionStatus status = (SampleExecutionStatus)data[2];
                    Model.StatusMessage = (string)data[3];
                    OverlappingModel.SystemTime = data[0] == null ? DateTime.Now : (DateTime)data[0];
                    OverlappingModel.Initilaize();
                    OverlappingModel.UpdateScheduleModel(timing);
                    OverlappingModel.InitAndStartSchedule(status);
                    break;
                case "OnScheduleUpdated":
                    OverlappingModel.UpdateScheduleModel((ITimingInformation)row.Data);
                    break;
                case "OnScheduleExecutionEvent":
                    OverlappingModel.UpdateScheduleExecution((ScheduleEventArgs)row.Data);
                    break;
                case "OnSampleStateChanged":
                    OverlappingModel.UpdateSampleState((SampleStateChangedEventArgs)row.Data);
                    break;
                case "StatusMessageChanged":
                    Model.StatusMessage = (string)row.Data;
                    break;
                default:
                    // The key is passed as the exception's parameter name.
                    throw new ArgumentOutOfRangeException(key);
            }
        }
    }
}
