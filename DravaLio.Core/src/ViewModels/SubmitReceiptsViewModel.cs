/*
 * Collects receipt images from the camera or the photo library, keeps them in SelectedImages and
 * in local storage through IReceiptsRepository, and uploads them. OnCreate shows the instruction
 * panel and reloads any receipts saved earlier. IsCameraIconSelected, set by the camera and
 * gallery commands, decides which source AddReceiptsCommand uses. Each picked image must pass a
 * permission check, is then added to SelectedImages on the main thread, and is saved locally under
 * a numbered name. Upload and remove both end by clearing the list, showing the instruction panel
 * again and deleting the stored receipts, and three more commands open external scanner apps
 * through IStoreService.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using System.IO;
using MvvmCross.Plugins.PictureChooser;
using IO.Swagger.Client;
using DravaLio.DataAccess;
using System.Net.Http;
using DravaLio.DataAccess.Models;

namespace DravaLio.Core.ViewModels
{
	public class SubmitReceiptsViewModel : DravaLioBaseViewModel
	{
		private bool isReceiptsInstructionPanelVisible;
		private bool isCameraIconSelected;
		/// <summary>
		/// Maximum size in pixels passed to the picture chooser for both camera and library images,
		/// together with a quality of 90.
		/// </summary>
		private const int maxImageSize = 1024;	
		private IReceiptsRepository receiptRepository;
		private IMvxPictureChooserTask pictureChooser;
		private IStoreService storeService;
		/// <summary>
		/// Mirrors whether SelectedImages is empty. Upload and remove set it to true, and loads and
		/// additions recompute it from the count.
		/// </summary>
		private bool isCollectionCleared;
		/// <summary>
		/// Holds the picked image streams in the order they were added. It is created in OnCreate,
		/// so it is null before that runs.
		/// </summary>
		private ObservableCollection<Stream> selectedImages;

		private ICommand addReceiptsCommand;
		private ICommand cameraSelectedCommand;
		private ICommand gallerySelectedCommand;
		private ICommand removeImagesCommand;
		private ICommand uploadCommand;
		private ICommand openOfficeLens;
		private ICommand openCamScanner;
		private ICommand openEvernoteScannable;

		public bool IsReceiptsInstructionPanelVisible
		{
			get
			{
				return isReceiptsInstructionPanelVisible;
			}
			set
			{
				if (isReceiptsInstructionPanelVisible == value)
				{
					return;
				}

				isReceiptsInstructionPanelVisible = value;
				RaisePropertyChanged("IsReceiptsInstructionPanelVisible");
			}
		}

		public bool IsCameraIconSelected
		{
			get 
			{ 
				return isCameraIconSelected; 
			}
			set
			{
				if (isCameraIconSelected == value)
				{
					return;
				}

				// Change notices go out for AddReceiptsCommand as well as for this flag, since
				// OnReceipts reads the flag to choose between camera and library.
				isCameraIconSelected = value;

				RaisePropertyChanged("AddReceiptsCommand");
				RaisePropertyChanged("IsCameraIconSelected");
				RaisePropertyChanged(() => IsCameraIconSelected);
			}
		}

		public bool IsCollectionCleared
		{ 
			get { return isCollectionCleared; }
			set
			{
				if (isCollectionCleared == value)
				{
					return;
				}

				isCollectionCleared = value;
				RaisePropertyChanged("IsCollectionCleared");
			}
		}

		public ObservableCollection<Stream> SelectedImages
		{
			get
			{
				return selectedImages;
			}
			set 
			{ 
				if (Equals(selectedImages, value))
				{
					return;
				}

				selectedImages = value;
				RaisePropertyChanged("SelectedImages");
			}
		}

		public ICommand AddReceiptsCommand
		{
			get
			{
				return addReceiptsCommand ?? (addReceiptsCommand = new MvxCommand(OnReceipts));
			}
		}

		public ICommand CameraSelectedCommand
		{ 
			get 
			{
				return cameraSelectedCommand ?? (cameraSelectedCommand = new MvxCommand(OnCameraSelected));
			}
		}

		public ICommand GallerySelectedCommand
		{
			get
			{
				return gallerySelectedCommand ?? (gallerySelectedCommand = new MvxCommand(OnGallerySelected));
			}
		}

		public ICommand RemoveImagesCommand
		{
			get
			{
				return removeImagesCommand ?? (removeImagesCommand = new MvxCommand(() => RunInAsync<Task>(OnRemove)));
			}
		}

		public ICommand UploadCommand
		{
			get 
			{
				return uploadCommand ?? (uploadCommand = new MvxCommand(() => RunInAsync<Task>(OnUpload)));
			}
		}

		public ICommand OpenOfficeLens
		{
			get 
			{
				return openOfficeLens ?? (openOfficeLens = new MvxCommand(OnOfficeLens));
			}
		}

		public ICommand OpenCamScanner
		{
			get
			{
				return openCamScanner ?? (openCamScanner = new MvxCommand(OnCamScanner));
			}
		}

		public ICommand OpenEvernoteScannable
		{ 
			get
			{
				return openEvernoteScannable?? (openEvernoteScannable = new MvxCommand(OnEvernoteScannable));
			}
		}

		public SubmitReceiptsViewModel(IMvxNavigationService navigationService, 
			IMvxPictureChooserTask pictureChooser, 
			IStoreService storeService,
			IReceiptsRepository receiptRepository)
			: base(navigationService)
		{
			this.pictureChooser = pictureChooser;
			this.storeService = storeService;
			this.receiptRepository = receiptRepository;
		}

		/// <summary>
		/// The list must exist before LoadImages starts, because LoadImages adds to it. The panel
		/// starts visible and is hidden only if stored receipts are found.
		/// </summary>
		public override void OnCreate()
		{
			base.OnCreate();

			IsCameraIconSelected = false;
			IsReceiptsInstructionPanelVisible = true;
			SelectedImages = new ObservableCollection<Stream>();
			RunInAsync<Task>(LoadImages);
		}

		/// <summary>
		/// As an async void command target nothing awaits this method, so no caller sees its
		/// exceptions; this catch is where failures from either picture path get handled.
		/// </summary>
		private async void OnReceipts()
		{
			try
			{
				if (IsCameraIconSelected)
				{
					await OnTakeAvatarPhotoFromCamera();
				}
				else
				{
					await OnTakeAvatarPhotoFromGallery();
				}
			}
			catch (Exception e)
			{
				ExceptionHandler(e);
			}
		}

		private void OnCameraSelected()
		{
			IsCameraIconSelected = true;
		}

		private void OnGallerySelected()
		{
			IsCameraIconSelected = false;
		}

		/// <summary>
		/// The screen is cleared before the stored receipts are deleted. If DeleteReceipts then
		/// fails, the list is already empty while the stored receipts remain, and the next
		/// LoadImages brings them back.
		/// </summary>
		private async Task OnRemove()
		{
			ProgressView.Show();

			try
			{
				IsReceiptsInstructionPanelVisible = true;
				SelectedImages.Clear();
				IsCollectionCleared = true;
				await receiptRepository.DeleteReceipts();
			}
			catch (Exception e)
			{
				ExceptionHandler(e);
			}
			finally
			{
				ProgressView.Hide();
			}
		}

		private async Task OnUpload()
		{
			try
			{
				ProgressView.Show();
				// The list is copied first so the Clear below cannot change what SendReceipts was
				// given. Local state is cleared only after SendReceipts returns, so a failed
				// upload keeps the images for another try.
				var receipts = new List<Stream>(SelectedImages);
				await receiptRepository.SendReceipts(receipts);
				IsReceiptsInstructionPanelVisible = true;
				SelectedImages.Clear();
				IsCollectionCleared = true;
				await receiptRepository.DeleteReceipts();
			}
			catch (ApiException ex)
			{
				// OnUpload itself is handed to HandleApiException. When that call returns true,
				// the message shown is the first message under the first ModelState key in
				// enumeration order; msg stays null when the error has no ModelState entries.
				if (await HandleApiException(ex, null, OnUpload))
				{
					string msg = null;
					var errors = ParseApiExceptionContent(ex.ErrorContent);
					if (errors?.ModelState != null && errors.ModelState.Keys.Count > 0)
					{
						var key = errors.ModelState.Keys.First();
						msg = errors.ModelState[key].FirstOrDefault();
					}

					ShowErrorMessageIfNeeded(msg, errors, ex);
				}
			}
			catch (HttpRequestException)
			{
				// An HttpRequestException from the upload or the delete shows the no-connection
				// message instead of going to the general handler.
				ShowNoInternetConnectionMessage();
			}
			catch (Exception e)
			{
				ExceptionHandler(e);
			}
			finally
			{
				ProgressView.Hide();
			}
		}

		private void OnOfficeLens()
		{
			// Each of the three scanner commands only asks IStoreService to open the named app;
			// this view model takes nothing back from it.
			storeService.OpenApplication(ExternalAppName.OfficeLens);
		}

		private void OnCamScanner()
		{
			storeService.OpenApplication(ExternalAppName.CamScanner);
		}

		private void OnEvernoteScannable()
		{
			storeService.OpenApplication(ExternalAppName.EvernoteScannable);
		}

		/// <summary>
		/// Runs from OnCreate. When the repository returns null or an empty list, the screen keeps
		/// its empty state with the instruction panel showing.
		/// </summary>
		private async Task LoadImages()
		{
			ProgressView.Show();

			try
			{
				var images = await receiptRepository.GetReceipts();
				if (images != null && images.Count > 0)
				{
					// All stored streams are added in one main-thread call. IsCollectionCleared
					// then becomes false, since at least one image was added.
					InvokeOnMainThread(() =>
					{
						foreach(var image in images)
						{
							SelectedImages.Add(image);
						}

						IsCollectionCleared = SelectedImages.Count == 0;
					});

					IsReceiptsInstructionPanelVisible = false;
				}					
			}
			catch (Exception e)
			{
				ExceptionHandler(e);
			}
			finally
			{
				ProgressView.Hide();
			}
		}

		/// <summary>
		/// A refused permission, or a null stream from the chooser, ends the method with no change.
		/// Otherwise the stream is both added to the list and saved locally.
		/// </summary>
		private async Task OnTakeAvatarPhotoFromCamera()
		{
			if (await CheckCameraPermission())
			{
				var stream = await TakePhoto(maxImageSize);
				if (stream != null)
				{
					InvokeOnMainThread(() =>
					{
						SelectedImages.Add(stream);
						IsReceiptsInstructionPanelVisible = false;
					});

					SavePhotoLocally(stream);
				}
			}
		}

		/// <summary>
		/// Follows the same steps as the camera path, but uses the library chooser and needs only
		/// the storage permission.
		/// </summary>
		private async Task OnTakeAvatarPhotoFromGallery()
		{
			if (await CheckGalleryPermission())
			{
				var stream = await UploadPhoto(maxImageSize);
				if (stream != null)
				{
					InvokeOnMainThread(() =>
					{
						SelectedImages.Add(stream);
						IsReceiptsInstructionPanelVisible = false;
					});

					SavePhotoLocally(stream);
				}
			}
		}

		/// <summary>
		/// The name comes from the current SelectedImages count, so with three images in the list
		/// the receipt is saved as receipt3. After a clear, the numbering starts again from the
		/// size of the new list.
		/// </summary>
		private void SavePhotoLocally(Stream stream)
		{
			receiptRepository.SaveReceipt($"receipt{SelectedImages.Count.ToString()}", stream);
			IsCollectionCleared = SelectedImages.Count == 0;
		}

		private async Task<Stream> TakePhoto(int maxDimension)
		{
			// 90 is the percent quality passed to the picture chooser. The method returns whatever
			// stream the chooser gives back, or null.
			return await pictureChooser.TakePicture(maxDimension, 90);
		}

		private async Task<Stream> UploadPhoto(int maxDimension)
		{
			return await pictureChooser.ChoosePictureFromLibraryAsync(maxDimension, 90);
		}

		/// <summary>
		/// Checks camera access first and then storage, requesting each only when it is not already
		/// granted. The method returns false only when a request result contains that permission
		/// with a status other than Granted, so a result without the entry counts as allowed.
		/// </summary>
		private async Task<bool> CheckCameraPermission()
		{
			var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);
			if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
			{
				var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Camera });
				if (results.ContainsKey(Plugin.Permissions.Abstractions.Permission.Camera) && results[Plugin.Permissions.Abstractions.Permission.Camera] != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
				{
					return false;
				}
			}

			status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Storage);
			if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
			{
				var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Storage });
				if (results.ContainsKey(Plugin.Permissions.Abstractions.Permission.Storage) && results[Plugin.Permissions.Abstractions.Permission.Storage] != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Applies the same rule as CheckCameraPermission, but for storage alone.
		/// </summary>
		private async Task<bool> CheckGalleryPermission()
		{
			var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Storage);
			if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
			{
				var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Storage });
				if (results.ContainsKey(Plugin.Permissions.Abstractions.Permission.Storage) && results[Plugin.Permissions.Abstractions.Permission.Storage] != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
				{
					return false;
				}
			}

			return true;
		}
	}
}
