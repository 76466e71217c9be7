/*
 * Rewrites the icons shown by the reel engines for the respin feature by substituting icon ids in
 * place. Base-game reels from ReelOffset onward map onto the respin grid, which uses its own
 * width. GetIconsForMovingFromBaseGame lists the icons to animate, and MoveIconsFromBaseGame
 * writes the same icons onto the respin engine. Each bulk operation substitutes every target cell
 * through SubstituteIcon and then calls RemoveSubstitutedIcons, which stops animations and removes
 * entities carrying the substitute marker on that engine.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers
{
using Configuration;
using Monosyne.Entities;
using ReelsEngine.Components;
using Shared.Slot.Config;
using Shared.Slot.MultiEngine;
using Shared.Slot.SlotCommon;
using Shared.Slot.SlotCommon.Slot134;
using Shared.Slot.ReelEngineInfra;
using Shared.Slot.ReelEngineInfra.Systems;
using System.Collections.Generic;
using System.Linq;
using Core;
using Core.ReelNetAPI;
using Slot197.Scoops;

    public class Slot278IconReplaceController
	{
		private int ReelOffset => _config.RespinConfig.ReelOffset;
		private readonly SizeDto _slotSize;
		private readonly ISlot278Config _config;
		private readonly int _emptyScatterIcon;
		private readonly IMultiReelEngine _slotEngines;
		private readonly IResponseProvider<SpinResponse> _response;
		private readonly ReplaceableIconFactory _factory;

		public Slot278IconReplaceController(IResponseProvider<SpinResponse> response, IMultiReelEngine slotEngines, ISlot278Config config)
		{
			_config = config;
			_response = response;
			_slotEngines = slotEngines;
			_slotSize = config.RegularSlotSize;
			_emptyScatterIcon = config.EmptyScatterIconId;
			
			_factory = new ReplaceableIconFactory(config.ReSpinSlotSize.Width);
		}

		public void ChangeSingleIcon(int position)
		{
			// Finds the reel whose map entry equals the position; First throws if no entry
			// matches.
			var reel = _config.RespinConfig.RespinPositionMap.First(x => x.Value == position).Key;
			var drawableIndex = _response.Current.ViewReels.GetIndex(reel).DrawableIndex;
			// A yellow house stays yellow, and any other drawable index becomes a white house.
			var iconId = _config.RespinConfig.YellowSnowHouseId == drawableIndex ? _config.RespinConfig.YellowSnowHouseId : _config.RespinConfig.WhiteSnowHouseId;
			SubstituteIcon(_factory.Create(position, iconId), _config.RespinEngineIndex);
		}

		public void ClearIconsAfterReplaces()
        {
			RemoveSubstitutedIcons(_config.RespinEngineIndex);
        }

		/// <summary>
		/// Fills every cell of the regular-size grid on the given engine with a random id from
		/// GetRandomIcon(2, 12).
		/// </summary>
		public void RandomizeSlotIcons(int engineId = 0)
		{
			for (var reel = 0; reel < _slotSize.Width; reel++)
			{
				for (var position = 0; position < _slotSize.Height; position++)
				{
					var iconId = RandomIconHelper.GetRandomIcon(2, 12);
					SubstituteIcon(new ReplaceableIcon(reel, position, iconId, _slotSize.Width), engineId);
				}
			}

			RemoveSubstitutedIcons(engineId);
		}
		public void ClearRespinField()
		{
			// Only reels from ReelOffset onward are cleared, shifted left by ReelOffset so base
			// reel ReelOffset becomes respin reel 0, and each cell is set to icon id 0.
			for (var reel = ReelOffset; reel < _slotSize.Width; reel++)
			{
				for (var position = 0; position < _slotSize.Height; position++)
				{
					SubstituteIcon(_factory.Create(reel - ReelOffset, position, 0), _config.RespinEngineIndex);
				}
			}

			RemoveSubstitutedIcons(_config.RespinEngineIndex);
		}

		public IList<Slot197FallenIcon> GetIconsForMovingFromBaseGame()
		{
			var result = new List<Slot197FallenIcon>();
			for (var reel = ReelOffset; reel < _slotSize.Width; reel++)
			{
				for (var line = 0; line < _slotSize.Height; line++)
				{
					var positionTo = line + _slotSize.Width - 1 - reel;
					var respinPositionTo = GetRespinPosition(positionTo, reel);
					var respinPositionFrom = GetRespinPosition(line, reel);
					var iconId = _response.Current.ViewReels[reel][line];
					var iconPosition = _response.Current.ViewReels.GetPosition(reel, line);
					// A cell counts as winning only if it appears in the win line with LineIndex
					// 0; without such a line it is false.
					var isWin = _response.Current.WinLines.FirstOrDefault(x => x.LineIndex == 0)?.IconsIndexes.Contains(iconPosition) ?? false;
					// Winning icons at or above the empty scatter id keep their id, and all others
					// become the respin empty icon.
					iconId = isWin && iconId >= _emptyScatterIcon ? iconId : _config.RespinConfig.EmptyIconId;
					if (isWin && iconId != _config.RespinConfig.EmptyIconId)
					{
						result.Add(new Slot197FallenIcon(iconId, respinPositionTo, respinPositionFrom));
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Flattens a row and reel into a respin index using the respin width. For example, with
		/// respin width 3 and ReelOffset 2, row 2 on reel 3 gives 2 * 3 + 3 - 2 = 7.
		/// </summary>
		private int GetRespinPosition(int line, int reel)
		{
			return line * _config.ReSpinSlotSize.Width + reel - ReelOffset;
		}

		public void MoveIconsFromBaseGame()
		{
			for (var reel = ReelOffset; reel < _slotSize.Width; reel++)
			{
				for (var position = 0; position < _slotSize.Height; position++)
				{
					var iconId = _response.Current.ViewReels[reel][position];
					var iconPosition = _response.Current.ViewReels.GetPosition(reel, position);
					var isWin = _response.Current.WinLines.FirstOrDefault(x => x.LineIndex == 0)?.IconsIndexes.Contains(iconPosition) ?? false;
					// Uses the same rule as GetIconsForMovingFromBaseGame, but every cell is
					// written, so non-winning cells receive the empty icon.
					iconId = isWin && iconId >= _emptyScatterIcon ? iconId : _config.RespinConfig.EmptyIconId;
					SubstituteIcon(_factory.Create(reel - ReelOffset, position, iconId), _config.RespinEngineIndex);
				}
			}

			RemoveSubstitutedIcons(_config.RespinEngineIndex);
		}

		private void SubstituteIcon(ReplaceableIcon substitutedIcon, int engineId = 0)
		{
			// Reads the stopped entity and its icon index before substitution, so SubstituteEntity
			// receives the old index together with the new id.
			var reelEngine = _slotEngines.ReelEngines[engineId];
			var entity = reelEngine.GetStopedEntity(substitutedIcon.ReelId, substitutedIcon.LineId);
			var index = reelEngine.GetStopedIconIndex(substitutedIcon.ReelId, substitutedIcon.LineId);

			reelEngine.SubstituteEntity(substitutedIcon.ReelId, substitutedIcon.LineId, index, substitutedIcon.IconId);
			var entitiesComponentIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			// Also writes the new id into the entity's drawable component when a stopped entity
			// exists there.
			entity?.Set(entitiesComponentIndex, substitutedIcon.IconId);
		}

		private void RemoveSubstitutedIcons(int engineId = 0)
		{
			var engine = _slotEngines.ReelEngines[engineId];
			engine.StopAllAnimations();
			engine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
		}
	}
}
