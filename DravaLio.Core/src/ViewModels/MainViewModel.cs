/*
 * Hosts the flyout menu, the signed-in user's header data and the title of the current tab.
 * OnCreate builds the menu, starts clearing the news cache and loading the profile in the
 * background, and opens the home tab. The profile load can insert a receipts entry into the menu.
 * Each OnResume renews the messenger subscriptions for tab-switch and close messages and then acts
 * on a pending push URL kept in ViewState; OnSuspend removes those subscriptions. ChangeMenuTab is
 * the single place where a tab's title is set and its view model is opened, whether the tab comes
 * from the menu, a message or startup.
 */
using DravaLio.Core.Enumerations;
using DravaLio.Core.Messages;
using DravaLio.Core.Models;
using DravaLio.Core.Models.Cells;
using DravaLio.DataAccess;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using IO.Swagger.Client;
using Galnolio.MvvmCross.Logger;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace DravaLio.Core.ViewModels
{
    public class MainViewModel: DravaLioBaseViewModel
    {
        private readonly IProfileRepository profileRepository;
        private readonly INewsRepository newsRepository;
        private readonly IMvxMessenger messenger;

        /// <summary>
        /// Tokens are kept so OnResume and OnSuspend can remove the previous subscription before or
        /// after their work.
        /// </summary>
        private MvxSubscriptionToken showTabMessageSubscriptionToken;
        private MvxSubscriptionToken closeMessageSubscriptionToken;

        private string userImageUrl;
        private string userName;
        private string userEmail;
        private bool isFlyoutMenuVisible;
        private ObservableCollection<MenuCell> flyoutMenu;
        private string title;
        private bool showNotificationRequestPopup;
        private MvxCommand flyoutMenuCommand;
        private ICommand selectedMenuOptionCommand;

        public string UserImageUrl
        {
            get { return userImageUrl; }
            set
            {
                if (string.Equals(userImageUrl, value, StringComparison.InvariantCulture))
                    return;

                SetProperty(ref userImageUrl, value);
            }
        }

        public string UserName
        {
            get { return userName; }
            set
            {
                if (string.Equals(userName, value, StringComparison.InvariantCulture))
                    return;

                SetProperty(ref userName, value);
            }
        }

        public string UserEmail
        {
            get { return userEmail; }
            set
            {
                if (string.Equals(userEmail, value, StringComparison.InvariantCulture))
                    return;

                SetProperty(ref userEmail, value);
            }
        }

        public bool IsFlyoutMenuVisible
        {
            get { return isFlyoutMenuVisible; }
            set
            {
                if (isFlyoutMenuVisible == value)
                    return;

                isFlyoutMenuVisible = value;
                // A change to FlyoutMenuCommand is raised along with the visibility so bindings
                // that read the command pick up the new state as well.
                RaisePropertyChanged(() => FlyoutMenuCommand);
                RaisePropertyChanged(() => IsFlyoutMenuVisible);
            }
        }

        public ObservableCollection<MenuCell> FlyoutMenu
        {
            get { return flyoutMenu; }
            set
            {
                if (Equals(flyoutMenu, value))
                    return;

                SetProperty(ref flyoutMenu, value);
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                if (string.Equals(title, value, StringComparison.InvariantCulture))
                    return;

                SetProperty(ref title, value);
            }
        }

        public bool ShowNotificationRequestPopup
        {
            get { return showNotificationRequestPopup; }
            set
            {
                if (showNotificationRequestPopup == value) 
                    return;

                showNotificationRequestPopup = value;
                RaisePropertyChanged(() => ShowNotificationRequestPopup);
            }
        }

        public IMvxCommand FlyoutMenuCommand
        {
            get
            {
                return flyoutMenuCommand ?? (flyoutMenuCommand = new MvxCommand(() =>
                {
                    // Each execution flips the menu between shown and hidden.
                    IsFlyoutMenuVisible = !IsFlyoutMenuVisible;
                }));
            }
        }

        public ICommand SelectedMenuOptionCommand
        {
            get
            {
                // Expects a non-null MenuCell; its MenuTab decides which screen ChangeMenuTab
                // opens.
                return selectedMenuOptionCommand ?? (selectedMenuOptionCommand = new MvxCommand<MenuCell>((cell) => 
                {
                    ChangeMenuTab(cell.MenuTab);
                }));
            }
        }

        /// <summary>
        /// Runs the same push URL handling that OnResume performs, on demand.
        /// </summary>
        public IMvxCommand NavigateToPushCommand => navigateToPushCommand ?? (navigateToPushCommand = new MvxCommand(NavigateToPush));

        private MvxCommand navigateToPushCommand;

        public MainViewModel(IMvxNavigationService navigationService, IMvxMessenger messenger, IProfileRepository profileRepository, INewsRepository newsRepository)
            : base(navigationService)
        {
            this.profileRepository = profileRepository;
            this.newsRepository = newsRepository;
            this.messenger = messenger;
        }

        /// <summary>
        /// Receives the navigation parameter; the popup flag raises a change only when the value
        /// differs.
        /// </summary>
        public void Init(bool askAboutNotifications)
        {
            ShowNotificationRequestPopup = askAboutNotifications;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // The menu must exist before LoadProfile runs, because LoadProfile inserts into
            // FlyoutMenu.
            GenerateFlyoutMenuList();
            RunInAsync(ClearNewsCache);
            RunInAsync(LoadProfile);

            // Home is opened directly, without waiting for the profile load.
            ChangeMenuTab(MenuTab.MenuHome);
        }

        public override void OnResume()
        {
            base.OnResume();

            // The earlier subscription is dropped first, so repeated resumes do not stack
            // handlers. MvxReference.Strong makes the messenger hold the handler itself rather
            // than weakly.
            if (messenger.HasSubscriptionsFor<ShowTabMessage>() && showTabMessageSubscriptionToken != null)
                messenger.Unsubscribe<ShowTabMessage>(showTabMessageSubscriptionToken);

            showTabMessageSubscriptionToken = messenger.Subscribe<ShowTabMessage>(message =>
            {
                ChangeMenuTab(message.TabToShow);
            }, MvxReference.Strong);

            if (messenger.HasSubscriptionsFor<CloseMessage>() && closeMessageSubscriptionToken != null)
                messenger.Unsubscribe<CloseMessage>(closeMessageSubscriptionToken);

            closeMessageSubscriptionToken = messenger.Subscribe<CloseMessage>(message =>
            {
                Close(this);
            }, MvxReference.Strong);

            // Runs on every resume; because the URL is cleared after handling, a given push URL is
            // acted on at most once.
            NavigateToPush();
        }

        public override void OnSuspend()
        {
            // Mirrors OnResume: both subscriptions are removed before base.OnSuspend, so messages
            // sent while suspended reach no handler here.
            if (messenger.HasSubscriptionsFor<ShowTabMessage>() && showTabMessageSubscriptionToken != null)
                messenger.Unsubscribe<ShowTabMessage>(showTabMessageSubscriptionToken);

            if (messenger.HasSubscriptionsFor<CloseMessage>() && closeMessageSubscriptionToken != null)
                messenger.Unsubscribe<CloseMessage>(closeMessageSubscriptionToken);

            base.OnSuspend();
        }

        private void ChangeMenuTab(MenuTab menuTab)
        {
            InvokeOnMainThread(() => 
            {
                // The setter returns early when the menu is already hidden, so the explicit raise
                // makes sure bindings are told in that case too.
                IsFlyoutMenuVisible = false;
                RaisePropertyChanged(() => IsFlyoutMenuVisible);
            });

            // The title is set before navigation. A tab without a case changes nothing except
            // closing the menu.
            switch (menuTab)
            {
                case MenuTab.MenuHome:
                    Title = Translator.GetText("MainHomeTitle");
                    NavigationService.Navigate<HomeViewModel>();
                    break;

                case MenuTab.MenuIntranetNews:
                    Title = Translator.GetText("MainNewsTitle");
                    NavigationService.Navigate<IntranetNewsViewModel>();
                    break;

                case MenuTab.MenuReceipts:
                    Title = Translator.GetText("MainSubmitReceiptsTitle");
                    NavigationService.Navigate<SubmitReceiptsViewModel>();
                    break;

                case MenuTab.MenuMeetingRooms:
                    Title = Translator.GetText("MainMeetingRoomsTitle");
                    NavigationService.Navigate<MeetingRoomsViewModel>();
                    break;

                case MenuTab.MenuAppCatalog:
                    Title = Translator.GetText("MainAppCatalogTitle");
                    NavigationService.Navigate<AppCatalogViewModel>();
                    break;

                case MenuTab.MenuContact:
                    Title = Translator.GetText("MainContactTitle");
                    NavigationService.Navigate<ContactViewModel>();
                    break;

                case MenuTab.MenuUserProfile:
                    Title = Translator.GetText("MainUserProfileTitle");
                    NavigationService.Navigate<UserProfileViewModel>();
                    break;

                default:
                    break;
            }
        }


        private void GenerateFlyoutMenuList()
        {
            // Six entries in fixed order: Home, News, Meeting Rooms, App Catalog, Contact, User
            // Profile. Receipts is added later by LoadProfile.
            var menu = new ObservableCollection<MenuCell>();

            menu.Add(new MenuCell { IconName = Constants.IconMenuHome, Title = Translator.GetText("MenuHome"), MenuTab = MenuTab.MenuHome });
            menu.Add(new MenuCell { IconName = Constants.IconMenuNews, Title = Translator.GetText("MenuIntranetNews"), MenuTab = MenuTab.MenuIntranetNews });
            menu.Add(new MenuCell { IconName = Constants.IconMenuMeeting, Title = Translator.GetText("MenuMeetingRooms"), MenuTab = MenuTab.MenuMeetingRooms });
            menu.Add(new MenuCell { IconName = Constants.IconMenuAppCatalog, Title = Translator.GetText("MenuAppCatalog"), MenuTab = MenuTab.MenuAppCatalog });
            menu.Add(new MenuCell { IconName = Constants.IconMenuContact, Title = Translator.GetText("MenuContact"), MenuTab = MenuTab.MenuContact });
            menu.Add(new MenuCell { IconName = Constants.IconMenuUserProfile, Title = Translator.GetText("MenuUserProfile"), MenuTab = MenuTab.MenuUserProfile });

            FlyoutMenu = menu;
        }

        private async Task LoadProfile()
        {
            try
            {
                // A profile already cached in ViewState is reused; the repository is asked only
                // when none is cached.
                if (ViewState.UserProfile == null)
                {
                    ViewState.UserProfile = await profileRepository.GetProfile();
                }

                if (ViewState.UserProfile != null)
                {
                    RunOnMainThread(() =>
                    {
                        UserEmail = ViewState.UserProfile.Email;
                        // string.Format turns a null part into empty text, so a null FirstName
                        // gives the surname with a leading space.
                        UserName = string.Format("{0} {1}", ViewState.UserProfile.FirstName, ViewState.UserProfile.Surname);
                        UserImageUrl = ViewState.UserProfile.ImageUrl;

                        // Receipts appears only when CanSubmitReceipts is true; null or false
                        // leaves the six base entries. Inserting at index 2 gives Home, News,
                        // Receipts, Meeting Rooms, App Catalog, Contact, User Profile.
                        if (ViewState.UserProfile.CanSubmitReceipts.HasValue)
                        {
                            if (ViewState.UserProfile.CanSubmitReceipts.Value)
                            {
                                FlyoutMenu.Insert(2, new MenuCell { IconName = Constants.IconMenuReceipts, Title = Translator.GetText("MenuReceipts"), MenuTab = MenuTab.MenuReceipts });
                            }
                        }
                    });
                }
            }
            catch (ApiException apiEx)
            {
                // The lambda lets HandleApiException re-run the profile load. ApiExceptionHandler
                // runs only when HandleApiException returns true.
                if (await HandleApiException(apiEx, null, () => LoadProfile()))
                {
                    ApiExceptionHandler(apiEx);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        private void ClearNewsCache()
        {
            try
            {
                newsRepository.Clean();
            }
            catch (Exception ex)
            {
                // A failure here is only logged and does not go through ExceptionHandler.
                Logger.Instance.Error(ex.ToString());
            }
        }

        private void NavigateToPush()
        {
            try
            {
                // The last two path segments pick the screen and the id. Traced for app/news/42:
                // the segments end in news and 42, so NewsDetailsViewModel opens with newsId 42.
                // contacts passes only the id, and contactsoffline also passes listItemId -1.
                if (!string.IsNullOrEmpty(ViewState.PushUrl))
                {
                    var split = ViewState.PushUrl.Split('/');
                    // At least one slash is needed; a URL of only news gives a single segment and
                    // is logged as missing data.
                    if (split != null && split.Length > 1)
                    {
                        var pushScreen = split[split.Length - 2];
                        // A last segment that is not a number throws here; the catch handles it
                        // and clears the URL as well.
                        var itemId = int.Parse(split[split.Length - 1]);

                        if (pushScreen.Equals("news"))
                            ShowViewModel<NewsDetailsViewModel>(new { newsId = itemId });
                        else if (pushScreen.Equals("contacts"))
                            ShowViewModel<OperationalDisturbancesViewModel>(new { id = itemId });
                        else if (pushScreen.Equals("contactsoffline"))
                            ShowViewModel<OperationalDisturbancesViewModel>(new { id = itemId, listItemId = -1 });
                        else
                            Logger.Instance.Warning($"Unknown push screen: {ViewState.PushUrl}");
                    }
                    else
                    {
                        Logger.Instance.Warning($"Missing data in push url. Url: {ViewState.PushUrl}");
                    }

                    // Cleared after every handled case, including unknown screens and missing
                    // data, so the same URL is not processed again on the next resume.
                    ViewState.PushUrl = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Also cleared on failure, such as a non-numeric id, so a bad URL is not retried
                // on every resume.
                ViewState.PushUrl = string.Empty;
                ExceptionHandler(ex);
            }
        }
    }
}
