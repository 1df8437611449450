/*
 * Every ShowAlert and ShowTextAlert overload passes its arguments to Builder, puts null in place
 * of the parts it lacks, and shows the result at once. A null button label means Builder adds no
 * button for it. Builder looks up the top activity through MvvmCross on each call, so each dialog
 * attaches to whatever activity is on top at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace Galnolio.MvvmCross.Core.Droid
{
    /// <summary>
    /// Alert dialogs over the top activity: the cancel label is the negative button, the accept label the positive one,
    /// and a tap on either runs its action. Only a dialog without buttons can be dismissed by back or an outside touch.
    /// Text alerts hold an input whose every change goes to textChanged.
    /// </summary>
    public class DroidNotificator : INotificator
    {
        public void ShowAlert(string message) => Builder(null, message, null, null, null, null).Show();

        public void ShowAlert(string title, string message) => Builder(title, message, null, null, null, null).Show();

        public void ShowAlert(string title, string message, string btnCancel, Action cancelAction) => Builder(title, message, btnCancel, null, cancelAction, null).Show();

        public void ShowAlert(string title, string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction) => Builder(title, message, btnCancel, btnAccept, cancelAction, acceptAction).Show();

        /// <summary>
        /// The keys of buttons are a list of items, each running its action; positive and negative are dialog buttons.
        /// </summary>
        public void ShowAlert(string title, string message, Dictionary<string, Action> buttons, Tuple<string, Action> positive = null, Tuple<string, Action> negative = null)
        {
            // The keys are copied to an array once, so the click index e.Which maps back to the
            // same key in the order shown. A key whose action is null does nothing when tapped.
            var labels = buttons.Keys.ToArray();
            // When positive and negative are both null, the dialog has no buttons and stays
            // cancelable, so back dismisses the list.
            Builder(title, message, negative?.Item1, positive?.Item1, negative?.Item2, positive?.Item2)
                .SetItems(labels, (s, e) => buttons[labels[e.Which]]?.Invoke())
                .Show();
        }

        public void ShowAlert(string message, string btnCancel, Action cancelAction) => Builder(null, message, btnCancel, null, cancelAction, null).Show();

        public void ShowAlert(string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction) => Builder(null, message, btnCancel, btnAccept, cancelAction, acceptAction).Show();

        public void ShowTextAlert(string message, Action<string> textChanged) => Builder(null, message, null, null, null, null, textChanged).Show();

        public void ShowTextAlert(string title, string message, Action<string> textChanged) => Builder(title, message, null, null, null, null, textChanged).Show();

        public void ShowTextAlert(string title, string message, string btnCancel, Action cancelAction, Action<string> textChanged) => Builder(title, message, btnCancel, null, cancelAction, null, textChanged).Show();

        public void ShowTextAlert(string title, string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction, Action<string> textChanged) => Builder(title, message, btnCancel, btnAccept, cancelAction, acceptAction, textChanged).Show();

        public void ShowTextAlert(string message, string btnCancel, Action cancelAction, Action<string> textChanged) => Builder(null, message, btnCancel, null, cancelAction, null, textChanged).Show();

        public void ShowTextAlert(string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction, Action<string> textChanged) => Builder(null, message, btnCancel, btnAccept, cancelAction, acceptAction, textChanged).Show();

        private static AlertDialog.Builder Builder(string title, string message, string btnCancel, string btnAccept, Action cancelAction, Action acceptAction, Action<string> textChanged = null)
        {
            // The activity is looked up on each call, so a dialog shown after a screen change
            // attaches to the new top activity.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            // The dialog is cancelable only when both labels are null. For example,
            // ShowAlert(message) gives a dismissible dialog, while ShowAlert(message, "OK", null)
            // does not.
            var builder = new AlertDialog.Builder(activity).SetTitle(title).SetMessage(message).SetCancelable(btnCancel == null && btnAccept == null);
            if (textChanged != null)
            {
                var input = new EditText(activity);
                // Each edit calls textChanged with the input's whole current text, so the last
                // call holds the final value.
                input.TextChanged += (s, e) => textChanged(input.Text);
                builder.SetView(input);
            }

            if (btnCancel != null)
                builder.SetNegativeButton(btnCancel, (s, e) => cancelAction?.Invoke());
            if (btnAccept != null)
                builder.SetPositiveButton(btnAccept, (s, e) => acceptAction?.Invoke());
            return builder;
        }
    }
}
