/*
 * Adds per-reel animation variants for icons 14 to 23 to the base symbol icon model. The
 * constructor first stores the animation parameters, because building the variants reads
 * AnimationCount. It then looks up nodes named "anim_{icon}_{i}" for each icon and each variant
 * number below AnimationCount, wraps each node it finds, and collects its actions for every
 * animation name. Icon returns one of these variants for animated requests. Every other request
 * goes to the base model.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.Slot.Slot148.RandomWild;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot148
{
    internal class Slot148IconModel : SymbolIconModel
    {
        private readonly IRandomWildAnimationParameters _parameters;
        /// <summary>
        /// One entry per node that was found. Missing nodes leave gaps, which Icon handles by
        /// falling back.
        /// </summary>
        private List<RandomWildAnimation> _randomWildIcons;

        public Slot148IconModel(GameComponent iconsScene, GameComponent soundsScene,
            IIconNameConvention nameConvention, IList<Symbol> superSymbols,
             IRandomWildAnimationParameters parameters, params string[] animationNames)
             : base(iconsScene, soundsScene, nameConvention, superSymbols, animationNames)
        {
            _parameters = parameters;
            CreateRandomWildIcons(iconsScene, animationNames);
        }

        private void CreateRandomWildIcons(GameComponent icons, string[] animationNames)
        {
            _randomWildIcons = new List<RandomWildAnimation>();
            foreach (var iconIndex in Slot148Constants.IconsForRandomWildFeature)
            {
                for (var i = 0; i < _parameters.AnimationCount; i++)
                {
                    var icon = icons.FindById<ControlNode>($"anim_{iconIndex}_{i}");
                    // A missing node is skipped without error.
                    if (icon != null)
                    {
                        var animation = WrapIcon(icon);
                        foreach (var animationName in animationNames)
                        {
                            CollectActions(animation, animationName);
                        }

                        _randomWildIcons.Add(new RandomWildAnimation {Icon = iconIndex, Index = i, Animation = animation});
                    }
                }
            }
        }

        public override GameComponent Icon(int icon, bool animated, int reelIndex = 0)
        {
            if (animated)
            {
                if (Slot148Constants.IconsForRandomWildFeature.Contains(icon))
                {
                    var randomWildAnimation = _randomWildIcons.FirstOrDefault(item =>
                        item.Icon == icon && item.Index == reelIndex % _parameters.AnimationCount);
                    if (randomWildAnimation?.Animation != null)
                    {
                        return randomWildAnimation.Animation;
                    }
                }
            }
            // Static icons, icons outside 14 to 23, and variants with no node all come from the
            // base model.
            return base.Icon(icon, animated, reelIndex);
        }

        /// <summary>
        /// Links an icon id and variant number to its wrapped animation component. Icon searches
        /// for entries by both keys.
        /// </summary>
        internal class RandomWildAnimation
        {
            public int Icon { get; set; }
            public int Index { get; set; }
            public GameComponent Animation { get; set; }
        }
    }
}
