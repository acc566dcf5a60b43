/*
 * Hosts the WPF tool configuration editor in a Windows Forms control exposed through
 * IConfigurationDataControl. The constructor subscribes to the WPF control's can-save and
 * save-error notifications and re-raises them through this control's own handler fields, with this
 * control as sender. Setting a non-null configuration installs the finish callback, which turns
 * the WPF bool result into an OK or Cancel dialog result on InputFinished. OnClosing makes the
 * view model drop its subscriptions. The control disposes itself once its handle is destroyed and
 * not just being recreated.
 */
using System;
using System.Windows.Forms;
using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Controls.Wpf;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.Wizard;
using Telbezo.Palplus.Base.Collections;
using Telbezo.Palplus.PalPlusApi.Sample;
using Telbezo.Palplus.Resources;
using System.Diagnostics.CodeAnalysis;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;

namespace Telbezo.Palplus.Integration.Controls.ToolControls.Forms
{
    public partial class ToolConfigurationControl : UserControl,IConfigurationDataControl
    {
        public event EventHandler<MethodEditorControl.Forms.DialogResultEventArgs> InputFinished;
        /// <summary>
        /// These are public delegate fields rather than events, so any holder can replace or invoke
        /// them directly.
        /// </summary>
        public EventHandler UpdateCanSaveEventHandler;
        public EventHandler SaveErrorEventHandler;

        public ToolConfigurationControl()
        {
            InitializeComponent();
            // Notifications are forwarded through the protected virtual On methods, so a subclass
            // can intercept them.
            _wpfControl.UpdateCanSaveEventHandler += ToolConfigurationControl_UpdateCanSaveEventHandler;
            _wpfControl.SaveErrorEventHandler += ToolConfigurationControl_SaveErrorEventHandler;
        }

        void ToolConfigurationControl_UpdateCanSaveEventHandler(object sender, EventArgs e)
        {
            OnUpdateCanSaveEventHandler(e);
        }

        void ToolConfigurationControl_SaveErrorEventHandler(object sender, EventArgs e)
        {
            OnSaveErrorEventHandler(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A handle that is only recreated, after a style change or a new parent, keeps the control.
            if (!this.RecreatingHandle)
            {
                this.Dispose();
            }
        }

        public void SetConfiguration(UserControlDataPacket configurationPackage)
        {
            // CreateConfiguration builds the typed configuration from the packet. The setter then
            // decides whether to attach the finish callback.
            this.Configuration = configurationPackage.CreateConfiguration<ToolUpdateConfiguration>();
        }

        public ToolUpdateConfiguration Configuration
        {
            get { return _wpfControl.Configuration; }
            set 
            { 
                _wpfControl.Configuration = value;
                // A null configuration leaves any finish callback set earlier in place.
                if (value != null)
                {
                    _wpfControl.OnFinishInput = OnFinished;
                }
            }
        }

        public bool IsReadOnly
        {
            // Reads through the WPF control's ViewModel on every access; nothing is cached here.
            get { return this._wpfControl.ViewModel.IsReadOnly; }
        }

        public void MeasureDesiredSize()
        {
            _wpfControl.MeasureDesiredSize();
        }

        public System.Windows.Size DesiredSize
        {
            get
            {
                return _wpfControl.DesiredSize;
            }
        }

        public bool CanSave
        {
            get { return _wpfControl.CanSave; }
        }

        public void OnClosing()
        {
            // Detaches the view model's subscriptions so it stops reacting to updates after the
            // editor closes.
            _wpfControl.ViewModel.Unsubscribe();
        }

        /// <summary>
        /// Maps the WPF result: true gives DialogResult.OK and false gives Cancel. Off the UI
        /// thread the raise is posted with BeginInvoke and is not awaited.
        /// </summary>
        void OnFinished(bool isFinished)
        {
            if (this.InputFinished != null)
            {
                if (this.InvokeRequired)
                    this.BeginInvoke((Action)(() => { this.InputFinished(this, new MethodEditorControl.Forms.DialogResultEventArgs(isFinished == true ? DialogResult.OK : DialogResult.Cancel)); }));
                else
                    this.InputFinished(this, new MethodEditorControl.Forms.DialogResultEventArgs(isFinished == true ? DialogResult.OK : DialogResult.Cancel));
            }
        }


        protected virtual void OnUpdateCanSaveEventHandler(EventArgs e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same value,
            // even if the field is reassigned between them.
            EventHandler handler = this.UpdateCanSaveEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnSaveErrorEventHandler(EventArgs e)
        {
            EventHandler handler = this.SaveErrorEventHandler;
            if (handler != null)
                handler(this, e);
        }
    }
}
