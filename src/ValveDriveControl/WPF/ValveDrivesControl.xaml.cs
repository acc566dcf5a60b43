using System.Windows.Controls;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.ValveDriveConfigurations;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.WPF
{
    /// <summary>
    /// The valve drives diagram: the drives with their ports and the connections of the loaded tubing configuration.
    /// </summary>
    public partial class ValveDrivesControl : UserControl
    {
        public ValveDrivesControl()
        {
            InitializeComponent();
            DataContext = ValveDrivesViewModel = new ValveDrivesViewModel();
        }

        public ValveDrivesViewModel ValveDrivesViewModel { get; private set; }

        public void SetConfiguration(UserControlDataPacket configurationPacket)
        {
            ValveDrivesViewModel.ControlConfiguration = configurationPacket.CreateConfiguration<ValveDrivesConfiguration>();
        }

        public void LoadConfiguration(ConfigurationData configuration)
        {
            ValveDrivesViewModel.LoadConfiguration(configuration);
        }

        /// <summary>
        /// Lays the diagram out at once, so its DesiredSize is that of the drawing just loaded.
        /// </summary>
        public void RefreshSize()
        {
            InvalidateMeasure();
            UpdateLayout();
        }
    }
}
