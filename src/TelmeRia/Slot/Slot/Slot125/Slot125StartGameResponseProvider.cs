/*
 * Changes the converted start-game response so that no initial reel cell holds a regular or golden
 * regular-spin tier symbol. Each such cell is replaced by a random pick from RegularIcons.
 */
using System;
using System.Linq;
using TelmeRia.Core.GameEssentials;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot125.Config;

namespace TelmeRia.Slot.Slot.Slot125
{

    class Slot125StartGameResponseProvider : StartGameResponseProvider
    {
        private readonly Slot125Config _slotConfig;
        private readonly Random _random = new Random();
        
        public Slot125StartGameResponseProvider(Slot125Config slotConfig)
        {
            _slotConfig = slotConfig;
        }
        
        public override StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            // The base conversion's reels are changed in place and then returned.
            var result = base.ConvertObject(gameResponse);
            var initialReels = result.InitialReels;
            
            for (int i = 0; i < initialReels.Count; i++)
            {
                for (int j = 0; j < initialReels[i].Count; j++)
                {
                    var iconId = initialReels[i][j];
                    // Only tier symbols are replaced, and free-spin tier ids are left as they are.
                    if (_slotConfig.RegularSpinRegularIcons.Contains(iconId) ||
                        _slotConfig.RegularSpinGoldenIcons.Contains(iconId))
                    {
                        // Each matching cell gets its own independent random pick, so repeated
                        // symbols can come out different.
                        int randomIndex = _random.Next(0, _slotConfig.RegularIcons.Length);
                        initialReels[i][j] = _slotConfig.RegularIcons[randomIndex];
                    }
                }
            }

            return result;
        }
    }
}
