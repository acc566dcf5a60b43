// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls): the change notification of view models.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Telbezo.Palplus.Integration.Driver.Controls
{
  public abstract class ViewModelBase : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    protected internal void OnPropertyChanged(string propertyName)
    {
      var handler = this.PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    protected internal void OnPropertyChanged<T>(Expression<Func<T>> property)
    {
      this.OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
    }

    protected internal void Notify(string propertyName)
    {
      this.OnPropertyChanged(propertyName);
    }
  }
}
