using System;
using System.ComponentModel;
using System.Linq;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	/// <summary>
	/// Tray status: the vial state and history of every position, fed by the collected data, with the batch and the
	/// status message.
	/// </summary>
	public partial class TrayStatusControl : TrayControlBase
	{
		public event EventHandler<TraySampleSelectedEventArgs> SelecetdSamplePositionChanged;

		public TrayStatusControl()
		{
			Model = ViewModel = new TrayStatusViewModel();
			ViewModel.PropertyChanged += HandleViewModelPropertyChanged;
			InitializeComponent();
		}

		public TrayStatusViewModel ViewModel { get; private set; }

		/// <summary>
		/// The position last picked in the holder, null when none is.
		/// </summary>
		public ISamplePosition SelectedSamplePosition { get; private set; }

		public void Update(ControlCollectorDataPackage collectorDataPackage)
		{
			new TrayStatusControlCollectedDataProcessor(this).Process(collectorDataPackage);
		}

		public void UpdateVialStatus(ISamplePosition samplePosition, SamplePositionHistory history)
		{
			AddHistory(ViewModel.GetPosition(samplePosition.Holder.Name, samplePosition.SlotIndex, samplePosition.Index), history);
		}

		/// <summary>
		/// A vial location that names no position is passed over.
		/// </summary>
		internal void UpdateVialStatus(string vialLocation, SamplePositionHistory history)
		{
			AddHistory(ViewModel.GetPosition(vialLocation), history);
		}

		private void AddHistory(Position position, SamplePositionHistory history)
		{
			if (position != null)
			{
				position.AddHistory(history);
				position.VialState = history.Status;
				ViewModel.BatchId = history.BatchId;
			}
		}

		/// <summary>
		/// Gives every position the state and drops its history.
		/// </summary>
		public void ApplyPositionVialStats(VialStates state)
		{
			foreach (Position position in ViewModel.Holders.SelectMany(h => h.TraysOfSlots).SelectMany(t => t.Positions))
			{
				position.ClearHistory();
				position.VialState = state;
			}
		}

		private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedPosition")
			{
				SelectedSamplePosition = ViewModel.SelectedPosition?.ToSamplePosition();
				SelecetdSamplePositionChanged?.Invoke(this, new TraySampleSelectedEventArgs(SelectedSamplePosition));
			}
		}
	}
}
