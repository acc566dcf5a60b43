/*
 * Windows Forms wrapper around the WPF tray status control that the designer places in an element
 * host. Every member passes through to that inner control or its view model. Configuration,
 * collector updates, vial status, the status message, tray holder selection and sizing are all
 * held there. The wrapper disposes itself when its window handle is destroyed and not recreated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;
using Telbezo.Palplus.Integration.Controls.Wpf;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.Forms
{
  public partial class TrayStatusControl : UserControl, IDataCollectorControl
  {
    public TrayStatusControl()
    {
      InitializeComponent();
      // The inner control exists only after InitializeComponent has run, and this status view
      // starts with single selection.
      this.control.MultiSelection = false;
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
      // Once the handle is destroyed without being recreated, the control is disposed and cannot
      // be shown again.
      base.OnHandleDestroyed(e);
      // A handle that is only recreated, after a style change or a new parent, keeps the control.
      if (!this.RecreatingHandle)
      {
        this.Dispose();
      }
    }
    /// <summary>
    /// Gets or sets whether to show consecutive sample/vial indexes or the IDs from the configuration.
    /// </summary>
    public bool ShowConcecutiveSampleIndex
    {
      get => this.control.ShowConcecutiveSampleIndex;
      set => this.control.ShowConcecutiveSampleIndex = value;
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
    /// Subscriptions are stored on the inner control's event, and this wrapper keeps no handler
    /// list of its own.
    /// </summary>
    public event EventHandler<TraySampleSelectedEventArgs> SelecetdSamplePositionChanged
    {
      add => this.control.SelecetdSamplePositionChanged += value;
      remove => this.control.SelecetdSamplePositionChanged -= value;
    }

    public ISamplePosition SelectedSamplePosition => this.control.SelectedSamplePosition;

    public void Update(ControlCollectorDataPackage collectorDataPackage)
    {
      this.control.Update(collectorDataPackage);
    }

    /// <summary>
    /// The separate status fields are packed into one SamplePositionHistory entry before it is
    /// applied to the position.
    /// </summary>
    public void UpdateVialStatus(ISamplePosition position, VialStates status, string batchId, string id, string info, string error, string log)
    {
      this.control.UpdateVialStatus(position, SamplePositionHistory.Create(status, batchId, id, info, error, log));
    }

    /// <summary>
    /// Writes straight to the inner control's view model instead of going through a control method.
    /// </summary>
    public void UpdateStatusMessage(string message) => this.control.ViewModel.StatusMessage = message;

    public string SelectedTrayHolder
    {
      get => this.control.SelectedTrayHolder;
      set => this.control.SelectedTrayHolder = value;
    }

    public IEnumerable<string> TrayHolderNames => this.control.TrayHolderNames;

    public void MeasureDesiredSize() => this.control.MeasureDesiredSize();

    public System.Windows.Size DesiredSize => this.control.DesiredSize;

    /// <summary>
    /// Applies VialStates.None through the inner control to clear the vial states it shows.
    /// </summary>
    public void ResetVialStats() => this.control.ApplyPositionVialStats(VialStates.None);

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // base.Dispose also disposes child controls, including the element host.
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
