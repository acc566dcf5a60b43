/*
 * Wraps the WPF syringe exchange wizard in a Windows Forms control and forwards state queries and
 * calls to it. The constructor wires the WPF control's finish callback. The Configuration setter
 * wires it again before handing the configuration on, so the callback is in place whichever runs
 * last. Completion on the WPF side is raised as FinishedOnLastPage on the thread that owns the
 * handle. The control disposes itself when its handle is destroyed and not just being recreated.
 */
using System;
using System.Windows.Forms;

using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Controls.Wpf;
using Telbezo.Palplus.Integration.Driver.Controls.Wizard;
using Telbezo.Palplus.Base.Collections;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.PalPlusApi.Sample;
using System.Diagnostics.CodeAnalysis;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;

namespace Telbezo.Palplus.Integration.Controls.ToolControls.Forms
{
    public partial class SyringeExchangeWizardControl : UserControl
    {
        public event EventHandler FinishedOnLastPage;

        public SyringeExchangeWizardControl() : base()
        {
            InitializeComponent();
            // OnFinished is passed as a method group; the bool it receives is dropped, and the
            // event always carries empty args.
            control.OnFinished = OnFinished;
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

        /// <summary>
        /// When called off the UI thread, BeginInvoke posts the raise so handlers run on the thread
        /// that owns the handle. The caller does not wait for the handlers to finish.
        /// </summary>
        void OnFinished(bool value)
        {
            if (this.FinishedOnLastPage != null)
            {
                if (this.InvokeRequired)
                    this.BeginInvoke((Action)(() => { this.FinishedOnLastPage(this, new EventArgs()); }));
                else
                    this.FinishedOnLastPage(this, new EventArgs());
            }
        }

        /// <summary>
        /// Left empty without calling the base, so the Leave event is not raised when focus leaves
        /// this control.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
        }
        public void SetConfiguration(UserControlDataPacket configurationPackage)
        {
            // CreateConfiguration builds the typed configuration from the packet. Going through
            // the property setter also re-attaches the finish callback.
            this.Configuration = configurationPackage.CreateConfiguration<SyringeExchangeConfiguration>();
        }

        public SyringeExchangeConfiguration Configuration
        {
            get { return control.Configuration; }
            set 
            { 
                this.control.OnFinished = OnFinished;
                this.control.Configuration = value;
            }
        }

        public bool HasFinished
        {
            get
            {
                return this.control.HasFinished;
            }
        }

        public void MeasureDesiredSize()
        {
            this.control.MeasureDesiredSize();
        }

        public System.Windows.Size DesiredSize 
        { 
            get 
            {
                return this.control.DesiredSize;
            }
        }

        /// <summary>
        /// Passing null means no completion callback runs once the wizard has closed.
        /// </summary>
        public void BeginClose()
        {
            this.control.BeginClose(null);
        }

        public bool IsClosing
        {
            get
            {
                return this.control.IsClosing;
            }
        }

        public bool IsBusy
        {
            get
            {
                return this.control.IsBusy;
            }
        }
    }
}
