/*
 * Answers value questions about chips and fireworks from the icon configuration, the start-game
 * paytable, the bet feature value and the current spin response. A chip's value is its paytable
 * price times the feature value. Jackpot ids and firework positions come from the configured
 * icon-id lists, and firework positions are mapped to flat board positions through the positions
 * calculator.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot269.Sticky;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot4;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons
{
    internal class Slot280VFChipsInfoProvider
    {
        private readonly ISlot280Slot4IconsConfig _iconsConfig;
        private readonly GameFeatureManager _betManager;
        private readonly IFireworkPositionsCalculator _calculator;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        public Slot280VFChipsInfoProvider(ISlot280Slot4IconsConfig iconsConfig, GameFeatureManager betManager, IFireworkPositionsCalculator calculator, IStartGameResponseProvider startGameResponseProvider, IResponseProvider<SpinResponse> responseProvider)
        {
            _iconsConfig = iconsConfig;
            _betManager = betManager;
            _calculator = calculator;
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
        }
        
        /// <summary>
        /// Example: a price of 2.5 with a FeatureValue of 4 gives 10; an icon missing from the
        /// paytable gives 0 whatever the multiplier.
        /// </summary>
        public double GetChipValue(int iconId)
        {
            long multiplier = _betManager.FeatureValue;
            return GetChipPrice(iconId) * multiplier;
        }

        public double GetChipPrice(int iconId)
        {
            if (!_startGameResponseProvider.Response.Paytable.TryGetValue(iconId, out PayTableItem item))
                return 0D;
            
            // Only the first prize counts; an empty prize list gives 0.
            return item.Prizes.FirstOrDefault();
        }

        public int GetJackpotId(int iconId)
        {
            // Position in JackpotIconsIds, so the first configured id is 0 and an unlisted id is
            // -1.
            return _iconsConfig.JackpotIconsIds.IndexOf(iconId);
        }

        public IList<int> GetUpdatedChips()
        {
            // Only dynamic icons with an id above zero count as updated; their positions are
            // returned, not their ids.
            return _responseProvider.Current.GetDynamicIcons().Where(x => x.id > 0).Select(x => x.position).ToList();
        }

        /// <summary>
        /// Every cell holding any configured fireworks id is included, converted from reel and line
        /// to a flat position.
        /// </summary>
        public IList<int> GetFireworksPositions(List<List<int>> viewReels)
        {
            IList<IconIndex> icons = viewReels.Find(_iconsConfig.FireworksIconsIds);
            return icons.Select(x => _calculator.GetPosition(x.Reel, x.Line)).ToList();
        }
    }
}
