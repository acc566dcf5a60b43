using System;
using System.Windows.Forms;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.Forms
{
  public partial class TraySetupControl : UserControl, IConfigurationDataControl
  {
    /// <summary>
    /// WinForms wrapper around the WPF TraySetupControl; it offers only configuration and sizing.
    /// </summary>
    public TraySetupControl()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// The control disposes itself once its window handle is destroyed, so it is not reused
    /// afterwards.
    /// </summary>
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
      this.Configuration = configurationPackage.CreateConfiguration<TrayConfiguration>();
    }

    public TrayConfiguration Configuration
    {
      get => this.control.Configuration;
      set => this.control.Configuration = value;
    }

    /// <summary>
    /// Call this before reading DesiredSize, which is in WPF device-independent units.
    /// </summary>
    public void MeasureDesiredSize() => this.control.MeasureDesiredSize();

    public System.Windows.Size DesiredSize => this.control.DesiredSize;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
