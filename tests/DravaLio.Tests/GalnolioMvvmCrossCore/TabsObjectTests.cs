/*
 * Checks how TabsObject keeps an ordered list of tab ids, exposed as TabId joined by underscores,
 * and how PopId and IsCombinedTabs read it.
 */
using Galnolio.MvvmCross.Core;
using Xunit;

namespace DravaLio.Tests.GalnolioMvvmCrossCore
{
    public class TabsObjectTests
    {
        [Fact]
        public void PopIdReadsTheIdsFromTheFrontThenGivesNull()
        {
            var tabs = new TabsObject(2, 5, 0);

            // PopId takes ids from the front. After 2 is removed TabId is "5_0"; once all three
            // are gone TabId is empty and PopId gives null.
            Assert.Equal(2, tabs.PopId());
            Assert.Equal("5_0", tabs.TabId);
            Assert.Equal(5, tabs.PopId());
            Assert.Equal(0, tabs.PopId());
            Assert.Equal(string.Empty, tabs.TabId);
            Assert.Null(tabs.PopId());
        }

        [Fact]
        public void IsCombinedTabsOnlyWhenMoreThanOneIdIsLeft()
        {
            // A string of ids is split on underscores. Only two or more ids count as combined, so
            // one id, an empty string or null do not.
            Assert.True(new TabsObject("1_3").IsCombinedTabs());
            Assert.False(new TabsObject(4).IsCombinedTabs());
            Assert.False(new TabsObject(string.Empty).IsCombinedTabs());
            Assert.False(new TabsObject((string)null).IsCombinedTabs());
        }
    }
}
