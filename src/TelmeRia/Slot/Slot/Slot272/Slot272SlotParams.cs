/*
 * Configures a multi-engine slot made of one main grid engine, one single-cell engine per grid
 * cell and four single-column battle engines. DefineSlotParams and DefineMapReels build their
 * lists in matching order (main grid, then the cells, then two hunter and two monster engines), so
 * entry n in each list describes the same engine. CreateIconEnumerator asks the battle config
 * which engine indices are counter engines and gives those the battle enumerator. Start responses
 * have their initial reels reversed after base validation.
 */
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.IconEnumerator;
using TelmeRia.Slot.Slot.Slot272.SmartFakeReels;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot272
{
	internal class Slot272SlotParams : MultiEngineSlotParams
	{
		private readonly ISlot272BattleConfig _battleConfig;
		private readonly Slot272IconReplacer _iconReplacer;

		/// <summary>
		/// Every mapping uses the full main grid size as its view bounds, including the small cell
		/// and battle engines.
		/// </summary>
		protected override Size ViewReelsSize => new Size(ReelCount, LineCount);

		public Slot272SlotParams(ISlot272RegularConfig regularConfig, ISlot272BattleConfig battleConfig,
			Slot272IconReplacer iconReplacer) : base(regularConfig.ReelCount, regularConfig.LineCount)
		{
			_battleConfig = battleConfig;
			_iconReplacer = iconReplacer;
			SceneVersion = SceneVersion.V3;
			FooterType = FooterType.Twin;
			UseGlobalProviderFactory = true;
		}

		public override IResourceNameConvention CreateResourceConvention()
		{
			return new SeparatedResourceNameConvention();
		}

		protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
		{
			// Counter engines get the battle enumerator and all other engines get the regular one;
			// both share the single injected icon replacer.
			if (_battleConfig.IsCounterEngine(engineIndex))
			{
				return new Slot272BattleIconEnumerator(_iconReplacer, slotColumns, slotRows);
			}
			else
			{
				return new Slot272IconEnumerator(_iconReplacer, slotColumns, slotRows);
			}
		}

		protected override void DefineSlotParams()
		{
			Params.Add(GetGameParams(ReelCount, LineCount));

			// One 1x1 engine per grid cell, so a 5x3 grid adds 15 mini engines right after the
			// main engine.
			for (var i = 0; i < ReelCount * LineCount; i++)
			{
				Params.Add(GetMiniSlotGameParams());
			}

			// The four battle engines come after all the mini engines, each one reel wide and as
			// tall as its configured line count.
			Params.Add(GetBattleMiniSlotGameParams(_battleConfig.HunterEngineLineCount));
			Params.Add(GetBattleMiniSlotGameParams(_battleConfig.HunterEngineLineCount));
			Params.Add(GetBattleMiniSlotGameParams(_battleConfig.MonsterEngineLineCount));
			Params.Add(GetBattleMiniSlotGameParams(_battleConfig.MonsterEngineLineCount));
		}

		private IGraphicsSlotParams GetGameParams(int reelsCount, int linesCount) => new DefaultGraphicsSlotParams
		{
			ReelCount = reelsCount,
			LineCount = linesCount,
			ResourceConvention = new MultiEngineResourceNameConvention()
		};

		private IGraphicsSlotParams GetMiniSlotGameParams()
		{
			return GetGameParams(1, 1);
		}

		private IGraphicsSlotParams GetBattleMiniSlotGameParams(int lineCount)
		{
			return GetGameParams(1, lineCount);
		}

		protected override void DefineMapReels()
		{
			// A single always-active detector instance is shared by every mapping.
			var allwaysActiveDetector = new AlwaysActiveEngineDetector();
			// Only the main grid mapping carries win lines; every other mapping uses
			// WinLinesMapping.Wrong.
			ReelMappings.Add(new MultiEngineReelMapping(
				new Rectangle(0, 0, ReelCount, LineCount),
				ViewReelsSize,
				new WinLinesMapping(1, 50),
				allwaysActiveDetector));

			// Line is the outer loop and reel the inner one, so cells are mapped row by row:
			// (0,0), (1,0) and onward to the end of the first line, then the next line.
			for (var line = 0; line < LineCount; line++)
			{
				for (var reel = 0; reel < ReelCount; reel++)
				{
					ReelMappings.Add(new MultiEngineReelMapping(
						new Rectangle(reel, line, 1, 1),
						ViewReelsSize,
						WinLinesMapping.Wrong,
						allwaysActiveDetector));
				}
			}

			// All four battle mappings are anchored at the grid origin, one reel wide and as tall
			// as their configured line count.
			ReelMappings.Add(new MultiEngineReelMapping(
				new Rectangle(0, 0, 1, _battleConfig.HunterEngineLineCount),
				ViewReelsSize,
				WinLinesMapping.Wrong,
				allwaysActiveDetector));

			ReelMappings.Add(new MultiEngineReelMapping(
				new Rectangle(0, 0, 1, _battleConfig.HunterEngineLineCount),
				ViewReelsSize,
				WinLinesMapping.Wrong,
				allwaysActiveDetector));

			ReelMappings.Add(new MultiEngineReelMapping(
				new Rectangle(0, 0, 1, _battleConfig.MonsterEngineLineCount),
				ViewReelsSize,
				WinLinesMapping.Wrong,
				allwaysActiveDetector));

			ReelMappings.Add(new MultiEngineReelMapping(
				new Rectangle(0, 0, 1, _battleConfig.MonsterEngineLineCount),
				ViewReelsSize,
				WinLinesMapping.Wrong,
				allwaysActiveDetector));
		}

		public override void ValidateStartGameResponse(StartGameResponse gameResp, IGameConfig gameConfig)
		{
			base.ValidateStartGameResponse(gameResp, gameConfig);
			// The base validation sees the original order; the list is then replaced with a
			// reversed copy, so [A, B, C] becomes [C, B, A].
			gameResp.InitialReels = gameResp.InitialReels.Select(p => p).Reverse().ToList();
		}
	}
}
