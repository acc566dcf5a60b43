/*
 * Routes each collected row to a TrayStatusControl. When the data is a SamplePositionHistory, that
 * vial status is updated under the row key, and two known keys set the status message.
 */
using System.Windows.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;


namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	internal class TrayStatusControlCollectedDataProcessor: ControlCollectorDataProcessor
		{
		private readonly TrayStatusControl _control;
		internal TrayStatusControlCollectedDataProcessor(TrayStatusControl control)
			{
			_control = control;
			}

		protected override void Process(ControlDataCollectorRow data)
			{
			// The key is cast to string, so a key of another type throws here.
			string streamKey = (string) data.Key;
			SamplePositionHistory history = data.Data as SamplePositionHistory;
			if (history != null)
				{
				_control.UpdateVialStatus(streamKey, history);
				}
			// Checked independently of the history branch above.
			if (streamKey == "StatusMessageChanged")
				{
				_control.ViewModel.StatusMessage = (string) data.Data;
				}
			else if (streamKey == "JobBatchCompleted")
				{
				// Example: data 7 gives "Batch 7 completed."
				_control.ViewModel.StatusMessage = string.Format("Batch {0} completed.", data.Data);
				}
			}
		}
	}
