using System.Windows;
using System.Windows.Controls;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.WPF
{
    /// <summary>
    /// The valve drives view: the tubing selection, the diagram and the legend.
    /// </summary>
    public partial class ValveDrivesControlLoader : UserControl
    {
        private readonly ValveDriveViewModelLoader viewModel;

        public ValveDrivesControlLoader()
        {
            InitializeComponent();
            DataContext = viewModel = new ValveDriveViewModelLoader(valveDrives);
        }

        /// <summary>
        /// Releases the diagram's view model; the Forms host calls it when it is disposed.
        /// </summary>
        public void Dispose()
        {
            viewModel.Dispose();
        }

        public void SetConfiguration(UserControlDataPacket configurationPacket)
        {
            viewModel.SetConfiguration(configurationPacket);
        }

        public void Update(ControlCollectorDataPackage clientPackage)
        {
            viewModel.Update(clientPackage);
        }

        public void MeasureDesiredSize()
        {
            // WPF skips a measure pass when the constraint is unchanged; measuring at 1x1 first makes the unbounded
            // pass run again and report the natural content size.
            Measure(new Size(1, 1));
            Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        }
    }
}
