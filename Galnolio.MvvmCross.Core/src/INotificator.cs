/*
 * Declares alert dialogs that shared code can request. Plain alerts take an optional title and one
 * or two buttons, each paired with the callback for that button. Text alerts have the same shapes
 * and also report the user's text through textChanged.
 */
using System;
using System.Collections.Generic;

namespace Galnolio.MvvmCross.Core
{
    /// <summary>
    /// Notificator.
    /// Interface to show alert
    /// </summary>
    public interface INotificator
    {
        void ShowAlert (string message);

        void ShowAlert (string title, string message);

        void ShowAlert (string title, string message, string btnCancel, Action cancelAction);

        void ShowAlert (string title, string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction);

        /// <summary>
        /// Extra buttons come as label-to-action pairs in a dictionary, so their labels must be
        /// unique; positive and negative are optional label and action tuples.
        /// </summary>
        void ShowAlert(string title, string message, Dictionary<string, Action> buttons, Tuple<string, Action> positive = null, Tuple<string, Action> negative = null);

        void ShowAlert (string message, string btnCancel, Action cancelAction);

        void ShowAlert (string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction);

        void ShowTextAlert (string message, Action<string> textChanged);

        void ShowTextAlert (string title, string message, Action<string> textChanged);

        void ShowTextAlert (string title, string message, string btnCancel, Action cancelAction, Action<string> textChanged);

        void ShowTextAlert (string title, string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction, Action<string> textChanged);

        void ShowTextAlert(string message, string btnCancel, Action cancelAction, Action<string> textChanged);

        void ShowTextAlert(string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction, Action<string> textChanged);
    }
}
