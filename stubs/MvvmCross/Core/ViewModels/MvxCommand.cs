// Stands in for MvvmCross 5: commands bound to views.
using System;
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxCommand : ICommand
    {
    }

    public class MvxCommand : IMvxCommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Handlers are dropped, so nothing here ever raises CanExecuteChanged, unlike MvvmCross's
        /// RaiseCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => this.canExecute == null || this.canExecute();

        public void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
                this.execute();
        }
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>A parameter that is not a T (such as null) is passed on as default(T).</summary>
        public bool CanExecute(object parameter) => this.canExecute == null || this.canExecute(parameter is T t ? t : default(T));

        public void Execute(object parameter)
        {
            if (this.CanExecute(parameter))
                this.execute(parameter is T t ? t : default(T));
        }
    }
}
