/*
 * Shows the intranet news list. LoadNews asks INewsRepository for news, wraps each
 * NewsListItemModel in a NewsCell and exposes the cells through the bound News collection. The
 * first load after OnCreate runs under the full progress view. A refresh through RefreshCommand
 * shows only the refreshing indicator and passes refresh=true to the repository. Selecting a cell
 * opens NewsDetailsViewModel for that cell's NewsId.
 */
namespace DravaLio.Core.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using DataAccess;
    using Galnolio.MvvmCross.Logger;
    using MvvmCross.Core.Navigation;
    using MvvmCross.Core.ViewModels;
    using IO.Swagger.Client;
    using System.Collections.ObjectModel;
    using IO.Swagger.Model;
    using Newtonsoft.Json;
    using Models;
    using System.Windows.Input;
    using Enumerations;
    public class IntranetNewsViewModel : DravaLioBaseViewModel
    {
        #region Fields

        private INewsRepository newsRepository;

        /// <summary>
        /// Null until the first LoadNews call replaces it with a new collection.
        /// </summary>
        private ObservableCollection<NewsCell> news;

        private bool isRefreshingVisible;

        #endregion

        #region Constructors

        public IntranetNewsViewModel(
            IMvxNavigationService navigationService, 
            INewsRepository newsRepository)
            : base(navigationService)
        {
            this.newsRepository = newsRepository;
        }
        #endregion

        #region Properties

        public ObservableCollection<NewsCell> News
        {
            get
            {
                return this.news;
            }

            set
            {
                // Collections compare by reference here, so each new collection from LoadNews
                // raises PropertyChanged, including an empty one.
                if (Equals(this.news, value))
                {
                    return;
                }

                this.news = value;
                this.RaisePropertyChanged("News");
            }
        }

        public bool IsRefreshingVisible
        {
            get
            {
                return this.isRefreshingVisible;
            }

            set
            {
                if (this.isRefreshingVisible == value)
                {
                    return;
                }

                this.isRefreshingVisible = value;
                this.RaisePropertyChanged("IsRefreshingVisible");
            }
        }

        ICommand selectedNewsCommand;
        public ICommand SelectedNewsCommand
        {
            get
            {
                return this.selectedNewsCommand = this.selectedNewsCommand ?? new MvxCommand<NewsCell>(newsCell =>
                {
                    // The anonymous object's property name newsId becomes the parameter key handed
                    // to NewsDetailsViewModel, and the id is read from the tapped cell.
                    this.ShowViewModel<NewsDetailsViewModel>(new { newsId = newsCell.NewsId.Value });
                });
            }
        }


        ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                // Cached like the other commands, so the view binds to one instance.
                return refreshCommand = refreshCommand ?? new MvxCommand(this.OnRefresh);
            }
        }
        #endregion

        #region Life cycle

        public override void OnCreate()
        {
            base.OnCreate();

            RunInAsync(this.LoadData);
        }

        #endregion

        #region Private Methods

        private void OnRefresh()
        {
            RunInAsync(this.LoadFreshData);
        }

        /// <summary>
        /// LoadNews catches its own exceptions, so Hide is also reached after a caught failure.
        /// </summary>
        private async Task LoadData()
        {
            this.ProgressView.Show();
            await this.LoadNews();
            this.ProgressView.Hide();

        }

        private async Task LoadFreshData()
        {
            // The indicator is turned on before the request and off after it, with the same
            // catch-inside-LoadNews reasoning as LoadData.
            this.IsRefreshingVisible = true;
            await this.LoadNews(true);
            this.IsRefreshingVisible = false;
        }

        private async Task LoadNews(bool refresh = false)
        {
            try
            {
                // A new empty collection replaces the list before the request, so the list is
                // blank while loading and stays empty on failure or an empty response.
                // Items go to this load's own collection, so overlapping loads never add to the
                // same list.
                var news = this.News = new ObservableCollection<NewsCell>();
                // The refresh flag is false for the initial load and true only on the path through
                // RefreshCommand.
                var response = await this.newsRepository.GetNews(refresh);
                if (response != null && response.Count > 0)
                {
                    // Cells are added on the main thread because the collection is bound to the
                    // list and raises CollectionChanged on each Add.
                    this.RunOnMainThread(() =>
                    {

                        foreach (NewsListItemModel newsItem in response)
                        {
                            news.Add(new NewsCell(newsItem));

                        }
                    });
                }

            }
            catch (ApiException ex)
            {
                // The retry repeats the load with the same refresh value it was first called with.
                bool needToHandle = await HandleApiException(ex, null, async () =>
                {
                    await LoadNews(refresh);
                });
                if (needToHandle)
                {
                    ApiExceptionHandler(ex);
                }
            }
            catch (Exception ex)
            {
                this.ExceptionHandler(ex);
            }
        }
        #endregion
    }
}
