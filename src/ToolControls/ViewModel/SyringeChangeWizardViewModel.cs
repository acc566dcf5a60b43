/*
 * A view model with no behaviour beyond ViewModelBase; it only holds a private tool update
 * configuration field.
 */
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;
using Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel;

namespace Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel
{
    public class SyringeChangeWizardViewModel : ViewModelBase
    {
        ToolUpdateConfiguration toolUpdateConfiguration;

        public SyringeChangeWizardViewModel()
        {

        }
    }
}
