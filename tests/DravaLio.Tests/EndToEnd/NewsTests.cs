/*
 * News tests: the list and its refresh, the details of an item with and without an image or date,
 * and push links that open a news item or a disturbance. Items are added straight to the backend's
 * list, then fetched through a refresh or a push action.
 */
using System;
using System.Linq;
using DravaLio.Core.ViewModels;
using DravaLio.Server;
using DravaLio.Tests.Core;
using Xunit;

namespace DravaLio.Tests.EndToEnd
{
    [Collection("Mvx")]
    public class NewsTests : EndToEnd
    {
        public NewsTests(AppUnderTest app) : base(app) { }

        [Fact]
        public void TheNewsListRefreshesAndAnItemOpensItsDetailsWithTheImage()
        {
            SignIn();
            Do("run SelectedMenuOptionCommand FlyoutMenu#1");
            // The two news items the backend starts with, in the order shown.
            Assert.Equal(new[] { "New canteen opens", "Quarterly results" }, Shown<IntranetNewsViewModel>().News.Select(n => n.NewsTitle));

            // Dated now, the new item heads the list after the refresh.
            App.Server.Backend.News.Add(new News(3, "Summer party", DateTimeOffset.UtcNow, "In the park.", "<p>Friday.</p>", "HR", false, null));
            Do("run RefreshCommand");
            Assert.Equal("Summer party", Shown<IntranetNewsViewModel>().News[0].NewsTitle);

            // The new item took index 0, so index 1 is now the canteen article.
            Do("run SelectedNewsCommand News#1");
            var details = Shown<NewsDetailsViewModel>();
            Assert.Equal("New canteen opens", details.NewsDetailsTitle);
            Assert.Equal("<p>The new canteen opens on Monday.</p>", details.NewsDetailsPageContentWithoutImage);
            // The footer joins the author and the publish date with a <br>.
            Assert.Equal("Published By: Internal Communication<br>02/03/2026", details.NewsDetailsFooter);
            Assert.True(details.IsImageVisible);
            // The image is checked by length against the backend's base64 text, decoded.
            Assert.Equal(Convert.FromBase64String(App.Server.Backend.Images["sites/news/canteen.png"]).Length, details.ImageStream.Length);

            Do("back");
            Assert.NotNull(Shown<IntranetNewsViewModel>());

            // An article with no publish date still shows, with an empty date line.
            App.Server.Backend.News.Add(new News(4, "Draft", null, "Soon.", "<p>Soon.</p>", "HR", false, null));
            Do("push https://portal.example/sites/news/4");
            // With no date, nothing follows the <br>.
            Assert.Equal(("Draft", "Published By: HR<br>"), (Shown<NewsDetailsViewModel>().NewsDetailsTitle, Shown<NewsDetailsViewModel>().NewsDetailsFooter));
        }

        [Fact]
        public void APushLinkOpensTheNewsItemOrTheDisturbanceItNames()
        {
            SignIn();
            Do("push https://portal.example/sites/news/2");
            Assert.Equal("Quarterly results", Shown<NewsDetailsViewModel>().NewsDetailsTitle);

            Do("back");
            Do("push https://portal.example/contactsoffline/3");
            // An offline-contacts link opens the disturbance with its edit button shown.
            Assert.Equal("Printer offline", Shown<OperationalDisturbancesViewModel>().Title);
            Assert.True(Shown<OperationalDisturbancesViewModel>().IsEditVisible);

            Do("back");
            Do("push https://portal.example/contacts/1");
            Assert.Equal("Mail delays", Shown<OperationalDisturbancesViewModel>().Title);
            // A contacts link opens a disturbance read-only.
            Assert.False(Shown<OperationalDisturbancesViewModel>().IsEditVisible);
        }
    }
}
