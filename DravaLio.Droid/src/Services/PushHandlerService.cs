/*
 * Push intents reach the receiver, which routes them to the service below. A message stores its
 * "url" extra in the shared ViewState and then starts MainActivity in a new, cleared task, so the
 * activity is created fresh and reads the link there. Errors and registration changes are only
 * logged through Logger.Instance.
 */
namespace DravaLio.Droid.Services
{
    using Android.App;
    using Android.Content;
    using DravaLio.Core.Utils;
    using DravaLio.Droid.Activities;
    using Galnolio.MvvmCross.Logger;
    using Gcm.Client;
    using MvvmCross.Platform;

    /// <summary>
    /// Hands the push and registration intents to PushHandlerService.
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { Constants.INTENT_FROM_GCM_MESSAGE }, Categories = new[] { "dravalio.droid" })]
    [IntentFilter(new[] { Constants.INTENT_FROM_GCM_REGISTRATION_CALLBACK }, Categories = new[] { "dravalio.droid" })]
    [IntentFilter(new[] { Constants.INTENT_FROM_GCM_LIBRARY_RETRY }, Categories = new[] { "dravalio.droid" })]
    public class PushBroadcastReceiver : GcmBroadcastReceiverBase<PushHandlerService>
    {
    }

    /// <summary>
    /// A pushed message's "url" becomes ViewState.PushUrl and MainActivity comes up anew; MainViewModel.OnResume opens the link.
    /// </summary>
    [Service]
    public class PushHandlerService : GcmServiceBase
    {
        public PushHandlerService() : base("YOUR_GCM_SENDER_ID")
        {
        }

        protected override void OnMessage(Context context, Intent intent)
        {
            // The value is stored before the activity starts, so it is already in place when the
            // new MainActivity resumes. A message with no url extra stores null.
            Mvx.Resolve<ViewState>().PushUrl = intent.GetStringExtra("url");

            var mainIntent = new Intent(context, typeof(MainActivity));
            // NewTask lets a service's context start an activity. ClearTask removes the activities
            // already in the task, so MainActivity is the only one left.
            mainIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            context.StartActivity(mainIntent);
        }

        protected override void OnError(Context context, string errorId)
        {
            Logger.Instance.Error(string.Format("PushHandlerService: {0}", errorId));
        }

        protected override void OnRegistered(Context context, string registrationId)
        {
            Logger.Instance.Info("PushHandlerService: registered");
        }

        protected override void OnUnRegistered(Context context, string registrationId)
        {
            Logger.Instance.Info("PushHandlerService: unregistered");
        }
    }
}
