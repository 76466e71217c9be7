using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot141.Denomination;

namespace TelmeRia.Slot.Slot.Slot178.Denomination
{
    /// <summary>
    /// Slot178's denomination panel: Slot141's panel (the overrides of Slot219's panel are its
    /// virtuals), telling the pot components the denomination the bet reaches or, while free spins
    /// run, the one they were won on (as Slot125's panel keeps it). The respin detector, the
    /// feature-select scatter games and the pot icons its callers hand in are used by no file.
    /// </summary>
    internal class Slot178DenominationPanelComponent : Slot141DenominationPanelComponent
    {
        private readonly IDenominationHelper _denominationHelper;
        private int _featureDenomination;

        public Slot178DenominationPanelComponent(IDenominationHelper denominationHelper, IActivityReSpinDetector reSpinDetector,
            IList<int> scatterMiniGameIds, IList<int> potsIconsIds)
        {
            _denominationHelper = denominationHelper;
            _featureDenomination = denominationHelper.UndefinedDenomination;
        }

        /// <summary>
        /// The index of the highest lit denomination, or the one the running free spins were won on.
        /// </summary>
        public int LastDenomination => _featureDenomination != _denominationHelper.UndefinedDenomination
            ? _featureDenomination
            : _denominationItems.FindLastIndex(item => item.IsActive);

        public bool IsHighDenomination()
        {
            return LastDenomination == _denominationItems.Count - 1;
        }

        protected override void InitIcons(SpinResponse current, long bet)
        {
            _featureDenomination = _denominationHelper.GetLastDenomination(current);
            base.InitIcons(current, bet);
        }

        public override void EndOfFreeSpins_ParamedExited(SpinResponse current, SpinResponse previous)
        {
            _featureDenomination = _denominationHelper.UndefinedDenomination;
            base.EndOfFreeSpins_ParamedExited(current, previous);
        }
    }
}
