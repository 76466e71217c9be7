/*
 * Builds the reel layout for a multi-engine slot with one regular grid and four free-spin grids
 * sized 5x3, 5x4, 5x5 and 5x6. DefineSlotParams adds graphics settings for each grid size, and
 * DefineMapReels adds one reel mapping per grid in the same order, each paired with an activity
 * detector. The free-spin detectors wrap conditions looked up by key in the injected condition
 * provider, and the regular grid's detector is built from those same four. Grid sizes come from
 * the regular and free-spin configs, while every mapping shares the regular config's win-line
 * settings.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.LapisExtensions;
using TelmeRia.Core.Lines;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot141.Engine;
using Monosyne.Components;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot273
{
	internal class Slot273SlotParams : MultiEngineSlotParams
	{
		/// <summary>
		/// Read only through GetCondition during DefineMapReels; the four keys it asks for are the
		/// ones Slot273ConditionRegistrar registers via CreateCondition.
		/// </summary>
		private readonly IConditionProvider _conditionProvider;
		private readonly Slot273FreeSpinsConfig _freespinConfig;
		private readonly Slot273RegularConfig _regularConfig;
		public override ContentSystem.Scenes.SceneVersion SceneVersion => ContentSystem.Scenes.SceneVersion.V3;

		/// <summary>
		/// The regular grid size, used as the first entry in both DefineSlotParams and
		/// DefineMapReels.
		/// </summary>
		protected override Monosyne.Size ViewReelsSize => _regularConfig.ViewReelsSize.ToMonosyneSize();

		public Slot273SlotParams(
			Slot273RegularConfig regularConfig,
			Slot273FreeSpinsConfig freespinConfig,
			IConditionProvider conditionProvider) : base(-1, -1)
		{
			_regularConfig = regularConfig;
			_freespinConfig = freespinConfig;
			_conditionProvider = conditionProvider;
			UseGlobalProviderFactory = true;
		}

		/// <summary>
		/// The order must match DefineMapReels: regular grid first, then 5x3, 5x4, 5x5 and 5x6
		/// free-spin grids.
		/// </summary>
		protected override void DefineSlotParams()
		{
			Params.Add(GetSymbolGraphicsSlotParams(ViewReelsSize));
			Params.Add(GetSymbolGraphicsSlotParams(_freespinConfig.ViewReelsSize5x3.ToMonosyneSize()));
			Params.Add(GetSymbolGraphicsSlotParams(_freespinConfig.ViewReelsSize5x4.ToMonosyneSize()));
			Params.Add(GetSymbolGraphicsSlotParams(_freespinConfig.ViewReelsSize5x5.ToMonosyneSize()));
			Params.Add(GetSymbolGraphicsSlotParams(_freespinConfig.ViewReelsSize5x6.ToMonosyneSize()));
		}

		private IGraphicsSlotParams GetSymbolGraphicsSlotParams(Monosyne.Size size)
		{
			// Height gives the line count and width the reel count; a 5x3 size yields 5 reels of 3
			// lines.
			return new DefaultGraphicsSlotParams
			{
				LineCount = size.Height,
				ReelCount = size.Width,
				ResourceConvention = new MultiEngineResourceNameConvention()
			};
		}

		protected override void DefineMapReels()
		{
			// These fetch conditions registered under these keys; each key must exist in the
			// condition provider before this runs.
			var conditionFs5x3 = CreateActivityConditionDetector(GetCondition("IsFreeSpins5x3"));
			var conditionFs5x4 = CreateActivityConditionDetector(GetCondition("IsFreeSpins5x4"));
			var conditionFs5x5 = CreateActivityConditionDetector(GetCondition("IsFreeSpins5x5"));
			var conditionFs5x6 = CreateActivityConditionDetector(GetCondition("IsFreeSpins5x6"));
			
			// The regular grid is active only when none of the four free-spin grids is.
			var inActivityFSDetector = new InActivityEngineDetector(new []
			{
				conditionFs5x3, conditionFs5x4, conditionFs5x5, conditionFs5x6
			});
			
			ReelMappings.Add(CreateReelMapping(ViewReelsSize, inActivityFSDetector));
			// Each free-spin mapping takes the same detector instance that was passed to the
			// regular grid's InActivityEngineDetector, so both read one shared condition.
			ReelMappings.Add(CreateReelMapping(_freespinConfig.ViewReelsSize5x3.ToMonosyneSize(), conditionFs5x3));
			ReelMappings.Add(CreateReelMapping(_freespinConfig.ViewReelsSize5x4.ToMonosyneSize(), conditionFs5x4));
			ReelMappings.Add(CreateReelMapping(_freespinConfig.ViewReelsSize5x5.ToMonosyneSize(), conditionFs5x5));
			ReelMappings.Add(CreateReelMapping(_freespinConfig.ViewReelsSize5x6.ToMonosyneSize(), conditionFs5x6));
		}

		/// <summary>
		/// Returns null, so this slot supplies no line model of its own from here.
		/// </summary>
		public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory) =>
			null;

		private MultiEngineReelMapping CreateReelMapping(Monosyne.Size size, IActivityEngineDetector detector)
		{
			// The mapped rectangle always starts at the origin and covers the whole grid.
			return new MultiEngineReelMapping(
				new Monosyne.Rectangle(0, 0, size.Width, size.Height),
				size,
				new WinLinesMapping(_regularConfig.SequentialStartingIndex, _regularConfig.MaxWinLinesCount),
				detector);
		}

		/// <summary>
		/// The stored condition is fetched as IResponseCondition&lt;SpinResponse&gt;;
		/// CreateCondition in the registrar returns that type for these keys.
		/// </summary>
		private IResponseCondition<TelmeRia.Core.ReelNetAPI.SpinResponse> GetCondition(string key) =>
			_conditionProvider.GetCondition<IResponseCondition<TelmeRia.Core.ReelNetAPI.SpinResponse>>(key);

		/// <summary>
		/// Adapts a response condition into an engine detector so it can drive a reel mapping and
		/// feed the regular grid's inactivity check.
		/// </summary>
		private IActivityEngineDetector CreateActivityConditionDetector(IResponseCondition<TelmeRia.Core.ReelNetAPI.SpinResponse> condition) =>
			new TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors.ActivityConditionEngineAdapter(condition);
	}
}
