/*
 * Zeroes one layout id and nulls one styleable array in the libraries' Resource classes, then
 * checks that UpdateIdValues copies the app's own values back into both.
 */
using Xunit;

namespace BrivaRix.Tests.Android
{
    public class ResourceTests
    {
        [Fact]
        public void UpdateIdValuesGivesTheLibrariesTheAppsAaptIds()
        {
            Browser.Ng.Android.Resource.Layout.browser_dialog = 0;
            global::Facebook.XA.Resource.Styleable.View = null;

            ZALVETIA.Android.Resource.UpdateIdValues();

            Assert.Equal(ZALVETIA.Android.Resource.Layout.browser_dialog, Browser.Ng.Android.Resource.Layout.browser_dialog);
            Assert.Equal(ZALVETIA.Android.Resource.Styleable.View, global::Facebook.XA.Resource.Styleable.View);
        }
    }
}
