/*
 * Loads the app catalog for the store type reported by the store service and shows it as a
 * bindable list. OnCreate starts the load in the background behind the progress view. A
 * successful, non-empty response replaces Content with one header image cell followed by one cell
 * per catalog entry. Selecting an entry cell asks the store service to open that entry's store
 * URL.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLio.Core.Models;
using DravaLio.DataAccess;
using IO.Swagger.Client;
using IO.Swagger.Model;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;

namespace DravaLio.Core.ViewModels
{
    public class AppCatalogViewModel : DravaLioBaseViewModel
	{
		private const string imageResourceName = "icon_app_catalog";
		private readonly IStoreService storeService;
		private readonly IAppCatalogRepository appCatalogRepository;


		private ObservableCollection<object> content;
		private ICommand appSelectedCommand;

		public ObservableCollection<object> Content
		{
			get { return content; }
			set
			{
				if (Equals(content, value))
					return;

				content = value;
				RaisePropertyChanged(() => Content);
			}
		}

		public ICommand AppSelectedCommand
		{
			get
			{
				// The command is created on first access and cached. Only AppCatalogCell items
				// open the store; the ImageCell header and any other object passed in are ignored.
				return appSelectedCommand ?? (appSelectedCommand = new MvxCommand<object>(cell =>
				{
					if (cell is AppCatalogCell)
						storeService.OpenApplication(((AppCatalogCell)cell).AppCatalogStoreUrl);
				}));
			}
		}




		public AppCatalogViewModel(IMvxNavigationService navigationService, IStoreService storeService, IAppCatalogRepository appCatalogRepository) : base(navigationService)
		{
			this.storeService = storeService;
			this.appCatalogRepository = appCatalogRepository;
		}

		public override void OnCreate()
		{
			base.OnCreate();
			RunInAsync(LoadContent);
		}

		private async Task LoadContent()
		{
			ProgressView.Show();
			await LoadAppCatalog();
			ProgressView.Hide();
		}

		private async Task LoadAppCatalog()
		{
			try
			{
				var response = await appCatalogRepository.GetAppCatalog(storeService.StoreType);
				// A null or empty response leaves Content as it was, so an earlier list is not
				// cleared.
				if (response != null && response.Count > 0)
				{
					InvokeOnMainThread(() =>
					{
						// A new collection replaces Content, so bindings get one property change;
						// the header image always comes first, then one AppCatalogCell per item in
						// response order.
						Content = new ObservableCollection<object>();
						Content.Add(new ImageCell(imageResourceName));
						foreach (var item in response)
						{
							Content.Add(new AppCatalogCell(item, Translator));
						}
					});
				}
			}
			catch (ApiException apiEx)
			{
				// The lambda lets HandleApiException re-run this whole load. ApiExceptionHandler
				// runs only when HandleApiException returns true.
				if (await HandleApiException(apiEx, null, () => LoadAppCatalog()))
				{
					ApiExceptionHandler(apiEx);
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
		}
	}
}
