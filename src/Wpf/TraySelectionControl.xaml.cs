using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;
using Telbezo.Palplus.Integration.Driver;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	/// <summary>
	/// Tray selection: the positions picked in the holder are added, in the chosen injection order, to the processing
	/// list.
	/// </summary>
	public partial class TraySelectionControl : TrayControlBase
	{
		public static readonly DependencyProperty HideInjectionOrderProperty = DependencyProperty.Register("HideInjectionOrder",
			typeof(bool), typeof(TraySelectionControl), new PropertyMetadata(false));

		public TraySelectionControl()
		{
			Model = ViewModel = new TrayViewModel();
			InitializeComponent();
		}

		public TrayViewModel ViewModel { get; private set; }

		/// <summary>
		/// Hides the entry indexes of the processing list.
		/// </summary>
		public bool HideInjectionOrder
		{
			get { return (bool)GetValue(HideInjectionOrderProperty); }
			set { SetValue(HideInjectionOrderProperty, value); }
		}

		/// <summary>
		/// The processing entries in their order.
		/// </summary>
		public IEnumerable<ISamplePosition> GetSelectedVialsPositions()
		{
			return ViewModel.ProcessingEntries.Select(e => e.Position.ToSamplePosition()).ToList();
		}

		/// <summary>
		/// Replaces the processing list with the given positions, put in the chosen injection order.
		/// </summary>
		public void SetSelectedVialPositions(IEnumerable<ISamplePosition> selectedVialPositions)
		{
			ViewModel.ClearSelections();
			foreach (ISamplePosition position in selectedVialPositions)
			{
				ViewModel.SetSelectedPositions(position.Tray, position.Index);
			}
			ViewModel.UpdateProcessingList();
		}

		private void HandleAddClick(object sender, RoutedEventArgs e)
		{
			ViewModel.UpdateProcessingList();
		}

		private void HandleClearClick(object sender, RoutedEventArgs e)
		{
			ViewModel.ClearSelections();
		}
	}
}
