/*
 * Builds symbol-based slot parameters and a random icon enumerator for Slot280's third icon set,
 * both drawing on the same ISlot280Slot3IconsConfig. GetSymbolGameParams fills in the reel and
 * line counts, the icon lists and two super symbols. CreateIconEnumerator takes its counts and
 * super symbols from a params object.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot3;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.Helpers
{
    internal class Slot280Slot3Helper
    {
        private readonly ISlot280Slot3IconsConfig _iconsConfig;

        public Slot280Slot3Helper(ISlot280Slot3IconsConfig iconsConfig)
        {
            _iconsConfig = iconsConfig;
        }
        public IIconEnumerator CreateIconEnumerator(IGraphicsSlotParams slotParams)
        {
            // The delegate ignores its argument and picks one id at random from RegularIconsIds on
            // every call, so every value it supplies is a regular icon id.
            return new Slot124SymbolEnumerator(slotParams.ReelCount, slotParams.LineCount, slotParams.SuperSymbols,
                x => _iconsConfig.RegularIconsIds.RandomElement());
        }

        public DefaultGraphicsSlotParams GetSymbolGameParams(int reelsCount, int linesCount, IList<int> scatterIcons)
        {
            // ToList copies the current regular ids into a new list. Each scatter id is wrapped as
            // IconDescr(x, 1): an empty scatterIcons gives an empty list, and a null one makes
            // Select throw. Bonus icons start empty, and the super symbols are the nudging icon
            // and the regular wild.
            return new SymbolIconsSlotParams
            {
                ReelCount = reelsCount,
                LineCount = linesCount,
                BonusIcons = new List<IconDescr>(),
                LowIcons = _iconsConfig.RegularIconsIds.ToList(),
                ScatterIcons = scatterIcons.Select(x => new IconDescr(x, 1)).ToList(),
                ResourceConvention = new MultiEngineResourceNameConvention(),
                SuperSymbols = new List<Symbol>()
                {
                    new Symbol(_iconsConfig.FreeSpinsNudgingIconIndex, 3, 1),
                    new Symbol(_iconsConfig.RegularWildIconIndex, 3, 1)
                }
            };
        }
    }
}
