using System;
using System.Windows;
using System.Windows.Controls;
using Telbezo.Palplus.Integration.Controls.Base.Interface;
using Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
    /// <summary>
    /// Shows a tool update configuration through a ToolUpdateSourceViewModel and reports OK or Cancel through
    /// OnFinishInput; the OK and Cancel buttons show only where OnFinishInput is set.
    /// </summary>
    public partial class ToolConfigurationWpfControl : UserControl
    {
        private ToolUpdateSourceViewModel viewModel = new ToolUpdateSourceViewModel();
        private Action<bool> onFinishInput;

        /// <summary>
        /// Relays the view model's can-save signal: EventArgs.Empty means saveable, null means not.
        /// </summary>
        public event EventHandler UpdateCanSaveEventHandler;

        /// <summary>
        /// Relays the view model's signal that a save failed.
        /// </summary>
        public event EventHandler SaveErrorEventHandler;

        public ToolConfigurationWpfControl()
        {
            InitializeComponent();
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Each configuration gets a new view model, since loading fills the view model's lists without clearing
        /// them. The DataContext is set after loading, so every binding reads the loaded state.
        /// </summary>
        public ToolUpdateConfiguration Configuration
        {
            get { return viewModel.ControlConfiguration; }
            set
            {
                viewModel.UpdateCanSaveEventHandler -= ViewModel_UpdateCanSaveEventHandler;
                viewModel.SaveErrorEventHandler -= ViewModel_SaveErrorEventHandler;
                viewModel = new ToolUpdateSourceViewModel { OnFinishInput = onFinishInput };
                viewModel.UpdateCanSaveEventHandler += ViewModel_UpdateCanSaveEventHandler;
                viewModel.SaveErrorEventHandler += ViewModel_SaveErrorEventHandler;
                viewModel.ControlConfiguration = value;
                this.DataContext = viewModel;
            }
        }

        internal IToolConfigurationViewModel ViewModel
        {
            get { return viewModel; }
        }

        public Action<bool> OnFinishInput
        {
            get { return onFinishInput; }
            set
            {
                onFinishInput = value;
                viewModel.OnFinishInput = value;
                finishButtons.Visibility = value == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool CanSave
        {
            get { return viewModel.CanSave; }
        }

        public void MeasureDesiredSize()
        {
            // WPF skips a measure pass whose constraint has not changed; the 1x1 pass makes the unbounded one run.
            this.Measure(new Size(1d, 1d));
            this.Measure(new Size(Double.MaxValue, Double.MaxValue));
        }

        private void ViewModel_UpdateCanSaveEventHandler(object sender, EventArgs e)
        {
            var handler = UpdateCanSaveEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void ViewModel_SaveErrorEventHandler(object sender, EventArgs e)
        {
            var handler = SaveErrorEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
