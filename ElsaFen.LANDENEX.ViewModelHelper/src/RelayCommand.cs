using System;
using System.Windows.Input;

namespace ElsaFen.LANDENEX.ViewModelHelper
{
    /// <summary>
    /// A command that runs a delegate; it can run while its predicate (if any) returns true.
    /// </summary>
    public class RelayCommand : ICommand, IDisposable
    {
        private Action<object> _execute;
        private Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, (Predicate<object>)null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// A command whose condition takes no parameter.
        /// </summary>
        public RelayCommand(Action<object> execute, Func<bool> canExecute)
            : this(execute, p => canExecute())
        {
        }

        /// <summary>
        /// WPF asks again whether the command can run whenever the input state changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        /// <summary>
        /// Drops the delegates, so the command holds its owner no longer.
        /// </summary>
        public void Dispose()
        {
            _execute = null;
            _canExecute = null;
        }
    }
}
