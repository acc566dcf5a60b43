using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.Forms
{
    /// <summary>
    /// WinForms wrapper that hosts the WPF picker in an ElementHost2. Most members forward to that
    /// control.
    /// </summary>
    public class TrayVialPickerControl : UserControl
    {
        private IContainer components;
        private ElementHost2 elementHost2;
        private Telbezo.Palplus.Integration.Controls.Wpf.TrayVialPickerControl control;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrayVialPickerControl"/> class.
        /// </summary>
        public TrayVialPickerControl()
        {
            InitializeComponent();
            // Set after InitializeComponent, because it forwards to the control created there.
            MultiSelection = false;
            // The title follows the holder and slot picked in the control as well.
            control.SelectedSlotChanged += (sender, e) => UpdateTitle();
        }

        /// <summary>
        /// The control disposes itself once its handle is destroyed. The instance should not be
        /// shown again afterwards.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A handle that is only recreated, after a style change or a new parent, keeps the control.
            if (!RecreatingHandle)
            {
                Dispose();
            }
        }

        public void MeasureDesiredSize()
        {
            control.MeasureDesiredSize();
        }

        public System.Windows.Size DesiredSize
        {
            get { return control.DesiredSize; }
        }

        /// <summary>
        /// Measured first, so DesiredSize is current. Adds 32 to the width and 96 to the height,
        /// and the cast truncates: 400.7 × 300.2 gives 432 × 396.
        /// </summary>
        public void ApplyDesiredSize()
        {
            control.MeasureDesiredSize();
            System.Windows.Size desiredSize = this.control.DesiredSize;
            this.Width = (int)desiredSize.Width + 32;
            this.Height = (int)desiredSize.Height + 96; 
        }

        /// <summary>
        /// Sets the configuration.
        /// </summary>
        /// <param name="configurationPackage">The configuration package.</param>
        public void SetConfiguration(UserControlDataPacket configurationPackage)
        {
            // The title follows the holder and slot the control then shows.
            this.control.SetConfiguration(configurationPackage);
        }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        public TrayConfiguration Configuration
        {
            get
            {
                return control.Configuration;
            }
            set
            {
                control.Configuration = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [multi selection].
        /// </summary>
        /// <value><c>true</c> if [multi selection]; otherwise, <c>false</c>.</value>
        public bool MultiSelection
        {
            get
            {
                return control.MultiSelection;
            }
            set
            {
                control.MultiSelection = value;
            }
        }

        /// <summary>
        /// Gets the selected vials positions.
        /// </summary>
        public IEnumerable<ISamplePosition> GetSelectedVialsPositions()
        {
            return control.GetSelectedVialsPositions();
        }

        /// <summary>
        /// Sets the selected vials positions.
        /// </summary>
        /// <param name="vials">The vials.</param>
        public void SetSelectedVialsPositions(IEnumerable<ISamplePosition> vials)
        {
            // The title is rebuilt from the control's holder and slot after the selection is
            // applied.
            control.SetSelectedVialsPositions(vials);
            UpdateTitle();
        }

        /// <summary>
        /// Occurs when [title changed].
        /// </summary>
        public event EventHandler TitleChanged;

        /// <summary>
        /// Raises the <see cref="E:TitleChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnTitleChanged(EventArgs e)
        {
            // Local copy, so a handler removed between the check and the call does not leave a
            // null delegate.
            var handler = TitleChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Holder "A" and slot 2 give "A:Slot:2". The event is raised after Text is set, so
        /// handlers read the new title.
        /// </summary>
        internal void UpdateTitle()
        {
            Text = string.Format("{0}:Slot:{1}", SelectedTrayHolder, SelectedSlot);
            OnTitleChanged(new EventArgs());
        }

        /// <summary>
        /// Gets or sets the selected tray slot.
        /// </summary>
        public int SelectedSlot
        {
            get
            {
                return control.SelectedSlot;
            }
            set
            {
                // The title follows every slot change.
                control.SelectedSlot = value;
                UpdateTitle();
            }
        }

        /// <summary>
        /// gets or sets the selected tray holder
        /// </summary>
        public string SelectedTrayHolder
        {
            get
            {
                return control.SelectedTrayHolder;
            }
            set
            {
                control.SelectedTrayHolder = value;
                UpdateTitle();
            }
        }

        /// <summary>
        /// Gets the names of the tray holders.
        /// </summary>
        /// <value>The names of the tray holder.</value>
        public IEnumerable<string> TrayHolderNames
        {
            get
            {
                return control.TrayHolderNames;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>       
        protected override void Dispose(bool disposing)
        {
            // components can be null, because the designer code never creates it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost2 = new Telbezo.Palplus.Integration.Controls.Base.ElementHost2();
            this.control = new Telbezo.Palplus.Integration.Controls.Wpf.TrayVialPickerControl();
            this.SuspendLayout();
            // 
            // elementHost2
            // 
            this.elementHost2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost2.Location = new System.Drawing.Point(0, 0);
            this.elementHost2.Size = new System.Drawing.Size(499, 292);
            this.elementHost2.Name = "elementHost2";
            this.elementHost2.TabIndex = 0;
            this.elementHost2.Text = "elementHost2";
            this.elementHost2.Child = this.control;
            // 
            // TrayVialPickerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost2);
            this.Name = "TrayVialPickerControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
