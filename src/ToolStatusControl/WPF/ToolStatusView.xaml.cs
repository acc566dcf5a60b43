/*
 * Hosts the tool status view and owns its view model, which the constructor creates once and sets
 * as the data context. Configuration packets and collector packages go straight to that view
 * model, and the configuration is stored on it rather than on the view.
 */
using System.Windows;
using System.Windows.Controls;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using Telbezo.Palplus.Integration.Controls.ToolStatusControl.ViewModel;

namespace Telbezo.Palplus.Integration.Controls.ToolStatusControl.WPF
{
    /// <summary>
    /// Interaction logic for ToolStatusView.xaml
    /// </summary>
    public partial class ToolStatusView : UserControl
    {
        private ViewModel.ToolStatusViewModel viewModel;

        public ToolStatusView()
        {
            InitializeComponent();
            this.DataContext = viewModel = new ViewModel.ToolStatusViewModel();
        }

    
        public void SetConfiguration(UserControlDataPacket configurationPackage)
        {
            this.Configuration = configurationPackage.CreateConfiguration<ToolUpdateConfiguration>();
        }

        public ToolUpdateConfiguration Configuration
        {
            get { return this.viewModel.ControlConfiguration; }
            set
            {
                // Clearing the data context and then assigning the same view model again makes WPF
                // re-evaluate the bindings, which assigning the same object alone would not do.
                this.DataContext = null;
                this.DataContext = this.viewModel;
                this.viewModel.ControlConfiguration = value;
            }
        }


        public void Update(ControlCollectorDataPackage clientPackage)
        {
            this.viewModel.Update(clientPackage);
        }

        public void MeasureDesiredSize()
        {
          // Measuring with a different constraint first stops WPF from reusing the cached result,
          // so the unbounded pass recomputes DesiredSize.
          this.Measure(new Size(1, 1));
          this.Measure(new Size(double.MaxValue, double.MaxValue));
        }
    }
}
