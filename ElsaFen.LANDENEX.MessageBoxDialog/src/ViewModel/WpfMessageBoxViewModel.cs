/*
 * Holds what a message box shows (title, text, icon and buttons) and the answer given. Pressing a button
 * sets the answer and asks the view to close. A box closed without a button keeps the answer of its last
 * button, the cancelling one (OK, Cancel, No or Close).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.MessageBoxDialog.Properties;

namespace ElsaFen.LANDENEX.MessageBoxDialog.ViewModel
{
    public class WpfMessageBoxViewModel
    {
        public WpfMessageBoxViewModel(string title, string content, WpfMessageBoxButton buttons,
            WpfMessageBoxImage image = WpfMessageBoxImage.None, IDictionary<WpfMessageBoxResult, string> customButtonText = null)
        {
            // A null title becomes an empty string, while the content is kept as given.
            Title = title ?? string.Empty;
            Content = content;
            Image = image;

            WpfMessageBoxResult[] results = GetResults(buttons);
            // Buttons follow the order of GetResults: the first is the default (Enter) and the
            // last the cancel button (Escape). For YesNo, Yes is default and No is cancel; the
            // single OK button is both. Each command captures its own result for Answer.
            Buttons = results.Select((result, index) => new MessageBoxButtonViewModel(
                GetButtonText(result, customButtonText),
                index == 0,
                index == results.Length - 1,
                new ActionCommand(() => Answer(result)))).ToList();
            // Presets the answer so that closing the window without a button still gives a result,
            // e.g. No for YesNo, Cancel for OKCancel, Ok for OK.
            MessageBoxResult = results[results.Length - 1];
        }

        /// <summary>
        /// Raised when a button was pressed and the view should close.
        /// </summary>
        public event EventHandler CloseRequested;

        public string Title { get; }

        public string Content { get; }

        public WpfMessageBoxImage Image { get; }

        public IList<MessageBoxButtonViewModel> Buttons { get; }

        public WpfMessageBoxResult MessageBoxResult { get; private set; }

        private void Answer(WpfMessageBoxResult result)
        {
            // The result is stored before CloseRequested is raised, so the view closes with the
            // answer already set.
            MessageBoxResult = result;
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        private static WpfMessageBoxResult[] GetResults(WpfMessageBoxButton buttons)
        {
            // OK and any value not listed fall to a single Ok button. For CloseContinue, Continue
            // (CloseMiddle) comes first and so is the default button.
            switch (buttons)
            {
                case WpfMessageBoxButton.OKCancel:
                    return new[] { WpfMessageBoxResult.Ok, WpfMessageBoxResult.Cancel };
                case WpfMessageBoxButton.YesNo:
                    return new[] { WpfMessageBoxResult.Yes, WpfMessageBoxResult.No };
                case WpfMessageBoxButton.CloseContinue:
                    return new[] { WpfMessageBoxResult.CloseMiddle, WpfMessageBoxResult.Close };
                default:
                    return new[] { WpfMessageBoxResult.Ok };
            }
        }

        private static string GetButtonText(WpfMessageBoxResult result, IDictionary<WpfMessageBoxResult, string> customButtonText)
        {
            string text;
            // A custom text for this result wins; otherwise the standard resource text is used,
            // and Ok or any other unlisted result gets the OK text.
            if (customButtonText != null && customButtonText.TryGetValue(result, out text))
            {
                return text;
            }

            switch (result)
            {
                case WpfMessageBoxResult.Cancel:
                    return Resources.MsgButtonCancel;
                case WpfMessageBoxResult.Yes:
                    return Resources.MsgButtonYes;
                case WpfMessageBoxResult.No:
                    return Resources.MsgButtonNo;
                case WpfMessageBoxResult.Close:
                    return Resources.MsgButtonClose;
                case WpfMessageBoxResult.CloseMiddle:
                    return Resources.MsgButtonContinue;
                default:
                    return Resources.MsgButtonOk;
            }
        }
    }
}
