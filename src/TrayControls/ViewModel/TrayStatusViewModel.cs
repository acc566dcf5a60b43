/*
 * Tray view model that adds a batch identifier and a status message to the shared tray state of
 * TrayViewModelBase; both can be set only from within the assembly and raise property change
 * notification only when their value actually changes.
 */
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Implementation;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.Drivers.Valvedrive;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;
using Telbezo.Palplus.PalPlusObjects.Sampler;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public class TrayStatusViewModel : TrayViewModelBase
    {
        private string batchId;
        private string statusMessage;

        public TrayStatusViewModel()
        {
            // BatchId starts as an empty string while StatusMessage starts as null.
            this.batchId = string.Empty;
        }

        public string BatchId
        {
            get { return this.batchId; }
            internal set
            {
                // An equal string, compared by value, raises no notification.
                if (batchId != value)
                {
                    this.batchId = value;
                    this.OnPropertyChanged(() => this.BatchId);
                }
            }
        }
        
        public string StatusMessage
        {
            get { return statusMessage; }
            internal set
            {
                if (statusMessage != value)
                {
                    statusMessage = value;
                    this.OnPropertyChanged(() => this.StatusMessage);
                }
            }
        }
    }
}
