namespace Telbezo.Palplus.Integration.Controls.MethodEditorControl.Forms
{
  using System;
  using System.Windows.Forms;

  /// <summary>
  /// How an input dialog was left: OK or Cancel.
  /// </summary>
  public class DialogResultEventArgs : EventArgs
  {
    public DialogResultEventArgs(DialogResult dialogResult)
    {
      this.DialogResult = dialogResult;
    }

    public DialogResult DialogResult { get; private set; }
  }
}
