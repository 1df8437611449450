/*
 * Checks the core's helpers and presentation objects without starting the app: half-hour rounding,
 * camel-case status names, HTML image width adjustment, value converters and list cells.
 * Translated texts come from a TranslatePlugin that reads the DravaLio.Core assembly's "en" texts,
 * so each expected string is compared with what the app's own texts return. Formatting that
 * depends on culture runs inside InCulture, which swaps CurrentCulture for the test and restores
 * it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using DravaLio.Core;
using DravaLio.Core.Converters;
using DravaLio.Core.Extensions;
using DravaLio.Core.Models;
using DravaLio.Core.Utils.HtmlImgAdjustment;
using Galnolio.MvvmCross.TranslatePlugin;
using IO.Swagger.Model;
using Xunit;

namespace DravaLio.Tests.Core
{
    /// <summary>The core's helpers, converters and list cells, with the app's own "en" texts.</summary>
    public class CoreRulesTests
    {
        /// <summary>
        /// A single translator for each test instance, passed to the cells and converters directly.
        /// </summary>
        private readonly TranslatePlugin translator = new TranslatePlugin(new AssemblyName("DravaLio.Core"), "en");

        /// <summary>
        /// Restores the previous culture in finally, so a failing assertion cannot leave another
        /// culture in place for later tests. An empty name gives the invariant culture.
        /// </summary>
        private static void InCulture(string name, Action test)
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try { test(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void DateTimeRounderGoesBackToTheStartOfTheHalfHour()
        {
            // Round truncates down to the half hour: 10:29:59 gives 10:00, 10:30 exactly stays as
            // it is, 23:50 gives 23:30 on the same day, and the Kind is kept.
            Assert.Equal(new DateTime(2021, 3, 5, 10, 0, 0), DateTimeRounder.Round(new DateTime(2021, 3, 5, 10, 29, 59)));
            Assert.Equal(new DateTime(2021, 3, 5, 10, 30, 0), DateTimeRounder.Round(new DateTime(2021, 3, 5, 10, 30, 0)));
            Assert.Equal(new DateTime(2021, 12, 31, 23, 30, 0), DateTimeRounder.Round(new DateTime(2021, 12, 31, 23, 50, 0)));
            Assert.Equal(DateTimeKind.Utc, DateTimeRounder.Round(new DateTime(2021, 3, 5, 10, 10, 0, DateTimeKind.Utc)).Kind);
        }

        [Fact]
        public void StatusNamesSplitAndCasedReadAsTheTextsTheDisturbanceFormComparesThemWith()
        {
            // MenuMeetingRooms is split into words and only its first letter is left upper case,
            // giving Menu meeting rooms. A single letter is upper-cased, and a blank stays as it
            // is.
            Assert.Equal(new[] { "Menu meeting rooms", "A", " " }, Array.ConvertAll(new[] { "MenuMeetingRooms", "a", " " }, text => text.SplitCamelCase().OnlyFirstLetterToUpper()));
            // SolvedWorkaround needs the split and the casing to match its text, while Problem and
            // Solved match their plain enum names.
            Assert.Equal(translator.GetText("NewOfflineOdSolvedWithWorkaround"), ContactInputModel.StatusEnum.SolvedWorkaround.ToString().SplitCamelCase().OnlyFirstLetterToUpper());
            Assert.Equal(translator.GetText("NewOfflineOdProblem"), ContactInputModel.StatusEnum.Problem.ToString());
            Assert.Equal(translator.GetText("NewOfflineOdSolved"), ContactInputModel.StatusEnum.Solved.ToString());
        }

        [Fact]
        public void ImagesWithoutAWidthOrWiderThanTheScreenGetTheFullWidthStyle()
        {
            var document = new HtmlDocument();
            // With a 400 px screen: image a is 800 px wide, b has no style, c has a style with no
            // width, and d is 200 px wide.
            document.Load("<p/><img src=\"a\" style=\"width: 800px; height: 600px;\"><img src=\"b\"><img style=\"border: 0;\" src=\"c\"><img src=\"d\" style=\"width: 200px; height: 9px;\">");

            // The style of a is rewritten in place. Images b and c get a new style attribute
            // inserted first, which in c sits beside its existing style. Image d is narrower than
            // the screen and is left unchanged.
            Assert.Equal("<p/><img src=\"a\" style=\"width: 100%; height: auto;\"><img style =\"width: 100%; height: auto;\" src=\"b\">"
                + "<img style =\"width: 100%; height: auto;\" style=\"border: 0;\" src=\"c\"><img src=\"d\" style=\"width: 200px; height: 9px;\">", document.HtmlWithAdjustedImg(400));
            Assert.Throws<ArgumentNullException>(() => document.Load(null));
        }

        [Fact]
        public void ConvertersTranslateByTheParameterAndShowOnlyNonEmptyText()
        {
            Assert.Equal("Meeting rooms", new TranslateValueConverter().Convert(translator, typeof(string), "MenuMeetingRooms", CultureInfo.InvariantCulture));
            var visible = new DataSetToVisibleConverter();
            // Only null and the empty string are hidden; whitespace counts as text.
            Assert.Equal(new object[] { false, false, true, true }, Array.ConvertAll(new[] { null, "", " ", "x" }, text => visible.Convert(text, typeof(bool), null, null)));
        }

        [Fact]
        public void ListCellsShowTheirDatesAndTranslatedTexts()
        {
            // Each cell line is the date, a space, and the translated status. A missing date or
            // status leaves its side of the space empty.
            var start = new DateTime(2021, 3, 5, 14, 30, 0);
            string Line(DateTime? date, ContactItemModel.StatusEnum? status) =>
                new ContactDisturbanceCell(new ContactItemModel { BreakdownStart = date, Status = status }, translator).DateAndStatus;
            InCulture("", () =>
            {
                Assert.Equal("05/03/2021 14:30 Open issue", Line(start, ContactItemModel.StatusEnum.Openissue));
                Assert.Equal("05/03/2021 14:30 Solved with workaround", Line(start, ContactItemModel.StatusEnum.Solvedwithworkaround));
                Assert.Equal("05/03/2021 14:30 ", Line(start, null));
                Assert.Equal(" Solved", Line(null, ContactItemModel.StatusEnum.Solved));
            });
            // News dates keep their slashes whatever the device's culture.
            InCulture("de-DE", () => Assert.Equal("05/03/2021", new NewsCell(new NewsListItemModel { NewsID = 3, Published = start }).NewsDate));

            var room = new MeetingOfficeRoomModel { Name = "Harbour", Location = "Floor 2", Capacity = 1 };
            var cell = new MeetingRoomCell(translator, room);
            // Capacity 1 gives the singular; 0 and 8 give the plural. The labels follow changes
            // made to the room after the cell was built, so no new cell is needed.
            Assert.Equal(("Floor 2 : Harbour", "1 person", false), (cell.MeetingRoomLabel, cell.PeopleLabel, cell.IsSkypeAvailable));
            room.Capacity = 0;
            Assert.Equal("0 persons", cell.PeopleLabel);
            room.Capacity = 8;
            room.S4BFacilities = true;
            Assert.Equal(("8 persons", true), (cell.PeopleLabel, cell.IsSkypeAvailable));
        }

        [Fact]
        public void AppCatalogCellMoreAndLessSwitchTheExtendedLayout()
        {
            // Executing More twice records a single change and Less records one more, so a
            // notification is raised only when IsLayoutExtended actually changes.
            var cell = new AppCatalogCell(new AppCatalogGetAllItemModel(), translator);
            var changes = new List<string>();
            cell.PropertyChanged += (sender, e) => changes.Add(e.PropertyName + "=" + cell.IsLayoutExtended);

            cell.SelectedMoreCommand.Execute(null);
            cell.SelectedMoreCommand.Execute(null);
            cell.SelectedLessCommand.Execute(null);

            Assert.Equal(new[] { "IsLayoutExtended=True", "IsLayoutExtended=False" }, changes);
        }
    }
}
