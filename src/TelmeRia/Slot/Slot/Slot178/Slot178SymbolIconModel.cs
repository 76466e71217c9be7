/*
 * Icon model that adds extra animation states to jackpot and Mighty Cash icons. Indices above 31
 * are folded back by subtracting 31 before the id lookups, so both index ranges share one set of
 * rules.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Icons;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot178
{    
    internal class Slot178SymbolIconModel : SymbolIconModel
    {        
        protected readonly List<string> _iconAnimations = new List<string> {
            "pot_4_idle",
            "pot_5_idle",
            "pot_6_idle"
        };

        public Slot178SymbolIconModel(GameComponent iconsScene, GameComponent soundsScene,
            IIconNameConvention nameConvention, IList<Symbol> superSymbols, params string[] animationNames) :
            base(iconsScene, soundsScene, nameConvention, superSymbols, animationNames)
        {
        }

        protected override GameComponent CreateStaticIconWrap(int index, GameComponent staticIcon)
        {
            // Example: index 35 is looked up as 4, while 31 itself stays 31. Jackpot ids get an
            // animated wrap with their jackpot state instead of a static wrap.
            var i = index > 31 ? index - 31 : index;
            if (Slot178Constants.JackpotIconIds.Contains(i))
            {
                return base.CreateAnimatedIconWrap(index, staticIcon, new []{Slot178Constants.JackpotIconStates[i]});
            }

            return base.CreateStaticIconWrap(index, staticIcon);
        }

        protected override GameComponent CreateAnimatedIconWrap(int index, GameComponent animatedIcon, string[] animationNames)
        {
            var i = index > 31 ? index - 31 : index;

            // Mighty Cash ids replace the supplied animation names with the three pot idle states,
            // plus the jackpot state when the id is also a jackpot id; other icons keep the names
            // passed in.
            if (Slot178Constants.MightyCashIds.Contains(i))
            {
                if (Slot178Constants.JackpotIconIds.Contains(i))
                {
                    return base.CreateAnimatedIconWrap(index, animatedIcon, _iconAnimations.Concat(new[] {Slot178Constants.JackpotIconStates[i]}).ToArray());
                }

                return base.CreateAnimatedIconWrap(index, animatedIcon, _iconAnimations.ToArray());
            }

            return base.CreateAnimatedIconWrap(index, animatedIcon, animationNames);
        }
    }
}
