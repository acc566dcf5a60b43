/*
 * Connects the valve drives control and its view model to the screen that chooses a configuration.
 * Saved configurations arrive through ConfigurationsChanged and are parsed one by one into
 * ConfigurationDatas, with failures logged and skipped, while ConfigurationDatasChanged instead
 * replaces the list with a copy of ready data. Each of these handlers unsubscribes itself after
 * its first non-null delivery. When the port list loads and exactly one configuration exists it is
 * applied at once; otherwise the LoadConfiguration command applies SelectedConfiguration.
 * SetConfiguration and Update pass data straight through, and Dispose unhooks the port list
 * handler and disposes the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.WPF;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.XML;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using Telbezo.Palplus.Resources;
using Telbezo.Palplus.Resources.ResourcesWpfMapper;
using NLog;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.ViewModel
{
    public class ValveDriveViewModelLoader : ViewModelBase, IDisposable
    {
        #region Fields

        private static readonly Logger logger = LogManager.GetLogger(typeof(ValveDriveViewModelLoader).FullName);
        private ICommand loadConfiguration;
        private ConfigurationData selectedConfiguration;
        private ValveDrivesControl valveDrivesControl;

        #endregion
        #region Constructors

        /// <summary>
        /// The control's ValveDrivesViewModel must already exist, because its three events are
        /// hooked here; the list starts empty so the parse handler can add to it.
        /// </summary>
        public ValveDriveViewModelLoader(ValveDrivesControl valveDrivesControl)
        {
            ConfigurationDatas = new List<ConfigurationData>();

            this.valveDrivesControl = valveDrivesControl;

            this.valveDrivesControl.ValveDrivesViewModel.ConfigurationsChanged += ValveDrivesViewModel_ConfigurationsChanged;
            this.valveDrivesControl.ValveDrivesViewModel.ConfigurationDatasChanged += ValveDrivesViewModel_ConfigurationDatasChanged;
            this.valveDrivesControl.ValveDrivesViewModel.PortListLoaded += ValveDrivesViewModel_PortListLoaded;

            loadConfiguration = new DelegateCommand(LoadConfigurationExecute);

            InitializeLegend();
        }

        void ValveDrivesViewModel_PortListLoaded(object sender, EventArgs e)
        {
            // With a single configuration there is nothing to choose, so it is loaded as soon as
            // ports exist; with zero or several, nothing loads until the command runs.
            if (ConfigurationDatas.Count == 1 && ConfigurationDatas.FirstOrDefault() != null)
            {
                valveDrivesControl.LoadConfiguration(ConfigurationDatas.First());
            }
        }

        public void SetConfiguration(UserControlDataPacket configurationPacket)
        {
            valveDrivesControl.SetConfiguration(configurationPacket);
        }

        public void Update(ControlCollectorDataPackage clientPackage)
        {
            valveDrivesControl.ValveDrivesViewModel.Update(clientPackage);
        }
        #endregion

        #region Properties
        public ICommand LoadConfiguration
        {
            get { return loadConfiguration; }
        }

        public ConfigurationData SelectedConfiguration
        {
            get { return selectedConfiguration; }
            set
            {
                selectedConfiguration = value;
                OnPropertyChanged("SelectedConfiguration");
            }
        }
        public List<Legend> Legend { get; set; }

        public List<ConfigurationData> ConfigurationDatas { get; set; }

        public bool IsTubingSelectionCollapsed
        {
            get
            {
                // Collapsed for zero or one configuration, since a single one is applied
                // automatically; the two configuration handlers raise this property's
                // notification.
                if (ConfigurationDatas.Count > 1)
                    return false;

                return true;
            }
        }
        #endregion

        #region Methods
        private void InitializeLegend()
        {
            // Names come from localized resources and images are looked up by key; the list order
            // is the order the legend is exposed in.
            Legend = new List<Legend>
            {
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_Pump,
                    Path = ControlImages.GetBitmapSource("Pump")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_Injector,
                    Path = ControlImages.GetBitmapSource("InjectorL")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_Detector,
                    Path = ControlImages.GetBitmapSource("Detector")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_ColumnDetector,
                    Path = ControlImages.GetBitmapSource("ColumnDetector")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_Waste,
                    Path = ControlImages.GetBitmapSource("Waste")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_Loop,
                    Path = ControlImages.GetBitmapSource("Loop")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_Column,
                    Path = ControlImages.GetBitmapSource("Column")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_Capillary,
                    Path = ControlImages.GetBitmapSource("Capillary")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_Trap,
                    Path = ControlImages.GetBitmapSource("Trap")
                },
                new Legend
                {
                    Name = ControlsResources.ValveDrives_Legend_PossibleIssue,
                    Path = ControlImages.GetBitmapSource("Error")
                }
                
            };
        }

        /// <summary>
        /// Both command arguments are ignored; RefreshSize runs even without a selection.
        /// </summary>
        private void LoadConfigurationExecute(DelegateCommand arg1, object arg2)
        {
            if (selectedConfiguration != null)
            {
                valveDrivesControl.LoadConfiguration(selectedConfiguration);
            }
            valveDrivesControl.RefreshSize();
        }

        void ValveDrivesViewModel_ConfigurationDatasChanged(object sender, EventArgs e)
        {
            if (valveDrivesControl.ValveDrivesViewModel.ConfigurationDatas != null)
            {
                // Replaces, rather than appends to, whatever the parse handler already added;
                // ToList builds a new list detached from the view model's collection.
                ConfigurationDatas = valveDrivesControl.ValveDrivesViewModel.ConfigurationDatas.ToList();

                valveDrivesControl.ValveDrivesViewModel.ConfigurationDatasChanged -= ValveDrivesViewModel_ConfigurationDatasChanged;
            }
            // Raised even when the source was null, in which case the handler stays subscribed.
            OnPropertyChanged("ConfigurationDatas");
            OnPropertyChanged("IsTubingSelectionCollapsed");
        }

        void ValveDrivesViewModel_ConfigurationsChanged(object sender, EventArgs e)
        {
            if (valveDrivesControl.ValveDrivesViewModel.Configurations != null)
            {
                foreach (var savedconfig in valveDrivesControl.ValveDrivesViewModel.Configurations)
                {
                    try
                    {
                        // A configuration that fails to parse is logged at Debug level and left
                        // out, so one bad entry does not stop the rest.
                        var configData = ConfigParser.ParseConfiguration(savedconfig);
                        ConfigurationDatas.Add(configData);
                    }
                    catch (Exception ex)
                    {
                        logger.Debug("Parsing exception occured: " + ex.Message);
                    }
                }
                // Only the first non-null Configurations is parsed; a null one leaves the handler
                // subscribed and raises nothing.
                valveDrivesControl.ValveDrivesViewModel.ConfigurationsChanged -= ValveDrivesViewModel_ConfigurationsChanged;
                OnPropertyChanged("ConfigurationDatas");
                OnPropertyChanged("IsTubingSelectionCollapsed");
            }
        }
        #endregion

        public void Dispose()
        {
            // Only PortListLoaded is removed here; the other two handlers remove themselves once
            // they have received data.
            valveDrivesControl.ValveDrivesViewModel.PortListLoaded -= ValveDrivesViewModel_PortListLoaded;
            valveDrivesControl.ValveDrivesViewModel.Dispose();
        }
    }
}
