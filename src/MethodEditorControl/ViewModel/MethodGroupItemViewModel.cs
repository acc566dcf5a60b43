namespace Telbezo.Palplus.Integration.Controls.MethodEditorControl.ViewModel
{
  /// <summary>
  /// The group of the method editor that a parameter entry belongs to.
  /// </summary>
  public class MethodGroupItemViewModel
  {
  }
}
