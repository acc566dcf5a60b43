using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Controls.Wpf;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.Forms
{
  public partial class TraySelectionControl : UserControl, IConfigurationDataControl
  {
    /// <summary>
    /// WinForms wrapper around the WPF TraySelectionControl, hosted in an ElementHost2; its members
    /// forward to that inner control.
    /// </summary>
    public TraySelectionControl()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// The control disposes itself once its window handle is destroyed, so it is not meant to be
    /// shown again afterwards.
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
    /// Browsable(true) shows this property in the designer's property grid, like the two below.
    /// </summary>
    [Browsable(true)]
    public bool MultiSelection
    {
      get => this.control.MultiSelection;
      set => this.control.MultiSelection = value;
    }
    /// <summary>
    /// Gets or sets whether the UI hides the vial injection order.
    /// </summary>
    [Browsable(true)]
    public bool HideInjectionOrder
    {
      get => this.control.HideInjectionOrder;
      set => this.control.HideInjectionOrder = value;

    }
    /// <summary>
    /// Gets or sets whether to show consecutive sample/vial indexes or the IDs from the configuration.
    /// </summary>
    [Browsable(true)]
    public bool ShowConcecutiveSampleIndex
    {
      get => this.control.ShowConcecutiveSampleIndex;
      set => this.control.ShowConcecutiveSampleIndex = value;
    }
    public void SetSelectedVialPositions(IEnumerable<ISamplePosition> selectedVialPositions)
    {
      // Null is rejected here with ArgumentNullException before it reaches the inner control; an
      // empty sequence is passed on.
      if (selectedVialPositions == null)
      {
        throw new ArgumentNullException(nameof(selectedVialPositions));
      }
      this.control.SetSelectedVialPositions(selectedVialPositions);
    }

    public IEnumerable<ISamplePosition> GetSelectedVialsPositions() => this.control.GetSelectedVialsPositions();

    public string SelectedTrayHolder
    {
      get => this.control.SelectedTrayHolder;
      set => this.control.SelectedTrayHolder = value;
    }

    public IEnumerable<string> TrayHolderNames => this.control.TrayHolderNames;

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
