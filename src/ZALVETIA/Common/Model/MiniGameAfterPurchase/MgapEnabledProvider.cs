/*
 * Answers whether the mini game after purchase is enabled, with overloads for several kinds of
 * currency, offer and SKU data. Every overload returns true at once when the first-step feature
 * flag is on; otherwise it reads the mgap flag on the given data. The parameterless overload takes
 * the buy-coins payment page from the cache, or fetches it and caches it, then checks whether any
 * coins currency info on that page has the flag.
 */
using Slots.Common.FeatureChecker;
using Slots.Common.Lobby.Model.Payments;
using ZALVETIA.Common.Model.Payment;
using ZALVETIA.Common.UI.Model.Payment;

namespace ZALVETIA.Common.Model.MiniGameAfterPurchase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Slots.Common.API.Model.PersonalOffer;
    using Slots.Common.API.Model.SkuData;
    using XLog;

    public class MgapEnabledProvider
    {
        private static Logger Log = LogManager.Default.GetLogger(typeof(MgapEnabledProvider).Name);

        private readonly IFeaturesChecker _featuresChecker;
        private readonly IPaymentPageProvider _paymentPageProvider;
        private readonly BuyCoinsCache _buyCoinsCache;

        public MgapEnabledProvider(
            IFeaturesChecker featuresChecker,
            IPaymentPageProvider paymentPageProvider,
            BuyCoinsCache buyCoinsCache)
        {
            _featuresChecker = featuresChecker;
            _paymentPageProvider = paymentPageProvider;
            _buyCoinsCache = buyCoinsCache;
        }
        
        public bool IsMgapEnabled(CoinsCurrencyInfo currencyInfo) => 
            IsEnabledFirstStep || currencyInfo.mgapEnabled;

        public async Task<bool> IsMgapEnabled()
        {
            if (IsEnabledFirstStep)
            {
                return true;
            }

            try
            {
                // Using the cached page when present lets repeated checks skip the provider call.
                var paymentPage = _buyCoinsCache.GetPaymentPage(PaymentType.BuyCoins);
                if (paymentPage == null)
                {
                    paymentPage = await _paymentPageProvider.GetPaymentPageSilentAsync(PaymentType.BuyCoins);
                    // Saving the fetched page lets later calls find it in the cache.
                    _buyCoinsCache.SavePaymentPage(PaymentType.BuyCoins, paymentPage);
                }

                // Returns true if at least one coins currency info on the page has the flag, so a
                // page with none gives false.
                return paymentPage.GetCurrencyInfos<CoinsCurrencyInfo>().Any(x => x.mgapEnabled);
            }
            catch (OperationCanceledException)
            {
                return false;
            }
            catch (Exception e)
            {
                Log.Error("Error while get payment page or currency info", e);
                return false;
            }
        }

        public bool IsMgapEnabled(IEnumerable<CoinsCurrencyInfo> coinsCurrencyInfos) =>
            IsEnabledFirstStep || coinsCurrencyInfos.Any(x => x.mgapEnabled);

        public bool IsMgapEnabled(OfferAdditionalDataDto offerAdditionalData) =>
            IsEnabledFirstStep || offerAdditionalData.mgapEnabled;

        public bool IsMgapEnabled(CoinsSkuData skuData) =>
            IsEnabledFirstStep || skuData.MgapEnabled;

        /// <summary>
        /// The feature checker is read on every access, so a change to the flag takes effect at the
        /// next call.
        /// </summary>
        private bool IsEnabledFirstStep => _featuresChecker.IsEnabled(FeatureType.MgapFirstStep);
    }
}
