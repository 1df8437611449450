/*
 * Base view model that adds lifecycle hooks, background and main-thread helpers, and navigation
 * wrappers over MvvmCross. Every Close overload ends in ChangePresentation with a
 * BackToViewModelHint, so the back navigation itself is left to whatever presenter handles that
 * hint. Every GalnolioShowViewModel overload ends in one of two full methods. These turn an
 * optional presentation object into a string dictionary, add LikeModal and CanRestore flags, plus
 * a TabId path when tab ids are given, and pass the result to ShowViewModel as the presentation
 * bundle.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using MvvmCross.Platform;
using System.Linq;
using MvvmCross.Core.Platform;
using System.Collections.Generic;

namespace Galnolio.MvvmCross.Core
{
    public class BaseViewModel : MvxViewModel
    {
        #region Propeties
        /// <summary>
        /// Created on first read of ProgressView and then kept for the life of this view model, so
        /// every caller and binding gets the same instance.
        /// </summary>
        private ProgressIndicatorViewModel progressView;
        public ProgressIndicatorViewModel ProgressView {
            get {
                if (this.progressView == null) {
                    this.progressView = new ProgressIndicatorViewModel ();
                }
                return this.progressView;
            }
        }
        #endregion
        #region Methods
        #region LifeCicle
        /// <summary>
        /// Empty hooks for subclasses to override; nothing in this class calls them, so when they
        /// run depends entirely on whatever code invokes them.
        /// </summary>
        public virtual void OnResume ()
        {            
        }

        public virtual void OnCreate ()
        {            
        }

        public virtual void OnSuspend ()
        {
        }
        #endregion
        #region Tasks
        /// <summary>
        /// Runs the delegate on the thread pool through Task.Run; its result or any exception
        /// surfaces through the returned task, not on the calling thread.
        /// </summary>
        protected Task<T> RunInAsync<T>(Func<T> action)
        {
            return Task.Run (action);
        }

        protected Task RunInAsync(Action action)
        {
            return Task.Run (action);
        }

        /// <summary>
        /// Resolves the dispatcher from the Mvx container on every call and hands the action to it
        /// for execution on the UI thread.
        /// </summary>
        protected void RunOnMainThread(Action action)
        {
            IMvxMainThreadDispatcher dispatcher = Mvx.Resolve<IMvxMainThreadDispatcher> ();
            dispatcher.RequestMainThreadAction (action);
        }
        #endregion
        #region Close ViewModel
        protected void Close<T>(bool modal = false)
        {
            base.ChangePresentation (new BackToViewModelHint (typeof(T), modal));
        }

        protected void Close(Type typeViewModel, bool modal = false)
        {
            base.ChangePresentation (new BackToViewModelHint (typeViewModel, modal));
        }

        protected void Close<T>(Type toViewModel, bool modal = false)
        {
            base.ChangePresentation (new BackToViewModelHint (typeof(T), toViewModel, modal));
        }

        protected void Close(Type typeViewModel, Type toViewModel, bool modal = false)
        {
            base.ChangePresentation (new BackToViewModelHint (typeViewModel, toViewModel, modal));
        }

        /// <summary>
        /// The tab ids travel inside the hint as a TabsObject, so ids {2, 0} reach the presenter as
        /// TabId "2_0".
        /// </summary>
        protected void Close<T>(params int[] tabIds)
        {
            base.ChangePresentation (new BackToViewModelHint (typeof(T), tabIds));
        }

        protected void Close(Type typeViewModel, params int[] tabIds)
        {
            base.ChangePresentation (new BackToViewModelHint (typeViewModel, tabIds));
        }

        protected void Close<T>(Type toViewModel, params int[] tabIds)
        {
            base.ChangePresentation (new BackToViewModelHint (typeof(T), toViewModel, tabIds));
        }

        protected void Close(Type typeViewModel, Type toViewModel, params int[] tabIds)
        {
            base.ChangePresentation (new BackToViewModelHint (typeViewModel, toViewModel, tabIds));
        }
        #endregion
        #endregion
        #region ShowViewModel
        #region ShowViewModel without tab index
        protected void GalnolioShowViewModel(Type viewModelType, object parameterBundle, object presentationBundle, bool canRestore = false, bool likeModal = false)
        {
            IDictionary<string, string> dictionary;
            if (presentationBundle != null)
            {
                // Flattens the object's properties into string keys and values, so a plain or
                // anonymous object can describe presentation options.
                dictionary = presentationBundle.ToSimplePropertyDictionary ();
            }
            else
            {
                dictionary = new Dictionary<string, string> ();
            }
                
            // The keys are the enum names "LikeModal" and "CanRestore" with values "True" or
            // "False". Dictionary.Add throws ArgumentException if the presentation object already
            // has a property with either name.
            dictionary.Add (NavigationFlag.LikeModal.ToString (), likeModal.ToString ());
            dictionary.Add (NavigationFlag.CanRestore.ToString (), canRestore.ToString ());

            MvxBundle bundle = new MvxBundle (dictionary);

            // parameterBundle travels separately as the target's parameter values; only the flags
            // dictionary goes into the presentation bundle.
            base.ShowViewModel (viewModelType, parameterBundle, bundle);
        }

        protected void GalnolioShowViewModel(Type viewModelType, object parameterBundle, bool canRestore = false, bool likeModal = false)
        {
            // Six arguments match only the tab-id overload below, so this runs with ids null,
            // which builds the same bundle as the method above.
            this.GalnolioShowViewModel (viewModelType, parameterBundle, null, null, canRestore, likeModal);
        }

        protected void GalnolioShowViewModel(Type viewModelType, bool canRestore = false, bool likeModal = false)
        {
            this.GalnolioShowViewModel (viewModelType, null, null, null, canRestore, likeModal);
        }

        protected void GalnolioShowViewModel<T>(object parameterBundle, object presentationBundle, bool canRestore = false, bool likeModal = false)
        {
            // Five arguments with an object third argument resolve to the full method above, not
            // to the tab-id one.
            this.GalnolioShowViewModel (typeof(T), parameterBundle, presentationBundle, canRestore, likeModal);
        }

        protected void GalnolioShowViewModel<T>(object parameterBundle, bool canRestore = false, bool likeModal = false)
        {
            this.GalnolioShowViewModel (typeof(T), parameterBundle, null, null, canRestore, likeModal);
        }

        protected void GalnolioShowViewModel<T>(bool canRestore = false, bool likeModal = false)
        {
            this.GalnolioShowViewModel (typeof(T), null, null, null, canRestore, likeModal);
        }
        #endregion
        #region ShowViewModel to change tab index
        protected void GalnolioShowViewModel(Type viewModelType, object parameterBundle, object presentationBundle, int[] ids, bool canRestore = false, bool likeModal = false)
        {
            IDictionary<string, string> dictionary;
            if (presentationBundle != null)
            {
                dictionary = presentationBundle.ToSimplePropertyDictionary ();
            }
            else
            {
                dictionary = new Dictionary<string, string> ();
            }

            string idTab = null;
            if (ids != null)
            {
                // Example: ids {1, 3} give "1_3", the format TabsObject splits back apart. An
                // empty array gives "", which is not null and so is still added.
                idTab = string.Join ("_", ids);
            }

            dictionary.Add (NavigationFlag.LikeModal.ToString (), likeModal.ToString ());
            dictionary.Add (NavigationFlag.CanRestore.ToString (), canRestore.ToString ());

            // Only a null ids array leaves TabId out of the bundle.
            if (idTab != null)
            {
                dictionary.Add (NavigationFlag.TabId.ToString (), idTab);
            }

            MvxBundle bundle = new MvxBundle (dictionary);

            base.ShowViewModel (viewModelType, parameterBundle, bundle);
        }

        protected void GalnolioShowViewModel(Type viewModelType, object parameterBundle, int[] ids, bool canRestore = false, bool likeModal = false)
        {
            this.GalnolioShowViewModel (viewModelType, parameterBundle, null, ids, canRestore, likeModal);
        }

        protected void GalnolioShowViewModel(Type viewModelType, int[] ids, bool canRestore = false, bool likeModal = false)
        {
            this.GalnolioShowViewModel (viewModelType, null, null, ids, canRestore, likeModal);
        }

        protected void GalnolioShowViewModel<T>(object parameterBundle, object presentationBundle, int[] ids, bool canRestore = false, bool likeModal = false)
        {
            this.GalnolioShowViewModel (typeof(T), parameterBundle, presentationBundle, ids, canRestore, likeModal);
        }

        protected void GalnolioShowViewModel<T>(object parameterBundle, int[] ids, bool canRestore = false, bool likeModal = false)
        {
            this.GalnolioShowViewModel (typeof(T), parameterBundle, null, ids, canRestore, likeModal);
        }

        protected void GalnolioShowViewModel<T>(int[] ids, bool canRestore = false, bool likeModal = false)
        {
            this.GalnolioShowViewModel (typeof(T), null, null, ids, canRestore, likeModal);
        }
        #endregion
        #endregion
    }
}
