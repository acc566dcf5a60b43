using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	/// <summary>
	/// Vial picker: the vials picked in a holder's trays.
	/// </summary>
	public partial class TrayVialPickerControl : TrayControlBase
	{
		public TrayVialPickerControl()
		{
			Model = ViewModel = new TrayViewModel();
			InitializeComponent();
		}

		public TrayViewModel ViewModel { get; private set; }

		/// <summary>
		/// Raised when the holder or slot shown changes, by the user or the host.
		/// </summary>
		public event EventHandler SelectedSlotChanged;

		/// <summary>
		/// The one-based slot of the selected holder's selected tray, 0 without one.
		/// </summary>
		public int SelectedSlot
		{
			get { return ViewModel.SelectedHolder?.SelectedTray?.DisplayIndex ?? 0; }
			set
			{
				if (ViewModel.SelectedHolder != null)
				{
					ViewModel.SelectedHolder.SelectedTray = ViewModel.SelectedHolder.GetTray(value - 1);
				}
			}
		}

		public void SetConfiguration(UserControlDataPacket configurationPackage)
		{
			Configuration = configurationPackage.CreateConfiguration<TrayConfiguration>();
		}

		/// <summary>
		/// The picked positions by holder, slot and index; with MultiSelection false, those of the selected holder
		/// only.
		/// </summary>
		public IEnumerable<ISamplePosition> GetSelectedVialsPositions()
		{
			return ViewModel.Holders.Where(h => MultiSelection || h == ViewModel.SelectedHolder).SelectMany(h => h.TraysOfSlots)
				.SelectMany(t => t.Positions).Where(p => p.IsSelected).Select(p => p.ToSamplePosition()).ToList();
		}

		/// <summary>
		/// Picks the given positions alone and shows the holder and slot of the first.
		/// </summary>
		public void SetSelectedVialsPositions(IEnumerable<ISamplePosition> vials)
		{
			ViewModel.ClearSelections();
			foreach (ISamplePosition vial in vials)
			{
				ViewModel.SetSelectedPositions(vial.Tray, vial.Index);
			}

			ISamplePosition first = vials.FirstOrDefault();
			if (first != null)
			{
				SelectedTrayHolder = first.Holder.Name;
				SelectedSlot = first.SlotIndex;
			}
		}

		private void HandleSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SelectedSlotChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
