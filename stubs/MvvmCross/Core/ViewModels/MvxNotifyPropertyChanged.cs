// Stands in for MvvmCross 5: property change notification for view models and bindable objects.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged<T>(Expression<Func<T>> property) =>
            this.RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);

        public virtual void RaisePropertyChanged([CallerMemberName] string whichProperty = "") =>
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));

        /// <summary>Stores the value and raises the change only when it differs; returns whether it did.</summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
