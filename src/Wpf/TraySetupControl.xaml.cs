using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	/// <summary>
	/// Tray setup: the tray type and vial type of each slot of each holder. The host's save call writes the changed
	/// slots into the configuration.
	/// </summary>
	public partial class TraySetupControl : TrayControlBase
	{
		public TraySetupControl()
		{
			Model = new TrayViewModel();
			InitializeComponent();
		}
	}
}
