namespace Telbezo.Palplus.Integration.Controls.Base
{
  using System.Windows.Forms.Integration;

  /// <summary>
  /// The Windows Forms host of the library's WPF views.
  /// </summary>
  public class ElementHost2 : ElementHost
  {
  }
}
