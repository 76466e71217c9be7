/*
 * Builds the wild-substitution animation as one series of actions. Each listed icon plays its own
 * animation and sound, then is replaced by the id that the substitute icons holder maps it to.
 * After all icons, the substitute marker entities are removed in one step.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Shared.Extensions;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions.Sounds;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot138
{
	internal class Slot138SubstituteWildComponent : Slot134.SubstituteWild.Slot134SubstituteWildComponent
	{
		public Slot138SubstituteWildComponent (Slot138WildInWinLinesFinder wildFinder, Slot138SubstituteWildIconsHolder substituteWildIconsHolder)
			: base (wildFinder, substituteWildIconsHolder)
		{
		}

		/// <summary>
		/// All the icon sequences play one after another, and the marker cleanup runs only after
		/// the last swap.
		/// </summary>
		protected override AbstractIntervalAction GetSubstituteActions (IEnumerable<IconIndex> icons)
		{
			var result = new List<AbstractIntervalAction>();

			foreach (var icon in icons)
			{
				result.Add (GetSubstituteIconAction (icon));
			}
			
			result.Add (new FuncIntervalAction (() => _engine.RemoveEntitiesByFilter (SubstituteSystem.SubstituteMarker)));

			return new SeriesAction (result);
		}

		/// <summary>
		/// The entity and the animation length are read when the action is built, not when it runs.
		/// </summary>
		protected override AbstractIntervalAction GetSubstituteIconAction (IconIndex iconIndex)
		{
			var entity = _reelEngine.GetStopedEntity (iconIndex.Reel, iconIndex.Line);
			var iconDuration = _iconModel.Icon (iconIndex.DrawableIndex)
			                             .GetActions ()[string.Empty]
			                             .DurationInMilliseconds;


			var result = new List<AbstractIntervalAction>
			{
				new FuncIntervalAction (() => _reelEngine.StopAllAnimations()),
				new FuncIntervalAction (() => _reelEngine.StartAnimation (entity, string.Empty))
			};

			var sound = _iconModel.GetIconSound (iconIndex.DrawableIndex);

			if (sound != null)
			{
				result.Add (new PlaySoundAction (sound));
			}

			// The wait matches the icon's default animation length, so the swap happens after the
			// animation ends.
			result.Add (new EmptyIntervalAction ((int)iconDuration));
			// Both the reel engine substitution and the drawable component get the mapped id, so
			// the entity is drawn as the new icon.
			result.Add (new FuncIntervalAction (() => _reelEngine.SubstituteEntity (iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, _substituteIcons.GetSubstituteIconId (iconIndex.DrawableIndex), false)));
			result.Add (new FuncIntervalAction (() => entity.Set (_drawableIndex, _substituteIcons.GetSubstituteIconId (iconIndex.DrawableIndex))));

			// Without a sound, a zero-length wait ends the series where StopSoundAction would
			// otherwise go.
			result.Add (sound == null ? new EmptyIntervalAction (0) : new StopSoundAction (sound));

			return new SeriesAction (result);
		}
	}
}
