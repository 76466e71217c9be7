/*
 * Decides whether reel 3 gets an anticipator and builds the sequential stop animation for all
 * reels. The base class calls DoesReelNeedToBeAnticipated to set each reel's ShowAnticipator flag.
 * GetReelsStopAction then reads those flags from ReelStopParamsList. When the first flagged reel
 * stops, the start sound plays and the lucky object gets "show". After the last reel stops, the
 * sound stops and the object gets "default".
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot197
{
	internal class Slot197AnticipatedSlotStopAction : SequentialAnticipatedSlotStopActionWithLandingAnimation
	{
		private const int AnticipationReelId = 3;


		/// <summary>
		/// The base class's threshold is replaced here. DoesReelNeedToBeAnticipated requires
		/// exactly this count, not at least this count.
		/// </summary>
		protected override int DefaultMinIconsCountForStartAnticipator => 4;

		private readonly GameComponent _luckyObject;

		public Slot197AnticipatedSlotStopAction(int engineIndex, ReelEngine engine,
			List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig,
			IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator,
			IList<ILandingAnimator> landingAnimators, bool isUseAnticipation,
			ISoundPlayerWrapper startAnticipationSound, GameComponent luckyObject)
			: base(engineIndex, engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator,
				landingAnimators, isUseAnticipation, startAnticipationSound)
		{
			_luckyObject = luckyObject;
		}

		protected override int[] GetAnticipationIcons()
		{
			return Slot197Constants.IceCreamIconIds.ToArray();
		}

		protected override bool DoesReelNeedToBeAnticipated(int reel)
		{
			if (reel != AnticipationReelId)
			{
				return false;
			}

			// This counts ice-cream icons on reels 0 through 3, including reel 3, but only on
			// reels flagged in ReelsHasAnticipatedIcon. For example, with 2, 1 and 1 on reels 0 to
			// 2, the count is 4 and reel 3 is anticipated. With 5, it is not.
			var iceCreamCount = 0;
			for (var i = 0; i <= AnticipationReelId; i++)
			{
				if (ReelsHasAnticipatedIcon[i])
				{
					iceCreamCount += ViewReels[i].Count(x => Slot197Constants.IceCreamIconIds.Contains(x));
				}
			}

			return iceCreamCount == DefaultMinIconsCountForStartAnticipator;
		}

		protected override AbstractIntervalAction GetReelsStopAction()
		{
			var anticipatorStarted = false;
			var actions = new List<AbstractIntervalAction>();
			for (var index = 0; index < Engine.ReelConfig.ReelCount; index++)
			{
				var reel = ReelStopParamsList[index];
				actions.Add(CreateReelStopAction(index, reel));
				// The sound and the "show" event are added once, right after the first reel that
				// shows an anticipator stops. Later anticipated reels add nothing.
				if (reel.ShowAnticipator && !anticipatorStarted)
				{
					actions.Add(new PlaySoundAction(_startAnticipationSound));
					actions.Add(new FuncIntervalAction(() => _luckyObject.PostStateMachineEvent("show")));
					anticipatorStarted = true;
				}

				// Each reel's disable action follows its stop action, so every anticipator is
				// switched off in reel order.
				actions.Add(reel.DisableAnticipatorAction);
			}

			// This cleanup runs only if "show" was posted, so the sound and the lucky object
			// return to rest at the end of the series.
			if (anticipatorStarted)
			{
				actions.Add(new StopSoundAction(_startAnticipationSound));
				actions.Add(new FuncIntervalAction(() => _luckyObject.PostStateMachineEvent("default")));
			}
			return new SeriesAction(actions.ToList());
		}
	}
}
