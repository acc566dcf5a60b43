/*
 * Windows Forms user control that hosts the WPF ValveDrivesControlLoader through an ElementHost2
 * and forwards configuration, data updates and size requests to it. The hosted control stays
 * hidden until the Load event fires, and the whole control disposes itself when its handle is
 * destroyed and not recreated.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.WPF;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Forms
{
    public class ValveDrivesControl : System.Windows.Forms.UserControl, IDataCollectorControl
    {
        private IContainer components;
        private ElementHost2 elementHost1;
        private ValveDrivesControlLoader control;
        public ValveDrivesControl()
        {
            InitializeComponent();
            // Hidden at construction and shown on Load, so nothing is displayed before the form
            // first loads the control.
            control.Visibility = Visibility.Hidden;
            Load += (sender, args) =>
            {
                control.Visibility = Visibility.Visible;
            };
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // The control disposes itself once its window handle is destroyed, so it cannot be
            // shown again afterwards.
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
        
        /// <summary>
        /// Uses the WPF Size type of the hosted loader, in device-independent units.
        /// </summary>
        public Size DesiredSize => control.DesiredSize;
 
        /// <summary>
        /// Reads the loader's current DesiredSize without measuring and adds a fixed margin;
        /// fractional sizes are truncated, so 400.7 by 300 becomes 432 by 396.
        /// </summary>
        public void ApplyDesiredSize()
        {
            var size = control.DesiredSize;
            Width = (int) size.Width + 32;
            Height = (int) size.Height + 96;
        }

        public void SetConfiguration(UserControlDataPacket configurationPackage)
        {
            control.SetConfiguration(configurationPackage);
        }

        public void Update(ControlCollectorDataPackage collectorDataPackage)
        {
            control.Update(collectorDataPackage);
        }

        /// <summary>
        ///     Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The hosted WPF loader is disposed with this control on every disposing call,
            // independent of components.
            if (disposing)
            {
                control.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        ///     Erforderliche Methode für die Designerunterstützung.
        ///     Der Inhalt der Methode mit dem Code-Editor nicht ändern.
        /// </summary>
        private void InitializeComponent()
        {
            elementHost1 = new Telbezo.Palplus.Integration.Controls.Base.ElementHost2();
            control = new Telbezo.Palplus.Integration.Controls.ValveDriveControl.WPF.ValveDrivesControlLoader();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            elementHost1.Child = control;
            elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            elementHost1.Location = new System.Drawing.Point(0, 0);
            elementHost1.Name = "elementHost1";
            elementHost1.Size = new System.Drawing.Size(830, 523);
            elementHost1.TabIndex = 0;
            elementHost1.Text = "elementHost1";
            // 
            // ValveDrivesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Name = "ValveDrivesControl";
            this.Size = new System.Drawing.Size(830, 523);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
