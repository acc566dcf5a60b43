/*
 * Wraps the WPF tray vial picker in a sizable tool-window dialog with an empty top strip and an
 * Ok/Cancel bar whose buttons set DialogResult. Configuration, selection, holder and slot members
 * pass through to the hosted control. The Configuration, holder and slot setters and
 * SetSelectedVialsPositions also rebuild the caption through UpdateTitle. On Load the form sizes
 * itself from the control's measured size, and WndProc limits mouse resizing to the vertical
 * direction. The class is marked Obsolete with error set to true, so any code that references it
 * fails to compile.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Forms;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Hardware;
using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Controls.Wpf;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;
using Telbezo.Palplus.Integration.Driver.Implementation;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.Forms
{
    /// <summary>
    /// This dialog allows the user to select vials from a tray.
    /// </summary>
    [Obsolete("Not used anymore! Use the TrayVialPickerControl", true)]
    public class TrayVialPickerDialog : Form, IConfigurationDataControl
    {
        /// <summary>
        /// Designer container. InitializeComponent never assigns it, so Dispose checks it for null
        /// before releasing it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked to fill the space between the two panels and hosting control as its child. Its
        /// 350x250 minimum size keeps the picker from collapsing.
        /// </summary>
        private ElementHost2 elementHost1;
        private Telbezo.Palplus.Integration.Controls.Wpf.TrayVialPickerControl control;
        /// <summary>
        /// Empty 25-pixel strip docked at the top. Its height is part of the size formula in Load.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Bottom bar, 50 pixels high, that holds the two buttons.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Cancel button: returns DialogResult.Cancel, which closes a dialog shown with ShowDialog.
        /// </summary>
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// Ok button: returns DialogResult.OK in the same way.
        /// </summary>
        private System.Windows.Forms.Button button1; 

        /// <summary>
        /// Initializes a new instance of the <see cref="TrayVialPickerDialog"/> class.
        /// </summary>
        public TrayVialPickerDialog()
        {
            // InitializeComponent must run first because it creates control, and MultiSelection
            // forwards to control.
            InitializeComponent();
            MultiSelection = false;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base call comes first so that HandleDestroyed subscribers are notified before
            // the dialog disposes itself.
            base.OnHandleDestroyed(e);
            // Disposes itself once its handle is destroyed, like the picker control.
            // A handle that is only recreated, after a style change or a new parent, keeps the dialog.
            if (!RecreatingHandle)
            {
                Dispose();
            }
        }

        /// <summary>
        /// Sets the configuration.
        /// </summary>
        /// <param name="configurationPackage">The configuration package.</param>
        public void SetConfiguration(UserControlDataPacket configurationPackage)
        {
            // CreateConfiguration builds a TrayConfiguration from the packet. Assigning it through
            // Configuration, rather than to control directly, also refreshes the caption.
            this.Configuration = configurationPackage.CreateConfiguration<TrayConfiguration>();
        }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
#pragma warning disable 3003
        public TrayConfiguration Configuration
#pragma warning restore 3003
        {
            get
            {
                return control.Configuration;
            }
            set
            {
                control.Configuration = value;
                // The caption is rebuilt after the control has taken the configuration, so it
                // reads the holder and slot the control reports from then on.
                UpdateTitle();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [multi selection].
        /// </summary>
        /// <value><c>true</c> if [multi selection]; otherwise, <c>false</c>.</value>
        [Browsable(true)]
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
        /// Truncates the measured WPF size and adds fixed margins of 32 and 96 pixels. For example,
        /// a measured 400.7 x 300.2 gives Width 432 and Height 396. Load uses its own rounding and
        /// margins instead.
        /// </summary>
        public void ApplyDesiredSize()
        {
            control.MeasureDesiredSize();
            System.Windows.Size desiredSize = this.control.DesiredSize;
            this.Width = (int)desiredSize.Width + 32;
            this.Height = (int)desiredSize.Height + 96; 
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
            control.SetSelectedVialsPositions(vials);
            // The caption is refreshed after the control has taken the new vials.
            UpdateTitle();
        }

        /// <summary>
        /// The caption is the holder, then ":Slot:", then the slot. For example, holder Tray1 with
        /// slot 2 gives "Tray1:Slot:2". Unlike the picker control's UpdateTitle, this one raises no
        /// TitleChanged event.
        /// </summary>
        internal void UpdateTitle()
        {
            Text = string.Format("{0}:Slot:{1}", SelectedTrayHolder, SelectedSlot);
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

        public void MeasureDesiredSize()
        {
            control.MeasureDesiredSize();
        }

        public System.Windows.Size DesiredSize
        {
            get { return control.DesiredSize; }
        }

        private void TrayVialPickerDialog_Load(object sender, EventArgs e)
        {
            // Measuring first makes sure DesiredSize is current when it is read on the next line.
            control.MeasureDesiredSize();
            var desiredSize = control.DesiredSize;
            // Midpoints round away from zero, so 400.5 becomes 401 rather than 400. Then 24 is
            // added.
            Width = (int)Math.Round(desiredSize.Width, 0, MidpointRounding.AwayFromZero) + 24;
            // The height adds panel1's height and 40 more. For example, a measured height of 300.4
            // gives 300 + 25 + 40 = 365.
            Height = (int)Math.Round(desiredSize.Height, 0, MidpointRounding.AwayFromZero) + panel1.Size.Height + 40;
        }

        #region Vertical Resize Support
        /// <summary>
        /// Result codes of the Win32 WM_NCHITTEST message, named after the standard HT values.
        /// </summary>
        private enum HitTest
        {
            Caption = 2,
            Transparent = -1,
            Nowhere = 0,
            Client = 1,
            Left = 10,
            Right = 11,
            Top = 12,
            TopLeft = 13,
            TopRight = 14,
            Bottom = 15,
            BottomLeft = 16,
            BottomRight = 17,
            Border = 18
        }

        protected override void WndProc(ref Message m)
        {
            // The base runs first, so m.Result already holds the hit-test code that default
            // processing computed.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 0x0084/*NCHITTEST*/ :
                    {
                        HitTest ht = (HitTest)m.Result.ToInt32();
                        // Left and right edges report the caption code, so dragging them moves the
                        // dialog instead of resizing it. Corners report top or bottom, so only the
                        // height changes. All other codes, Top and Bottom included, pass through
                        // unchanged.
                        if (ht == HitTest.Left || ht == HitTest.Right)
                            m.Result = new IntPtr(2/*HT_CAPTION*/);
                        if (ht == HitTest.TopLeft || ht == HitTest.TopRight)
                            m.Result = new IntPtr(12/*HT_TOP*/);
                        if (ht == HitTest.BottomLeft || ht == HitTest.BottomRight)
                            m.Result = new IntPtr(15/*HT_BOTTOM*/);
                        break;
                    }
            }
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>       
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit Dispose, not from a
            // finalizer. base.Dispose then disposes the child controls.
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.elementHost1 = new Telbezo.Palplus.Integration.Controls.Base.ElementHost2();
            this.control = new Telbezo.Palplus.Integration.Controls.Wpf.TrayVialPickerControl();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(499, 25);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 317);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(499, 50);
            this.panel2.TabIndex = 3;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(421, 15);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(340, 15);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // elementHost1
            // 
            this.elementHost1.AutoSize = true;
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 25);
            this.elementHost1.MinimumSize = new System.Drawing.Size(350, 250);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(499, 292);
            this.elementHost1.TabIndex = 1;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.control;
            // 
            // TrayVialPickerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 367);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(515, 400);
            this.Name = "TrayVialPickerDialog";
            this.Load += new System.EventHandler(this.TrayVialPickerDialog_Load);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
