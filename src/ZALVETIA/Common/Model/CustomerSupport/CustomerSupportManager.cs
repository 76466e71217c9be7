using Browser.Ng;
using Slots.Common.Config;

namespace ZALVETIA.Common.Model.CustomerSupport
{
    /// <summary>
    /// Opens the customer support page, the address of the setting servers:customer_support_url, in the device's
    /// browser; without the setting nothing is opened.
    /// </summary>
    public class CustomerSupportManager : ICustomerSupportManager
    {
        public const string SupportUrlKey = "servers:customer_support_url";

        private readonly IExternalBrowser _browser;
        private readonly DynamicConfig _dynamicConfig;

        public CustomerSupportManager(IExternalBrowser browser, DynamicConfig dynamicConfig)
        {
            _browser = browser;
            _dynamicConfig = dynamicConfig;
        }

        public void OpenCustomerSupport()
        {
            var url = _dynamicConfig.GetValueSafe<string>(SupportUrlKey);
            if (!string.IsNullOrEmpty(url))
                _browser.Open(url);
        }
    }
}
