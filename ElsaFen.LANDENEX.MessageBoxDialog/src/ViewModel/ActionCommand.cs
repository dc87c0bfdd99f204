/*
 * A command that always can run and runs the given action.
 */
using System;
using System.Windows.Input;

namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    internal class ActionCommand : ICommand
    {
        private readonly Action action;

        public ActionCommand(Action action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            action();
        }
    }
}
