/*
 * Changes the icons on full-wild reels. ReplaceWildReels writes 0 into those reels' cells in the
 * held sub-view data. RestoreWildIcons substitutes the wild icon back on engine 0's stopped
 * entities, then stops animations and removes the substitute entities. Both find the reels through
 * the data provider, which reads the response provider's current response rather than the holder's
 * SubViewReels.
 */
using Monosyne;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using Monosyne.Entities;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276WildReplaceIconController
	{
		private readonly IMultiEngineResponseHolder _responseHolder;
		private readonly Slot276WildReelDataProvider _dataProvider;
		private readonly ISlot276RegularConfig _config;
		private readonly IMultiReelEngine _slotEngines;

		public Slot276WildReplaceIconController(
			IMultiEngineResponseHolder responseHolder,
			Slot276WildReelDataProvider dataProvider,
			IMultiReelEngine slotEngines,
			ISlot276RegularConfig config)
		{
			_responseHolder = responseHolder;
			_dataProvider = dataProvider;
			_slotEngines = slotEngines;
			_config = config;
		}

		/// <summary>
		/// Only rows 0 to LineCount-1 of sub-view 0 are written, so each reel must have at least
		/// LineCount rows there.
		/// </summary>
		public void ReplaceWildReels()
		{
			var reels = _dataProvider.GetWildReels();

			foreach (var reel in reels)
			{
				for (int i = 0; i < _config.LineCount; i++)
				{
					// Each cell of a full-wild reel is set to icon id 0 in the first sub-view.
					_responseHolder.SubViewReels[0][reel][i] = 0;
				}
			}
		}

		public void RestoreWildIcons()
		{
			// This works on every cell of each full-wild reel, using the same reel list as
			// ReplaceWildReels.
			var reels = _dataProvider.GetWildReels();
			foreach (var reel in reels)
			{
				for (int i = 0; i < _config.LineCount; i++)
				{
					// ReplaceableIcon takes the reel, row, wild icon id and reel count.
					SubstituteIcon(new ReplaceableIcon(reel, i, _config.WildIcon, _config.ReelCount));
				}
			}

			// This runs after all substitutions, stopping animations and removing entities that
			// carry the substitute marker.
			RemoveSubstitutedIcons();
		}

		/// <summary>
		/// engineId defaults to 0, and every caller here uses engine 0.
		/// </summary>
		private void SubstituteIcon(
			ReplaceableIcon substitutedIcon,
			int engineId = 0)
		{
			var engine = _slotEngines.ReelEngines[engineId];
			// The stopped entity and its icon index are read before substitution, so they describe
			// the cell as it was.
			var stopedIcon = engine.GetStopedEntity(substitutedIcon.ReelId, substitutedIcon.LineId);
			var stopedIconId = engine.GetStopedIconIndex(substitutedIcon.ReelId, substitutedIcon.LineId);

			engine.SubstituteEntity(
				substitutedIcon.ReelId,
				substitutedIcon.LineId,
				stopedIconId,
				substitutedIcon.IconId);
			var index = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			// The stopped entity's drawable component is set to the new icon id as well. If there
			// is no stopped entity, this step is skipped.
			stopedIcon?.Set(index, substitutedIcon.IconId);
		}

		private void RemoveSubstitutedIcons(int engineId = 0)
		{
			var engine = _slotEngines.ReelEngines[engineId];
			
			// Animations are stopped before the marked entities are removed.
			engine.StopAllAnimations();
			engine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
		}
	}
}
