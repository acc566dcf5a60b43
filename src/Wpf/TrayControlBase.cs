using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	/// <summary>
	/// What the tray views share: their view model, which is their data context, its configuration and the choice of
	/// the tray holder. MultiSelection and ShowConcecutiveSampleIndex are handed to the view's TrayHolderControl, where
	/// it has one.
	/// </summary>
	public class TrayControlBase : UserControl
	{
		public static readonly DependencyProperty MultiSelectionProperty = DependencyProperty.Register("MultiSelection",
			typeof(bool), typeof(TrayControlBase), new PropertyMetadata(true));

		public static readonly DependencyProperty ShowConcecutiveSampleIndexProperty = DependencyProperty.Register("ShowConcecutiveSampleIndex",
			typeof(bool), typeof(TrayControlBase), new PropertyMetadata(false));

		private TrayViewModelBase viewModel;

		public bool MultiSelection
		{
			get { return (bool)GetValue(MultiSelectionProperty); }
			set { SetValue(MultiSelectionProperty, value); }
		}

		public bool ShowConcecutiveSampleIndex
		{
			get { return (bool)GetValue(ShowConcecutiveSampleIndexProperty); }
			set { SetValue(ShowConcecutiveSampleIndexProperty, value); }
		}

		/// <summary>
		/// Set by each view before its InitializeComponent.
		/// </summary>
		protected TrayViewModelBase Model
		{
			get { return viewModel; }
			set
			{
				viewModel = value;
				DataContext = value;
			}
		}

		/// <summary>
		/// Setting it loads the view model from it.
		/// </summary>
		public TrayConfiguration Configuration
		{
			get { return viewModel.ControlConfiguration; }
			set { viewModel.ControlConfiguration = value; }
		}

		/// <summary>
		/// The name of the selected holder; a name no holder has selects none.
		/// </summary>
		public string SelectedTrayHolder
		{
			get { return viewModel.SelectedHolder?.Name; }
			set { viewModel.SelectedHolder = viewModel.Holders.FirstOrDefault(h => h.Name == value); }
		}

		public IEnumerable<string> TrayHolderNames
		{
			get { return viewModel.Holders.Select(h => h.Name).ToList(); }
		}

		public void MeasureDesiredSize()
		{
			// WPF skips a measure pass whose constraint is unchanged; the 1x1 pass makes the unbounded one run again.
			Measure(new Size(1, 1));
			Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
		}
	}
}
