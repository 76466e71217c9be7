/*
 * Configures a wheel controller for the slot 190 minigame. The wheel transform is found by the
 * name convention's wheel name, and sector changes play sounds through the "spin_sound" node.
 * Wheel states come from the default builder over the given config, and sectors come from the
 * supplied sector list.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Models;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Wheel;
using TelmeRia.Shared.Slot.Wheel.Facade.Sound;
using TelmeRia.Slot.SlotCommon.Slot190;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.CustomConfig;
using TelmeRia.Slot.Wheel.SectorContent;
using TelmeRia.Slot.Wheel.WheelStates.Builder;

namespace TelmeRia.Minigame.Minigame.MiniGame190
{
	public class Minigame190WheelControllerFacade : WheelControllerFacadeBase
	{
		private readonly IList<Slot190WheelSectorItem> _sectorConfig;

		private readonly GameComponent _scene;

		private readonly WheelConfig _config;

		private readonly IWheelNameConvention _nameConvention;

		public Minigame190WheelControllerFacade(IFramePulse framePulse, WheelConfig config, GameComponent scene, IWheelNameConvention nameConvention, IList<Slot190WheelSectorItem> sectorConfig)
			: base(framePulse, new SectorChangedSoundHandler(scene.FindById("spin_sound"), "play", "default"), 0)
		{
			_sectorConfig = sectorConfig;
			_config = config;
			_scene = scene;
			_nameConvention = nameConvention;
		}

		protected override TransformModel GetWheelTransform()
		{
			return _scene.FindById<GameComponent>(_nameConvention.WheelName).GetTransformModel();
		}

		protected override IReadOnlyList<IWheelSector> CreateSectors()
		{
			RightCellWheelSectorBuilder builder = new RightCellWheelSectorBuilder();
			// Creates one content object per jackpot id, each with a zero amount and shared by
			// every sector of that jackpot. For example, [jackpot 1 with 2 cells, jackpot 2 with
			// 1, jackpot 1 with 3] gives two contents and three sectors, with the first and third
			// sharing one.
			Dictionary<int, WheelSectorContent> contentByJackpotId = _sectorConfig.GroupBy((Slot190WheelSectorItem i) => i.JackpotId).ToDictionary((IGrouping<int, Slot190WheelSectorItem> k) => k.Key, (IGrouping<int, Slot190WheelSectorItem> v) => new WheelSectorContent(v.Key, 0L));
			// Sectors are added in config order, each spanning its cell count.
			foreach (Slot190WheelSectorItem item in _sectorConfig)
			{
				builder.AddSector(item.CellCount, contentByJackpotId[item.JackpotId]);
			}
			return builder.Build();
		}

		protected override IReadOnlyList<IWheelState> CreateStates()
		{
			return new DefaultWheelStateBuilder<IWheelConfig>().Build(_config);
		}

		protected override ISectorDetector CreateSectorDetector()
		{
			return new RightDirectionSectorDetector();
		}
	}
}
