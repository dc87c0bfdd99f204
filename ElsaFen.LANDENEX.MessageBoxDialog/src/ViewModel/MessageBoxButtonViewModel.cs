/*
 * One button of a message box: its text, whether Enter or Escape presses it, and what pressing it does.
 */
using System.Windows.Input;

namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    public class MessageBoxButtonViewModel
    {
        public MessageBoxButtonViewModel(string text, bool isDefault, bool isCancel, ICommand command)
        {
            Text = text;
            IsDefault = isDefault;
            IsCancel = isCancel;
            Command = command;
        }

        public string Text { get; }

        public bool IsDefault { get; }

        public bool IsCancel { get; }

        public ICommand Command { get; }
    }
}
