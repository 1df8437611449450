/*
 * A presentation hint, handed to ChangePresentation, that carries the view model type to close. It
 * can also carry a view model type to return to, whether the close should behave like a modal
 * dismissal, and an optional tab path. The tab-path constructors chain through the others with
 * likeModal fixed to false, then wrap the indices in a TabsObject; TabsObject stays settable
 * afterwards.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace Galnolio.MvvmCross.Core
{
    
    public class BackToViewModelHint : MvxPresentationHint
    {
        #region Properties
        public Type ToViewModel {
            get;
            private set;
        }

        public Type ViewModelToClose {
            get;
            private set;
        }

        public bool LikeModal {
            get;
            private set;
        }

        public TabsObject TabsObject {
            get;
            set;
        }
        #endregion

        #region Constructor
        public BackToViewModelHint(Type viewmodelToClose, bool likeModal = false)
        {
            this.ViewModelToClose = viewmodelToClose;
            this.LikeModal = likeModal;
        }

        public BackToViewModelHint(Type viewmodelToClose, Type toViewModel, bool likeModal = false) : this(viewmodelToClose, likeModal)
        {
            this.ToViewModel = toViewModel;
        }

        /// <summary>
        /// Calling this with no indices still creates a TabsObject, whose TabId is then an empty
        /// string rather than null.
        /// </summary>
        public BackToViewModelHint(Type viewmodelToClose, params int[] tabsIndex) : this(viewmodelToClose, false)
        {
            this.TabsObject = new TabsObject (tabsIndex);
        }

        public BackToViewModelHint(Type viewmodelToClose, Type toViewModel, params int[] tabsIndex) : this(viewmodelToClose, toViewModel, false)
        {
            this.TabsObject = new TabsObject (tabsIndex);
        }
        #endregion
    }
}
