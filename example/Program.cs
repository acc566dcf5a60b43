// The library's example: a Windows Forms host that shows each control of PalPlusControls on a page of its own. It does
// the host's part and no more: it hands each control the packet of the instrument model (ExampleInstrument) with the
// control's settings, and saves a control's changes where the control's surface says so. The WPF views need Windows
// with .NET Framework 4.8; elsewhere the example only builds.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Telbezo.Palplus.Integration.Controls.ToolControls.Forms;
using Telbezo.Palplus.Integration.Controls.ToolStatusControl.Forms;
using Telbezo.Palplus.Integration.Controls.TrayControls.Forms;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.Forms;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Controls;

namespace PalPlusControls.Example
{
  public static class Program
  {
    [STAThread]
    public static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new ExampleForm());
    }
  }

  public class ExampleForm : Form
  {
    private readonly TabControl pages = new TabControl { Dock = DockStyle.Fill };
    private readonly ToolConfigurationControl toolConfiguration = new ToolConfigurationControl();
    private readonly SyringeExchangeWizardControl syringeExchange = new SyringeExchangeWizardControl();
    private readonly TraySelectionControl traySelection = new TraySelectionControl();
    private readonly TraySetupControl traySetup = new TraySetupControl();
    private readonly TrayStatusControl trayStatus = new TrayStatusControl();
    private readonly Label pickedVials = new Label { Dock = DockStyle.Fill };
    private readonly UserControlDataPacket trays;
    private List<ISamplePosition> picked = new List<ISamplePosition>();

    public ExampleForm()
    {
      this.Text = "PalPlusControls example";
      this.Size = new System.Drawing.Size(1000, 700);
      var instrument = ExampleInstrument.Build(out var tool);

      // The tool controls read the tool by its address. The wizard connects to the instrument's server at the host
      // address of the example's settings (App.config): the example serves its instrument there with the stand-in server.
      var server = new HostAddress(TransportProtocol.Tcp, ConfigurationManager.AppSettings["InstrumentHost"], int.Parse(ConfigurationManager.AppSettings["InstrumentPort"]));
      InstrumentServer.Serve(server, instrument);
      var tools = new UserControlDataPacket(instrument, new Dictionary<string, object> { { "Tool", tool.GetReference().Address }, { "HostAddress", server } });
      this.trays = new UserControlDataPacket(instrument);
      var valves = new UserControlDataPacket(instrument, new Dictionary<string, object> { { "TubingConfigurations", new[] { ExampleInstrument.TubingConfiguration } } });

      var toolStatus = new ToolStatusControl();
      var valveDrives = new ValveDrivesControl();
      this.toolConfiguration.SetConfiguration(tools);
      this.syringeExchange.SetConfiguration(tools);
      // A host whose instrument runs hands the collected data to toolStatus.Update, trayStatus.Update and
      // valveDrives.Update; this instrument does not run, so the status pages show what the model holds.
      toolStatus.SetConfiguration(tools);
      this.traySelection.SetConfiguration(this.trays);
      this.traySetup.SetConfiguration(this.trays);
      this.trayStatus.SetConfiguration(this.trays);
      // The valve drives control only shows the drives and the saved tubing: it has nothing to save.
      valveDrives.SetConfiguration(valves);

      // OK in the tool configuration saves the chosen syringe where the control says it can be saved (a tool that is not
      // mounted is read-only). At the wizard's end the host saves the tool configuration of its last step; a wizard
      // closed early has not finished.
      this.toolConfiguration.InputFinished += (sender, e) =>
      {
        if (e.DialogResult == DialogResult.OK && this.toolConfiguration.CanSave)
        {
          this.toolConfiguration.Configuration.Save();
        }
      };
      this.syringeExchange.FinishedOnLastPage += (sender, e) =>
      {
        if (this.syringeExchange.HasFinished)
        {
          this.syringeExchange.Configuration.ToolConfiguration.Save();
        }
      };

      var pick = new Button { Text = "Pick vials...", Dock = DockStyle.Top };
      pick.Click += (sender, e) => this.PickVials();

      this.AddPage("Tool configuration", this.toolConfiguration);
      this.AddPage("Syringe exchange", this.syringeExchange);
      this.AddPage("Tool status", toolStatus);
      this.AddPage("Tray selection", this.traySelection);
      var setupPage = this.AddPage("Tray setup", this.traySetup);
      this.AddPage("Tray status", this.trayStatus);
      this.AddPage("Vial picker", this.pickedVials, pick);
      this.AddPage("Valve drives", valveDrives);
      this.Controls.Add(this.pages);

      // Leaving the tray setup saves it into the instrument model; the other tray pages then show it.
      this.pages.Deselecting += (sender, e) =>
      {
        if (e.TabPage == setupPage)
        {
          this.traySetup.Configuration.Save();
          this.traySelection.SetConfiguration(this.trays);
          this.trayStatus.SetConfiguration(this.trays);
        }
      };
    }

    /// <summary>
    /// A busy wizard cannot be closed. Closing saves the tray setup and drops the tool configuration's subscriptions.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      e.Cancel = this.syringeExchange.IsBusy;
      if (!e.Cancel)
      {
        this.traySetup.Configuration.Save();
        this.toolConfiguration.OnClosing();
      }

      base.OnFormClosing(e);
    }

    private TabPage AddPage(string text, params Control[] controls)
    {
      var page = new TabPage(text);
      foreach (var control in controls)
      {
        if (control.Dock == DockStyle.None)
        {
          control.Dock = DockStyle.Fill;
        }

        page.Controls.Add(control);
      }

      this.pages.TabPages.Add(page);
      return page;
    }

    /// <summary>
    /// The vial picker in a dialog of the host's, as the picker control replaces the obsolete TrayVialPickerDialog: it
    /// sizes itself, names the holder and slot in its title, and the host reads the picked vials on OK.
    /// </summary>
    private void PickVials()
    {
      using (var dialog = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false })
      {
        var picker = new TrayVialPickerControl();
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        picker.TitleChanged += (sender, e) => dialog.Text = picker.Text;
        picker.SetConfiguration(this.trays);
        picker.SetSelectedVialsPositions(this.picked);
        picker.ApplyDesiredSize();
        dialog.Size = picker.Size;
        picker.Dock = DockStyle.Fill;
        dialog.Controls.Add(picker);
        dialog.Controls.Add(ok);
        dialog.AcceptButton = ok;
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          this.picked = picker.GetSelectedVialsPositions().ToList();
          this.pickedVials.Text = string.Join(", ", this.picked.Select(p => p.Holder.Name + ":Slot" + p.SlotIndex + ":" + p.Index));
        }
      }
    }
  }
}
