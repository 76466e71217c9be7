/*
 * Slot parameters for this slot. The constructor fills the scatter and wild icon lists from
 * Slot151Constants, sets the default win color and selects V3 scenes. CreateLineModel builds the
 * line model with that color.
 */
using System.Collections.Generic;
using System.Linq;
using ContentSystem.Scenes;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.Slot.Slot151.Config;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot151.Config
{
    //noinspection InconsistentNaming
    public class Slot151Params : SeparatedResourceSlotParams
    {
        private Color DefaultWinColor { get; }

        public Slot151Params()
        {
            // Four scatter ids: the default and jackpot scatters plus their busted variants.
            ScatterIcons = new List<IconDescr>
            {
                new IconDescr(Slot151Constants.ScatterIconDefaultId, 1),
                new IconDescr(Slot151Constants.ScatterIconJackpotId, 1),
                new IconDescr(Slot151Constants.ScatterBustedDefaultId, 1),
                new IconDescr(Slot151Constants.ScatterBustedJackpotId, 1)
            };

            // The three single wild ids come first, and the id ranges from Slot151Constants are
            // appended in the steps below.
            WildIcons = new List<IconDescr>
            {
                new IconDescr(Slot151Constants.WildIconDefaultId, 1),
                new IconDescr(Slot151Constants.WildIconJackpotId, 1),
                new IconDescr(Slot151Constants.WildIconMysteryId, 1)
            };
            
            foreach (var icon in Slot151Constants.WildIconDefaultIds)
            {
                WildIcons.Add(new IconDescr(icon, 1));
            }
            
            foreach (var icon in Slot151Constants.WildIconMultiplyingIds)
            {
                WildIcons.Add(new IconDescr(icon, 1));
            }

            WildIcons.AddRange(Slot151Constants.WildIconDefaultIds.Select(icon => new IconDescr(icon, 1)));

            // RGB 141, 243, 243, passed to Slot151LineModelProvider in CreateLineModel.
            DefaultWinColor = new Color(141, 243, 243);

            SceneVersion = SceneVersion.V3;
        }

        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            // The provider is stored in the inherited _lineModelProvider field before Create runs,
            // so each call replaces the previous provider.
            _lineModelProvider = new Slot151LineModelProvider(DefaultWinColor);
            return _lineModelProvider.Create(scene, resourceFactory, ResourceConvention);
        }
    }
}
