using System;
using System.Collections.Generic;
using Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel;
using Xunit;

namespace PalPlusControls.Tests.Tool
{
  /// <summary>
  /// Loading a configuration makes a Tool, whose WPF images do not load here, and the wizard's pool threads marshal to
  /// a dispatcher, which Mono cannot do; what runs without either is tested.
  /// </summary>
  public class ToolDialogTests
  {
    [Fact]
    public void OkAndCancelReportOnlyTheFirstChoice()
    {
      var results = new List<bool>();
      var ok = new ToolUpdateSourceViewModel { OnFinishInput = results.Add };
      ok.OkCommand.Execute(null);
      ok.CancelCommand.Execute(null);

      var cancel = new ToolUpdateSourceViewModel { OnFinishInput = results.Add };
      cancel.CancelCommand.Execute(null);
      cancel.OkCommand.Execute(null);

      Assert.Equal(new[] { true, false }, results);
    }

    [Fact]
    public void SwitchingTabsAnnouncesWhetherTheGeneralPageIsEditable()
    {
      var dialog = new ToolUpdateSourceViewModel();
      var changed = new List<string>();
      dialog.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

      dialog.ShowDetailsCommand.Execute(null);

      Assert.False(dialog.IsShowingEditableGeneral);
      Assert.Contains("IsShowingEditableGeneral", changed);
      Assert.Contains("IsShowingDetails", changed);
    }

    [Fact]
    public void WizardStepsMoveOnlyByTheirLinksAndNeverWhileBusy()
    {
      var wizard = new SyringeExchangeSourceViewModel();
      var step = new SyringeExchangeStepViewModel(wizard) { NextLinkText = "Next", PreviousLinkText = "Previous" };
      Assert.False(step.CanGoNextPage);
      Assert.False(step.CanGoPreviousPage);

      step.NextPage = new SyringeExchangeStepViewModel(wizard);
      Assert.True(step.CanGoNextPage);

      step.PreviousPage = new SyringeExchangeStepViewModel(wizard);
      step.NextLinkText = null;
      Assert.True(step.CanGoPreviousPage);
      Assert.False(step.CanGoNextPage);

      // While the tool configuration step relays its can-save signal, that signal decides.
      step.IsSmartToolConfiguration = true;
      step.CanGoNextPage = true;
      Assert.True(step.CanGoNextPage);

      wizard.IsBusy = true;
      Assert.False(step.CanGoNextPage);
      Assert.False(step.CanGoPreviousPage);
      Assert.False(wizard.CanCloseWizard);
      Assert.Throws<InvalidOperationException>(() => wizard.BeginClose(null));
    }
  }
}
