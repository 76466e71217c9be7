using System;
using TelmeRia.Shared.Managers;

namespace TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination
{
    /// <summary>
    /// Denomination is enabled while the bet reaches the denomination bet's value. CrossedDenomination
    /// tells the new state: once when the game starts, then each time the bet crosses that value.
    /// </summary>
    public class Slot268DenominationController : IDenominationController
    {
        private readonly IDenominationDataProvider _dataProvider;
        private readonly IBetManagerProvider _betManagerProvider;

        public event Action<bool> CrossedDenomination;

        public bool IsDenominationEnabled { get; private set; }

        public Slot268DenominationController(IDenominationDataProvider dataProvider, IBetManagerProvider betManagerProvider)
        {
            _dataProvider = dataProvider;
            _betManagerProvider = betManagerProvider;
        }

        public void Initialize()
        {
            IsDenominationEnabled = IsBetOverDenomination();
            CrossedDenomination?.Invoke(IsDenominationEnabled);
        }

        /// <summary>
        /// A bet change that stays on the same side of the denomination bet tells nobody.
        /// </summary>
        public void Update()
        {
            var isEnabled = IsBetOverDenomination();
            if (isEnabled == IsDenominationEnabled)
            {
                return;
            }

            IsDenominationEnabled = isEnabled;
            CrossedDenomination?.Invoke(isEnabled);
        }

        private bool IsBetOverDenomination()
        {
            return _betManagerProvider.BetManager.FeatureValue >= _dataProvider.GetDenominationBetValue();
        }
    }
}
