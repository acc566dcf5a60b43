/*
 * Implements the WPF syringe exchange wizard. It owns a SyringeExchangeSourceViewModel as its data
 * context and embeds a tool configuration control, whose view model's can-save notifications turn
 * the current step's Next command on or off. Setting Configuration rebinds the data context,
 * passes the tool part to the embedded control, subscribes to its view model and hands OnFinished
 * to the view model. When the view model reports updated tool information, the same wiring is
 * redone on the dispatcher. BeginClose and unloading both leave the closing to the view model.
 */
using System;
using Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;
using System.Windows;
using System.Windows.Controls;
using Telbezo.Palplus.Integration.Driver.Exceptions;
using System.Diagnostics.CodeAnalysis;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
    public partial class SyringeExchangeWizardControl : UserControl
    {
        private readonly SyringeExchangeSourceViewModel viewModel;
        ToolUpdateSourceViewModel toolSmartSyringe; 

        /// <summary>
        /// Called when the data edit control is finished.
        /// </summary>
        public Action<bool> OnFinished { get; set; }
        
        

        #region Construction

        /// <summary>
        /// Initializes a new instance of <see cref="SyringeExchangeWizardControl"/>.
        /// </summary>
        public SyringeExchangeWizardControl()
        {
            // Referencing the resources type makes sure its assembly is loaded before
            // InitializeComponent runs.
            typeof(Telbezo.Palplus.Resources.ControlsResources).ToString();

            // The data context is set before InitializeComponent, so bindings created while the
            // XAML loads already see the view model.
            this.DataContext = viewModel = new SyringeExchangeSourceViewModel();
            InitializeComponent();

            viewModel.MessageState = "";
        }

        public bool HasFinished
        {
            get
            {
                return this.ViewModel.HasFinished;
            }
        }

        #endregion

        #region Main methods
        
        /// <summary>
        /// Unloading starts the close without a completion callback and, unlike BeginClose, leaves
        /// the can-save subscription attached.
        /// </summary>
        private void SyringeExchangeWizardControl_OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel.BeginClose(null);
        }

        public void BeginClose(Action closed)
        {
            // The view model's close is started before the handler is detached from the tool view
            // model.
            this.ViewModel.BeginClose(closed);
            if (toolSmartSyringe != null)
            {
                toolSmartSyringe.UpdateCanSaveEventHandler -= UpdateSaveButtonForToolConfiguration;
            }
        }

        public bool IsClosing
        {
            get
            {
                return this.ViewModel.IsClosing;
            }
        }

        public bool IsBusy
        {
            // Reports busy while the view model is busy or while its connecting flag is set.
            get { return this.ViewModel.IsBusy || this.ViewModel.connecting; }
        }

        /// <summary>
        /// Measuring at 1 by 1 first changes the constraint, so WPF measures again at the
        /// unconstrained size instead of reusing a previous result. DesiredSize then reflects the
        /// current content.
        /// </summary>
        public void MeasureDesiredSize()
        {
            this.Measure(new Size(1d, 1d));
            this.Measure(new Size(Double.MaxValue, Double.MaxValue));
        }
        /*
         * WizardConfiguration
         */


        public SyringeExchangeConfiguration Configuration
        {
            get
            { 
                return this.viewModel.ControlConfiguration; 
            }
            set 
            {
                // Clearing DataContext and then setting the same object back makes bindings
                // re-evaluate against the new configuration.
                this.DataContext = null;
                this.DataContext = viewModel;
                this.viewModel.ControlConfiguration = value;

                if (value != null)
                {
                    toolConfigurationControl.Configuration = value.ToolConfiguration;
                    // The embedded configuration is cast to ControlConfiguration and its ViewModel
                    // to ToolUpdateSourceViewModel; an object of any other type throws
                    // InvalidCastException.
                    toolSmartSyringe = (ToolUpdateSourceViewModel)((Telbezo.Palplus.Integration.Driver.Controls.ControlConfiguration)toolConfigurationControl.Configuration).ViewModel;
                    ViewModel.IsToolEnabled = toolSmartSyringe.IsToolEnabled;
                    toolSmartSyringe.UpdateCanSaveEventHandler += UpdateSaveButtonForToolConfiguration;
                    viewModel.OnFinalStateDone = this.OnFinished;
                }
                // Removing the handler before adding it keeps a single subscription however often
                // Configuration is set.
                viewModel.ToolInfoUpdatedHandler -= ViewModel_ToolInfoUpdatedHandler;
                viewModel.ToolInfoUpdatedHandler += ViewModel_ToolInfoUpdatedHandler;
            }
        }

        void ViewModel_ToolInfoUpdatedHandler(object sender, EventArgs e)
        {
            // The work is posted to the dispatcher because it touches UI elements. The tool
            // configuration is reassigned only when the current one is smart. Either way, the
            // can-save subscription moves from the old view model to the one now in the embedded
            // control.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (((ToolUpdateSourceViewModel)((Telbezo.Palplus.Integration.Driver.Controls.ControlConfiguration)Configuration.ToolConfiguration).ViewModel).IsSmart)
                {
                    toolConfigurationControl.Configuration = Configuration.ToolConfiguration;
                }

                toolSmartSyringe.UpdateCanSaveEventHandler -= UpdateSaveButtonForToolConfiguration;
                toolSmartSyringe = (ToolUpdateSourceViewModel)((Telbezo.Palplus.Integration.Driver.Controls.ControlConfiguration)toolConfigurationControl.Configuration).ViewModel;
                ViewModel.IsToolEnabled = toolSmartSyringe.IsToolEnabled;
                toolSmartSyringe.UpdateCanSaveEventHandler += UpdateSaveButtonForToolConfiguration;
                viewModel.OnFinalStateDone = this.OnFinished;
            }));
        }

        private void UpdateSaveButtonForToolConfiguration(object sender, EventArgs e)
        {
            // A null EventArgs disables Next, and any other value enables it.
            // IsSmartToolConfiguration is true only during the refresh, so CanGoNextPage returns
            // the stored value while the commands re-query. Afterwards the step goes back to
            // deriving Next from its link text and page.
            if (e == null)
            {
                viewModel.CurrentStep.CanGoNextPage = false;
                viewModel.CurrentStep.IsSmartToolConfiguration = true;
                this.viewModel.RaiseStepsCanExecuteChanged(true);
                viewModel.CurrentStep.IsSmartToolConfiguration = false;
            }
            else
            {
                viewModel.CurrentStep.CanGoNextPage = true;
                viewModel.CurrentStep.IsSmartToolConfiguration = true;
                this.viewModel.RaiseStepsCanExecuteChanged(true);
                viewModel.CurrentStep.IsSmartToolConfiguration = false;
            }
        }

        /*
         * ViewModel
         */

        SyringeExchangeSourceViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
        }
        #endregion  

        #region Event Methods
      
        private void SyringeExchangeWizardControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loading without a current step throws DriverResourceNotAvaiableException.
            if (this.viewModel.CurrentStep == null)
                throw new DriverResourceNotAvaiableException("There is no Configuration loaded!");
        }

        #endregion 
    }
}
