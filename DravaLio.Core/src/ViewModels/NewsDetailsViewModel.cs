/*
 * Loads one news article by id and exposes it for binding: title, summary, HTML body, a copy of
 * the body without image tags, a footer and a downloaded header image. Init stores the id, and
 * OnCreate starts LoadNewsDetails. That method awaits the text first and the image second, because
 * the image step reads the model the text step saved. Bound text is set through RunOnMainThread,
 * and every setter skips equal values, so change events fire only on real changes. API errors in
 * either step pass the whole load to HandleApiException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using DravaLio.DataAccess;

using IO.Swagger.Client;
using IO.Swagger.Model;

using Galnolio.MvvmCross.Logger;

using MvvmCross.Core.Navigation;

namespace DravaLio.Core.ViewModels
{
    public class NewsDetailsViewModel : DravaLioBaseViewModel
    {
        private readonly INewsRepository newsRepository;
        private readonly IImageRepository imageRepository;
        private readonly IScreenInformation screenInformation;

        /// <summary>
        /// Set by LoadDetails and read by LoadNewsImage. It stays null when the repository returns
        /// nothing, and then the image step hides the image.
        /// </summary>
        private NewsDetailsModel newsDetailsModel;
        private int newsId;
        private string token;
        private string newsDetailsTitle;
        private string newsDetailsSummary;
        private string newsDetailsPageContent;
        private string newsDetailsPageContentWithoutImage;
        private string newsDetailsFooter;
        private Stream imageStream;
        private bool isImageVisible;

        public string Token
        {
            get
            {
                return token;
            }
            set
            {
                if (string.Equals(this.token, value))
                {
                    return;
                }

                this.token = value;
                this.RaisePropertyChanged("Token");
            }
        }

        public string NewsDetailsTitle
        {
            get
            {
                return newsDetailsTitle;
            }
            set
            {
                if (string.Equals(this.newsDetailsTitle, value))
                {
                    return;
                }

                this.newsDetailsTitle = value;
                this.RaisePropertyChanged("NewsDetailsTitle");
            }
        }

        public string NewsDetailsSummary
        {
            get
            {
                return newsDetailsSummary;
            }
            set
            {
                if (string.Equals(this.newsDetailsSummary, value))
                {
                    return;
                }

                this.newsDetailsSummary = value;
                this.RaisePropertyChanged("NewsDetailsSummary");
            }
        }

        public string NewsDetailsPageContent
        {
            get
            {
                return newsDetailsPageContent;
            }
            set
            {
                if (string.Equals(this.newsDetailsPageContent, value))
                {
                    return;
                }

                this.newsDetailsPageContent = value;
                this.RaisePropertyChanged("NewsDetailsPageContent");
            }
        }

        public string NewsDetailsPageContentWithoutImage
        {
            get
            {
                return this.newsDetailsPageContentWithoutImage;
            }
            set
            {
                if (string.Equals(this.newsDetailsPageContentWithoutImage, value))
                {
                    return;
                }

                this.newsDetailsPageContentWithoutImage = value;
                this.RaisePropertyChanged("NewsDetailsPageContentWithoutImage");
            }
        }

        public string NewsDetailsFooter
        {
            get
            {
                return newsDetailsFooter;
            }
            set
            {
                if (string.Equals(this.newsDetailsFooter, value))
                {
                    return;
                }

                this.newsDetailsFooter = value;
                this.RaisePropertyChanged("NewsDetailsFooter");
            }
        }

        public Stream ImageStream
        {
            get
            {
                return this.imageStream;
            }
            set
            {
                // This is a reference comparison, so a new stream with the same bytes still raises
                // the change event.
                if (this.imageStream == value)
                {
                    return;
                }

                this.imageStream = value;
                this.RaisePropertyChanged("ImageStream");
            }
        }

        public bool IsImageVisible
        {
            get
            {
                return this.isImageVisible;
            }
            set
            {
                if (this.isImageVisible == value)
                {
                    return;
                }

                this.isImageVisible = value;
                this.RaisePropertyChanged("IsImageVisible");
            }
        }



        public NewsDetailsViewModel(IMvxNavigationService navigationService, INewsRepository newsRepository, IImageRepository imageRepository, IScreenInformation screenInformation)
            : base(navigationService)
        {
            this.newsRepository = newsRepository;
            this.imageRepository = imageRepository;
            this.screenInformation = screenInformation;
        }

        /// <summary>
        /// Stores the id that LoadDetails requests; it must be set before the load starts.
        /// </summary>
        public void Init (int newsId)
        {
            this.newsId = newsId;
        }

        public override void OnCreate()
        {
            base.OnCreate();

            RunInAsync(this.LoadNewsDetails);
        }

        /// <summary>
        /// Order matters: LoadNewsImage reads newsDetailsModel, which only LoadDetails assigns, so
        /// running it first would always hide the image.
        /// </summary>
        private async Task LoadNewsDetails()
        {
            await this.LoadDetails();
            await this.LoadNewsImage();
        }

        private async Task LoadDetails()
        {
            // Progress covers only the text request. The finally block hides it on success, on a
            // null model and after every caught error.
            this.ProgressView.Show();

            try
            {
                newsDetailsModel = await this.newsRepository.GetNewsDetails(this.newsId);

                if (this.newsDetailsModel != null)
                {
                    // The token is taken from the repository right after the details call, and
                    // only when a model came back. It is set off the main thread, unlike the text
                    // values below.
                    Token = this.newsRepository.SharePointAccessToken;

                    // The img pattern needs whitespace after '<img', ignores case and also takes a
                    // following '</img>'. So '<IMG src="a"></img>' is dropped whole, while a bare
                    // '<img>' stays.
                    RunOnMainThread(() =>
                    {
                        this.NewsDetailsTitle = this.newsDetailsModel.Title;
                        this.NewsDetailsSummary = this.newsDetailsModel.Summary;
                        this.NewsDetailsPageContent = this.newsDetailsModel.PageContent;

                        var publishText = string.Format("Published By: {0}", this.newsDetailsModel.AuthorName);
                        // InitialPublishDate is nullable; a missing date leaves the date line empty.
                        var dateText = (newsDetailsModel.InitialPublishDate?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
                        // For author 'A' the footer is 'Published By: A<br>' followed by the date
                        // as a two-digit day, a two-digit month and a four-digit year. The
                        // invariant culture keeps the '/' separators as written.
                        this.NewsDetailsFooter = string.Format("{0}<br>{1}", publishText, dateText);

                        // Remove the img tag from the html
                        this.NewsDetailsPageContentWithoutImage = Regex.Replace(
                            this.newsDetailsModel.PageContent,
                            "<img\\s[^>]*>(?:\\s*?</img>)?",
                            "",
                            RegexOptions.IgnoreCase);
                    });
                }
            }
            catch (ApiException apiException)
            {
                // The retry action passed is LoadNewsDetails, which covers the text and image
                // steps together. ApiExceptionHandler runs only when HandleApiException returns
                // true.
                var handlingResult = await HandleApiException(apiException, null, LoadNewsDetails);

                if (handlingResult)
                {
                    this.ApiExceptionHandler(apiException);
                }
            }
            catch (Exception exception)
            {
                this.ExceptionHandler(exception);
            }
            finally
            {
                this.ProgressView.Hide();
            }
        }

        private async Task LoadNewsImage()
        {
            // Declared before try so the catch blocks can log the url, source html and title
            // reached so far; each one stays empty when the failure comes earlier.
            var html = string.Empty;
            var url = string.Empty;
            var newsTitle = string.Empty;

            try
            {
                if (newsDetailsModel != null)
                {
                    // The image is shown only when HasImage is present and true. A null model, a
                    // missing flag or a false flag all fall through to hiding it.
                    if (newsDetailsModel.HasImage.HasValue)
                    {
                        if (newsDetailsModel.HasImage.Value)
                        {
                            html = newsDetailsModel.RollUpImage;

                            // Extract the img uri from the html string
                            var match = Regex.Match(html, "<img.+?src=[\"'](.+?)[\"'].+?>", RegexOptions.IgnoreCase);
                            // The lazy pattern needs text between '<img' and src, and more text
                            // after the closing quote. So '<img alt="" src="pics/a.jpg" />' gives
                            // 'pics/a.jpg'. With no match the group is empty, and url becomes the
                            // base address alone. A null RollUpImage makes Regex.Match throw, and
                            // the general catch handles that.
                            var imgSrc = match.Groups[1].Value;

                            // The source is appended unchanged to the fixed portal base, so
                            // 'pics/a.jpg' becomes the base followed by 'pics/a.jpg'.
                            url = string.Format("{0}{1}", "https://portal.intranet.example/", imgSrc);
                            newsTitle = this.newsDetailsModel.Title;

                            // The stream is assigned on the calling thread; only the visibility
                            // flag goes through the main thread.
                            this.ImageStream = await this.imageRepository.DownloadImage(url);

                            RunOnMainThread(() =>
                            {
                                this.IsImageVisible = true;
                            });

                            return;
                        }
                    }
                }

                RunOnMainThread(() =>
                {
                    this.IsImageVisible = false;
                });
            }
            catch (ApiException apiException)
            {
                // As in LoadDetails, the whole load is passed as the retry action.
                var handlingResult = await HandleApiException(apiException, null, LoadNewsDetails);

                if (handlingResult)
                {
                    this.ApiExceptionHandler(apiException);
                }
            }
            catch (HttpRequestException httpRequestException)
            {
                // Network failures and timeouts are only logged, together with the url, html and
                // title; IsImageVisible keeps its previous value.
                Logger.Instance.Error(string.Format("{0}\n\nUrl: {1}\nHtml: {2}\nNews title: {3}", httpRequestException.ToString(), url, html, newsTitle));
            }
            catch (TaskCanceledException taskCanceledException)
            {
                Logger.Instance.Error(string.Format("{0}\n\nUrl: {1}\nHtml: {2}\nNews title: {3}", taskCanceledException.ToString(), url, html, newsTitle));
            }
            catch (Exception exception)
            {
                this.ExceptionHandler(exception);
            }
        }
    }
}
