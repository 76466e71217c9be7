/*
 * Describes this slot's reel engines for the multi-engine setup. There are four configurations:
 * the regular size from the regular config and three free-spin sizes, 5x4, 5x5 and 5x6.
 * DefineSlotParams adds the graphics params and DefineMapReels adds the reel mappings, both in
 * that same size order. Each mapping is picked by an activity detector built from a named response
 * condition, and the regular one uses a detector composed of the three free-spin detectors. Icon
 * enumerators take their super symbols from Params and their random icons from the icon corrector.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot283
{
	public class Slot283SlotParams : MultiEngineSlotParams
	{
		private readonly IConditionProvider _conditionProvider;

		private readonly Slot273FreeSpinsConfig _freespinConfig;

		private readonly Slot283IconCorrector _iconCorrector;
		private readonly Slot273RegularConfig _regularConfig;

		/// <summary>
		/// Scene version V3 is always reported.
		/// </summary>
		public override SceneVersion SceneVersion
		{
			get { return SceneVersion.V3; }
		}

		/// <summary>
		/// The regular reel view size is converted from the regular config on every read.
		/// </summary>
		protected override Size ViewReelsSize
		{
			get
			{
				return this._regularConfig.ViewReelsSize.ToMonosyneSize();
			}
		}

		public Slot283SlotParams(IConditionProvider conditionProvider, Slot273FreeSpinsConfig freespinConfig, Slot273RegularConfig regularConfig, Slot283IconCorrector iconCorrector)
			: base(-1, -1)
		{
			UseGlobalProviderFactory = true;
			_conditionProvider = conditionProvider;
			_freespinConfig = freespinConfig;
			_regularConfig = regularConfig;
			_iconCorrector = iconCorrector;
			// The same super-symbol and bonus-icon lists are repeated in
			// GetSymbolGraphicsSlotParams, so a change here has to be made there as well.
			base.SuperSymbols = new List<Symbol>
			{
				new Symbol(3, 4, 1),
				new Symbol(20, 2, 1)
			};
			base.BonusIcons = new List<IconDescr>
			{
				new IconDescr(14, 1),
				new IconDescr(15, 1),
				new IconDescr(16, 1),
				new IconDescr(17, 1),
				new IconDescr(18, 1)
			};
		}

		protected override void DefineSlotParams()
		{
			// CreateIconEnumerator reads Params by engineIndex, so the order of these additions is
			// significant: regular first, then 5x4, 5x5 and 5x6, matching DefineMapReels.
			Params.Add(GetSymbolGraphicsSlotParams(ViewReelsSize));
			Params.Add(GetSymbolGraphicsSlotParams(_freespinConfig.ViewReelsSize5x4.ToMonosyneSize()));
			Params.Add(GetSymbolGraphicsSlotParams(_freespinConfig.ViewReelsSize5x5.ToMonosyneSize()));
			Params.Add(GetSymbolGraphicsSlotParams(_freespinConfig.ViewReelsSize5x6.ToMonosyneSize()));
		}

		private IGraphicsSlotParams GetSymbolGraphicsSlotParams(Monosyne.Size size)
		{
			// The size maps to the grid: Height becomes LineCount and Width becomes ReelCount. For
			// example, a width of 5 and a height of 4 give 5 reels of 4 lines.
			return new SymbolIconsSlotParams
			{
				LineCount = size.Height,
				ReelCount = size.Width,
				SuperSymbols = new List<Symbol>
				{
					new Symbol(3, 4, 1),
					new Symbol(20, 2, 1)
				},
				BonusIcons = new List<IconDescr>
				{
					new IconDescr(14, 1),
					new IconDescr(15, 1),
					new IconDescr(16, 1),
					new IconDescr(17, 1),
					new IconDescr(18, 1)
				},
				ResourceConvention = new MultiEngineResourceNameConvention()
			};
		}

		protected override void DefineMapReels()
		{
			// The conditions are fetched by name as response conditions and adapted into activity
			// detectors.
			IActivityEngineDetector freeSpins5x4Detector = CreateActivityConditionDetector(GetCondition("IsFreeSpins5x4"));
			IActivityEngineDetector freeSpins5x5Detector = CreateActivityConditionDetector(GetCondition("IsFreeSpins5x5"));
			IActivityEngineDetector freeSpins5x6Detector = CreateActivityConditionDetector(GetCondition("IsFreeSpins5x6"));
			// The regular detector is built from the same three detector instances that are used
			// for the free-spin mappings below.
			InActivityEngineDetector regularDetector = new InActivityEngineDetector(freeSpins5x4Detector, freeSpins5x5Detector, freeSpins5x6Detector);
			ReelMappings.Add(CreateReelMapping(ViewReelsSize, regularDetector));
			ReelMappings.Add(CreateReelMapping(_freespinConfig.ViewReelsSize5x4.ToMonosyneSize(), freeSpins5x4Detector));
			ReelMappings.Add(CreateReelMapping(_freespinConfig.ViewReelsSize5x5.ToMonosyneSize(), freeSpins5x5Detector));
			ReelMappings.Add(CreateReelMapping(_freespinConfig.ViewReelsSize5x6.ToMonosyneSize(), freeSpins5x6Detector));
		}

		private MultiEngineReelMapping CreateReelMapping(Monosyne.Size size, IActivityEngineDetector detector)
		{
			// Each mapping covers a rectangle at the origin spanning the full size. All mappings
			// share the win-line settings from the regular config.
			return new MultiEngineReelMapping(new Rectangle(0, 0, size.Width, size.Height), size, new WinLinesMapping(_regularConfig.SequentialStartingIndex, _regularConfig.MaxWinLinesCount), detector);
		}

		private IResponseCondition<SpinResponse> GetCondition(string key)
		{
			return _conditionProvider.GetCondition<IResponseCondition<SpinResponse>>(key);
		}

		private IActivityEngineDetector CreateActivityConditionDetector(IResponseCondition<SpinResponse> condition)
		{
			return new ActivityConditionEngineAdapter(condition);
		}

		protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
		{
			// The engine index selects the super symbols from the matching Params entry, and the
			// corrector fills random icons.
			return new SymbolEnumerator(slotColumns, slotRows, Params[engineIndex].SuperSymbols, _iconCorrector.CorrectionFunc);
		}
	}
}
