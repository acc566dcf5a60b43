namespace Telbezo.Palplus.Integration.Controls
{
  using System;
  using System.Windows.Input;

  /// <summary>
  /// A command that runs a delegate. The execute delegate takes the parameter, or the command and the parameter.
  /// Without a canExecute delegate the command can always execute; RaiseCanExecuteChanged makes bindings ask again.
  /// </summary>
  public class DelegateCommand : ICommand
  {
    private readonly Action<object> execute;
    private readonly Func<object, bool> canExecute;

    public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
    {
      this.execute = execute;
      this.canExecute = canExecute;
    }

    public DelegateCommand(Action<DelegateCommand, object> execute)
    {
      this.execute = parameter => execute(this, parameter);
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter)
    {
      return this.canExecute == null || this.canExecute(parameter);
    }

    public void Execute(object parameter)
    {
      this.execute(parameter);
    }

    public void RaiseCanExecuteChanged()
    {
      var handler = this.CanExecuteChanged;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }
  }
}
