/*
 * Checks the culture switching of L10NUtil, with each test body run inside Sample.KeepingCultures.
 * The first test covers switching both thread cultures and ignoring empty text. The second covers
 * moving only the UI culture from Hong Kong to Traditional Chinese.
 */
using System.Threading;
using Xunit;

namespace IAStorUtil.Tests
{
    public class CultureTests
    {
        [Fact]
        public void SwitchToCultureSetsBothCulturesAndEmptyTextLeavesThem()
        {
            Sample.KeepingCultures(() =>
            {
                L10NUtil.SwitchToCulture("fr-FR");
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
                // Empty text changes nothing: both cultures stay fr-FR instead of falling back to
                // another culture.
                L10NUtil.SwitchToCulture("");
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
            });
        }

        [Fact]
        public void ChsHKFixMovesOnlyTheUICultureToTraditionalChinese()
        {
            Sample.KeepingCultures(() =>
            {
                L10NUtil.SwitchToCulture("zh-HK");
                // ChsHKFix changes only the UI culture, so formatting still follows zh-HK while
                // resources are looked up for zh-TW.
                L10NUtil.ChsHKFix();
                Assert.Equal("zh-HK", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("zh-TW", Thread.CurrentThread.CurrentUICulture.Name);
            });
        }
    }
}
