// Stands in for the crash-reporting SDK binding (Com.Testfairy) and the push-messaging client binding (Gcm.Client): calls are recorded; the host delivers push intents.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Com.Testfairy
{
    public static class TestFairy
    {
        /// <summary>The app token of the last Begin, null before.</summary>
        public static string Token { get; private set; }

        public static string UserId { get; private set; }

        public static IDictionary<string, string> UserAttributes { get; private set; }

        public static void Begin(Context context, string appToken) => Token = appToken;

        public static void Identify(string correlationId, IDictionary<string, string> attributes)
        {
            UserId = correlationId;
            UserAttributes = attributes;
        }
    }
}

namespace Gcm.Client
{
    public static class Constants
    {
        public const string INTENT_FROM_GCM_MESSAGE = "c2dm.intent.RECEIVE";
        public const string INTENT_FROM_GCM_REGISTRATION_CALLBACK = "c2dm.intent.REGISTRATION";
        public const string INTENT_FROM_GCM_LIBRARY_RETRY = "gcm.intent.RETRY";
    }

    public static class GcmClient
    {
        /// <summary>The calls made, in order: "CheckDevice", "CheckManifest", "Register &lt;sender ids&gt;", "UnRegister".</summary>
        public static readonly List<string> Calls = new List<string>();

        public static void CheckDevice(Context context) => Calls.Add("CheckDevice");

        public static void CheckManifest(Context context) => Calls.Add("CheckManifest");

        public static void Register(Context context, params string[] senderIds) => Calls.Add("Register " + string.Join(",", senderIds));

        public static void UnRegister(Context context) => Calls.Add("UnRegister");

        /// <summary>The host's way to deliver a push (or, with the registration action, a registration result):
        /// every loaded GcmBroadcastReceiverBase subclass receives the intent.</summary>
        public static void Deliver(Context context, Intent intent)
        {
            var receivers = Android.Views.AppResources.LoadedTypes().Where(t => !t.IsAbstract && IsReceiver(t.BaseType)).ToList();
            receivers.ForEach(t => ((BroadcastReceiver)Activator.CreateInstance(t)).OnReceive(context, intent));
        }

        static bool IsReceiver(Type t) => t != null && (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(GcmBroadcastReceiverBase<>) || IsReceiver(t.BaseType));
    }

    public abstract class GcmBroadcastReceiverBase<TIntentService> : BroadcastReceiver where TIntentService : GcmServiceBase
    {
        public override void OnReceive(Context context, Intent intent) => Activator.CreateInstance<TIntentService>().Handle(intent);
    }

    public abstract class GcmServiceBase : IntentService
    {
        protected GcmServiceBase(params string[] senderIds)
        {
            SenderIds = senderIds;
        }

        public string[] SenderIds { get; }

        protected abstract void OnMessage(Context context, Intent intent);

        protected abstract void OnError(Context context, string errorId);

        protected abstract void OnRegistered(Context context, string registrationId);

        protected abstract void OnUnRegistered(Context context, string registrationId);

        /// <summary>A registration intent carries "registration_id", "unregistered" or "error"; any other is a message.</summary>
        protected override void OnHandleIntent(Intent intent)
        {
            if (intent.Action != Constants.INTENT_FROM_GCM_REGISTRATION_CALLBACK)
            {
                OnMessage(this, intent);
            }
            else if (intent.HasExtra("error"))
            {
                OnError(this, intent.GetStringExtra("error"));
            }
            else if (intent.HasExtra("unregistered"))
            {
                OnUnRegistered(this, intent.GetStringExtra("unregistered"));
            }
            else
            {
                OnRegistered(this, intent.GetStringExtra("registration_id"));
            }
        }
    }
}
