/*
 * Configures a slot of four reel engines: one regular 5×3 engine and three single-row respin
 * engines, each mapped from one row of the same 5×3 view. DefineSlotParams adds one symbol-icon
 * param set for the regular engine, then three default sets, so Params indices follow the reel
 * mapping order. The regular mapping wraps the feature detector in an InActivityEngineDetector,
 * while the respin mappings take the detector directly. Only the regular engine gets a
 * Slot124SymbolEnumerator, which fills its corrections with a random low icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot141;
using ContentSystem.Scenes;
using ReelsEngine;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot190
{
    internal class Slot190SlotParams : MultiEngineWithAnimEngineSlotParams
    {
        private readonly Random _random;
        private List<int> _lowIcons;
        private readonly IActivityEngineDetector _featureDetector;

        protected override float DistanceBetweenIcons
        {
            get { return 0f; }
        }

        public Slot190SlotParams(IActivityEngineDetector featureDetector) : base(-1, -1, -1)
        {
            _random = new Random();
            _featureDetector = featureDetector;
            SuperSymbols = new List<Symbol> { new Symbol(14, 3, 1), new Symbol(15, 3, 1) };
            SceneVersion = SceneVersion.V2;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        protected override void DefineSlotParams()
        {
            Params.Add(GetSymbolGraphicsSlotParam());
            Params.Add(GetDefaultGraphicsSlotParam());
            Params.Add(GetDefaultGraphicsSlotParam());
            Params.Add(GetDefaultGraphicsSlotParam());

            // Params[0] is the SymbolIconsSlotParams added first, so the cast relies on that
            // order. _lowIcons must be set here before CorrectionFunc runs.
            var regularParams = (SymbolIconsSlotParams)Params[0];
            _lowIcons = regularParams.LowIcons;
        }

        protected override void DefineMapReels()
        {
            var respinSize = new Size(5, 1);

            // The first rectangle spans the whole 5×3 view and uses WinLinesMapping(1, 50). The
            // respin rectangles below take rows 0, 1 and 2 in turn, each as a 5×1 engine with
            // WinLinesMapping.Wrong.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(1, 50), 
                new InActivityEngineDetector(_featureDetector)));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), respinSize, WinLinesMapping.Wrong, _featureDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), respinSize, WinLinesMapping.Wrong, _featureDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), respinSize, WinLinesMapping.Wrong, _featureDetector));
        }

        protected override Size ViewReelsSize
        {
            get { return new Size(5, 3); }
        }

        protected DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam()
        {
            return new DefaultGraphicsSlotParams
                   {
                       ReelCount = 5,
                       LineCount = 1,
                       BonusIcons = new List<IconDescr>(),
                       ResourceConvention = new MultiEngineResourceNameConvention()
                   };
        }

        private DefaultGraphicsSlotParams GetSymbolGraphicsSlotParam()
        {
            return new SymbolIconsSlotParams
                   {
                       ReelCount = 5,
                       LineCount = 3,
                       BonusIcons = new List<IconDescr>(),
                       LowIcons = Slot190Constants.RegularIconIds.OrderByDescending(i => i).Take(4).ToList(),
                       ResourceConvention = new MultiEngineResourceNameConvention(),
                       ScatterIcons = Slot190Constants.ScatterIcons.Select(i => new IconDescr(i, 1)).ToList(),
                       SuperSymbols = new List<Symbol> { new Symbol(14, 3, 1), new Symbol(15, 3, 1) }
                   };
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // Respin engines keep the base enumerator. Only engine 0 gets the super-symbol
            // enumerator.
            if (engineIndex != 0)
                return base.CreateIconEnumerator(engineIndex, slotColumns, slotRows);

            var regularParams = (SymbolIconsSlotParams)Params[engineIndex];
            return new Slot124SymbolEnumerator(regularParams.ReelCount, regularParams.LineCount, regularParams.SuperSymbols, 
                CorrectionFunc);
        }

        private int CorrectionFunc(int index)
        {
            // Random.Next excludes its upper bound, so with four low icons the index is 0 to 3,
            // each equally likely. The index argument is not used.
            int i = _random.Next(0, _lowIcons.Count);
            return _lowIcons[i];
        }
    }
}
