namespace Telbezo.Palplus.Integration.Controls.Interaction
{
  using System;

  /// <summary>
  /// A command that can always execute and runs the given action with its parameter.
  /// </summary>
  public class RelayCommand : DelegateCommand
  {
    public RelayCommand(Action<object> execute)
      : base(execute)
    {
    }
  }
}
