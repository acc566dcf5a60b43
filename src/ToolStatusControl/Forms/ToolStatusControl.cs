using System.Windows;

namespace Telbezo.Palplus.Integration.Controls.ToolStatusControl.Forms
{
    using System.Windows.Forms;
    using Telbezo.Palplus.Integration.Controls.ToolStatusControl.WPF;
    using Driver.Controls;
    using Driver.Controls.Collectors;
    using Driver.Controls.ToolConfigurations;

    public partial class ToolStatusControl : UserControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates the hosted WPF view. Every member below forwards to that view, so none of them
        /// may run before this call.
        /// </summary>
        public ToolStatusControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Disposes the control as soon as its window handle is destroyed, which ends this
        /// instance's lifetime along with the handle.
        /// </summary>
        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A handle that is only recreated, after a style change or a new parent, keeps the control.
            if (!this.RecreatingHandle)
            {
                this.Dispose();
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     The set configuration.
        /// </summary>
        /// <param name="configurationPackage">
        ///     The configurationPackage.
        /// </param>
        public void SetConfiguration(UserControlDataPacket configurationPackage)
        {
            // The configuration is built from the packet and stored only on the WPF view. The
            // getter reads it back from there.
            this.Configuration = configurationPackage.CreateConfiguration<ToolUpdateConfiguration>();
        }

        /// <summary>
        ///     Gets or sets the configuration.
        /// </summary>
        public ToolUpdateConfiguration Configuration
        {
            get
            {
                return this._wpfControl.Configuration;
            }

            set
            {
                this._wpfControl.Configuration = value;
            }
        }

        /// <summary>
        /// DesiredSize holds the result of the view's last measure pass. Call this first so that
        /// value is current.
        /// </summary>
        public void MeasureDesiredSize()
        {
            this._wpfControl.MeasureDesiredSize();
        }
        public Size DesiredSize
        {
            get
            {
                return this._wpfControl.DesiredSize;
            }
        }
        /// <summary>
        ///     The update.
        /// </summary>
        /// <param name="clientPackage">
        ///     The client package.
        /// </param>
        public void Update(ControlCollectorDataPackage clientPackage)
        {
            // Hands the collector package straight to the WPF view.
            this._wpfControl.Update(clientPackage);
        }

        #endregion
    }
}
