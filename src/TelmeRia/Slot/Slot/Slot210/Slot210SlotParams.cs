/*
 * Sets this slot's machine parameters: old scene version, low icons from Slot210Constants, four
 * lines, the wild icon and super symbol lists, and the factories for the line model, resource name
 * convention and icon enumerator.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.Common.LineModel;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210SlotParams : SymbolIconsSlotParams
    {
        public Slot210SlotParams()
        {
            SceneVersion = SceneVersion.OLD_SCENE_VERSION;
            LowIcons.AddRange(Slot210Constants.LowIconIds);
            LineCount = 4;
            // Id 2 is the icon the respin and free-spin logic treat as the wild; the others are
            // listed with a second argument of 3.
            WildIcons = new List<IconDescr>
            {
                new IconDescr(3, 3),
                new IconDescr(5, 3),
                new IconDescr(6, 3),
                new IconDescr(4, 3),
                new IconDescr(2, 1)
            };
            // Super symbols, passed to Slot210IconEnumerator by CreateIconEnumerator.
            SuperSymbols = new List<Symbol>
            {
                new Symbol(3, 3, 1),
                new Symbol(5, 3, 1),
                new Symbol(4, 3, 1),
                new Symbol(6, 3, 1),
                new Symbol(29, 3, 1),
                new Symbol(31, 3, 1),
                new Symbol(30, 3, 1),
                new Symbol(32, 3, 1)
            };
        }

        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            // Builds the default line model using the ResourceConvention property.
            return new DefaultLineModelProvider().Create(scene, resourceFactory, ResourceConvention);
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            // Uses the LineCount and SuperSymbols set in the constructor, together with ReelCount
            // and CorrectionFunc.
            return new Slot210IconEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc);
        }
    }
}
