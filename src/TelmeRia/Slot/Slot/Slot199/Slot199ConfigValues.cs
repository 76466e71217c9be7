/*
 * Builds lookup tables from Slot199ReSpinsConfig values to background name tokens: game zone ids
 * map to grid size tokens, and game stage ids map to color tokens. Both properties build a new
 * dictionary on every read, so each read allocates and repeated reads return separate instances.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;

namespace TelmeRia.Slot.Slot.Slot199
{
    public class Slot199ConfigValues
    {
        private readonly ISlot199BackgroundComponentNameConvention _nameConvention;
        private readonly Slot199ReSpinsConfig _reSpinsConfig;

        /// <summary>
        /// The three zone ids must be distinct, because the collection initializer adds each one as
        /// a key.
        /// </summary>
        public IReadOnlyDictionary<int, string> ActiveGameZonesBackgroundDictionary => new Dictionary<int, string>
        {
            {_reSpinsConfig.RegularActiveGameZone, _nameConvention.DefaultBackgroundStateSizeState},
            {_reSpinsConfig.AdditionalLineFirstGameZone, _nameConvention.AdditionalLineFirstBackgroundSizeState},
            {_reSpinsConfig.AdditionalLineSecondGameZone, _nameConvention.AdditionalLineSecondBackgroundSizeState}
        };

        /// <summary>
        /// Each stage id is added as a key, so the five configured stages must be distinct or the
        /// initializer throws; both default stages share the color token "0".
        /// </summary>
        public IReadOnlyDictionary<int, string> ColorSchemeFormats => new Dictionary<int, string>
        {
            {_reSpinsConfig.DefaultRegularGameStage, _nameConvention.DefaultBackgroundColorState},
            {_reSpinsConfig.DefaultReSpinsColorGameStage, _nameConvention.DefaultBackgroundColorState},
            {_reSpinsConfig.FirstUpdateColorGameStage, _nameConvention.FirstTransitionUpgradeColorState},
            {_reSpinsConfig.SecondUpdateColorGameStage, _nameConvention.SecondTransitionUpgradeColorState},
            {_reSpinsConfig.ThirdUpdateColorGameStage, _nameConvention.ThirdTransitionUpgradeColorState}
        };

        public Slot199ConfigValues(ISlot199BackgroundComponentNameConvention nameConvention, Slot199ReSpinsConfig reSpinsConfig)
        {
            _nameConvention = nameConvention;
            _reSpinsConfig = reSpinsConfig;
        }
    }
}
