// Stands in for MvvmCross 5's Messenger plugin: publish/subscribe of messages by type, with weak or strong references.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugins.Messenger
{
    public enum MvxReference
    {
        Weak,
        Strong
    }

    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            this.Sender = sender;
        }

        public object Sender { get; private set; }
    }

    /// <summary>Holds the delivery action strongly, so a weak subscription lives as long as its token.</summary>
    public sealed class MvxSubscriptionToken
    {
        private readonly object deliveryAction;

        /// <summary>
        /// Unlike the plugin's token, this one is not IDisposable, so disposing it cannot end a
        /// subscription. Only Unsubscribe removes a subscription, and a weak one also lapses once
        /// nothing else holds this token or its action.
        /// </summary>
        internal MvxSubscriptionToken(Guid id, object deliveryAction)
        {
            this.Id = id;
            this.deliveryAction = deliveryAction;
        }

        public Guid Id { get; private set; }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;

        bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        /// <summary>Per message type, per token id: gets the delivery action, or null once a weak one is collected.</summary>
        private readonly Dictionary<Type, Dictionary<Guid, Func<Delegate>>> subscriptions = new Dictionary<Type, Dictionary<Guid, Func<Delegate>>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
        {
            var id = Guid.NewGuid();
            var get = reference == MvxReference.Strong ? Strong(deliveryAction) : Weak(deliveryAction);
            lock (this.subscriptions)
            {
                Dictionary<Guid, Func<Delegate>> ofType;
                if (!this.subscriptions.TryGetValue(typeof(TMessage), out ofType))
                    this.subscriptions[typeof(TMessage)] = ofType = new Dictionary<Guid, Func<Delegate>>();
                ofType[id] = get;
            }
            return new MvxSubscriptionToken(id, deliveryAction);
        }

        private static Func<Delegate> Strong(Delegate action) => () => action;

        private static Func<Delegate> Weak(Delegate action)
        {
            var reference = new WeakReference<Delegate>(action);
            return () => reference.TryGetTarget(out Delegate target) ? target : null;
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage
        {
            lock (this.subscriptions)
                if (this.subscriptions.TryGetValue(typeof(TMessage), out var ofType))
                    ofType.Remove(subscriptionToken.Id);
        }

        /// <summary>Delivers at once, on the calling thread, to every live subscriber of TMessage.</summary>
        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            foreach (Action<TMessage> action in this.LiveActions(typeof(TMessage)))
                action(message);
        }

        public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage => this.LiveActions(typeof(TMessage)).Any();

        /// <summary>Drops the weak subscriptions whose action has been collected.</summary>
        private List<Delegate> LiveActions(Type messageType)
        {
            lock (this.subscriptions)
            {
                if (!this.subscriptions.TryGetValue(messageType, out var ofType))
                    return new List<Delegate>();
                foreach (var dead in ofType.Where(s => s.Value() == null).Select(s => s.Key).ToList())
                    ofType.Remove(dead);
                return ofType.Values.Select(get => get()).Where(a => a != null).ToList();
            }
        }
    }
}
