/*
 * Shows the signed-in user's name and signs the user out. OnCreate loads the profile, reusing the
 * one cached in ViewState.UserProfile and fetching from IProfileRepository only when nothing is
 * cached. Sign-out unregisters push notifications on the main thread, unregisters the device on
 * the server, and clears the local repositories and ViewState. It then opens the login screen,
 * closes this view model and publishes CloseMessage.
 */
using DravaLio.Core.Messages;
using DravaLio.Core.Services;
using DravaLio.DataAccess;
using IO.Swagger.Model;
using Galnolio.MvvmCross.Core;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DravaLio.Core.ViewModels
{
	public class UserProfileViewModel : DravaLioBaseViewModel
	{
		private IProfileRepository profileRepository;
		private IAccountRepository accountRepository;
		private IImageRepository imageRepository;
		private IReceiptsRepository receiptRepository;
		private IMeetingRepository meetingRepository;
		private INewsRepository newsRepository;

		private INotificationHub notificationHub;
		private IDeviceInformation deviceInformation;
		private IMvxMessenger messenger;

		private ProfileModel profile;
		private ICommand signOutCommand;

		public ProfileModel Profile
		{
			get 
			{ 
				return profile;
			}
			set
			{
				if (Equals(profile, value))
				{
					return;
				}

				// Name is derived from Profile, so its change notice is raised along with
				// Profile's.
				profile = value;
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Profile");
			}
		}

		public string Name
		{ 
			get
			{
				// Empty until LoadProfile has set Profile.
				return Profile == null ? string.Empty : string.Format("{0} {1}", Profile.FirstName, Profile.Surname);
			}
		}

		public ICommand SignOutCommand
		{
			get
			{
				return signOutCommand ?? (signOutCommand = new MvxCommand(() => RunInAsync<Task>(OnSignOut)));
			}
		}

		public UserProfileViewModel(IMvxNavigationService navigationService, IProfileRepository profileRepository,
			IAccountRepository accountRepository, IImageRepository imageRepository,
			IReceiptsRepository receiptRepository,
			IMeetingRepository meetingRepository, INewsRepository newsRepository,
			INotificationHub notificationHub, IDeviceInformation deviceInformation,
									IMvxMessenger messenger)
			: base(navigationService)
		{
			this.profileRepository = profileRepository;
			this.accountRepository = accountRepository;
			this.imageRepository = imageRepository;
			this.receiptRepository = receiptRepository;
			this.meetingRepository = meetingRepository;
			this.newsRepository = newsRepository;
			this.notificationHub = notificationHub;
			this.deviceInformation = deviceInformation;
			this.messenger = messenger;
		}

		public override void OnCreate()
		{
			base.OnCreate();

			RunInAsync<Task>(LoadContent);
		}

		private async Task OnSignOut()
		{
			try
			{
				// UnregisterDevice and CleanRepositories catch their own exceptions, so a failure
				// in either still lets sign-out reach the login screen.
				RunOnMainThread(() => notificationHub.Unregister());

				await UnregisterDevice();
				await CleanRepositories();

				ViewState.Clean();

				NavigationService.Navigate<LoginViewModel>();
				Close(this);
				messenger.Publish(new CloseMessage(this));
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
		}

		/// <summary>
		/// LoadProfile catches its own exceptions, so Hide is still reached after a failed load.
		/// </summary>
		private async Task LoadContent()
		{
			ProgressView.Show();

			await LoadProfile();

			ProgressView.Hide();
		}

		private async Task LoadProfile()
		{
			try
			{
				// The profile is fetched only when nothing is cached. A fetch that returns null
				// leaves Profile unset, and Name stays empty.
				if (ViewState.UserProfile == null)
				{
					ViewState.UserProfile = await profileRepository.GetProfile();
				}

				if (ViewState.UserProfile != null)
				{
					RunOnMainThread(() => { Profile = ViewState.UserProfile; });
				}
			}
			catch (IO.Swagger.Client.ApiException ex)
			{
				if (await HandleApiException(ex, null, LoadProfile))
				{
					ApiExceptionHandler(ex);
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
		}

		private async Task UnregisterDevice()
		{
			try
			{
				await accountRepository.UnregisterDevice(deviceInformation.ID);
			}
			catch (IO.Swagger.Client.ApiException ex)
			{
				// A 404 is dropped with no message, and sign-out goes on. Any other API error goes
				// to HandleApiException with this method passed in.
				if (ex.ErrorCode != 404)	// Not found
				{
					if (await HandleApiException(ex, null, UnregisterDevice))
					{
						ApiExceptionHandler(ex);
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
		}

		private async Task CleanRepositories()
		{
			// All the clean calls share one try block, so an exception from one skips the calls
			// after it, while sign-out still continues.
			try
			{
				accountRepository.Clean();
				meetingRepository.Clean();
				newsRepository.Clean();
				await receiptRepository.DeleteReceipts();
				imageRepository.Clean();
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
		}
	}
}
