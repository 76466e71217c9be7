/*
 * Drives the rose overlays for one row of the reel view, including the jackpot roses. The
 * constructor looks up the jackpot rose objects, keeps them hidden and deinitialized, and wraps
 * one sound for each jackpot icon id. SetRosesPositons places the base-class roses and the jackpot
 * roses over matching icons. GetRosesWinAction and GetRosesTransformAction then build action
 * sequences that animate those placed objects. ResetRosesStates returns everything to its idle
 * state. Jackpot roses and jackpot sounds share one index: the position of the icon id in
 * JackpotStickyIconsIds.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Ext;
using Monosyne.Actions;
using System;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using ReelsEngine;
using TelmeRia.Core.BaseGame;
using ReelsEngine.Components;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Core;

// ReSharper disable once CheckNamespace
namespace TelmeRia.Slot.Slot.Slot155
{
	internal class Slot155JackpotAnimationHelper : Slot155BaseRosesHelper
	{
		/// <summary>
		/// Number of jackpot rose objects, found as rose_jp_0 up to rose_jp_2.
		/// </summary>
		private const int JackpotRosesCount = 3;

		// roses to animate
		private readonly ReelEngine _reelEngine;
		private readonly GameComponent[] _jackpotRoses;
		private readonly GameComponent _roseTransformSound;
		// icons sounds
		private readonly ISoundPlayerWrapper[] _jackpotSounds =  new ISoundPlayerWrapper[Slot155Helper.JackpotStickyIconsIds.Length];

		public Slot155JackpotAnimationHelper(MachineEnvironment environment,  Slot155IconsCashComponent iconCashComponent):base(environment, iconCashComponent)
		{
			var multiEngineEnv = (MultiEngineMachineEnvironment) environment;
			// Only the first reel engine is used. GetRosesTransformAction reads and writes stopped
			// entities through it.
			_reelEngine = multiEngineEnv.MultiReelEngines.ReelEngines[0];

			_jackpotRoses = new GameComponent[JackpotRosesCount];
			_roseTransformSound = environment.SlotScene.FindById("rose_jp2red_snd");


			for (int i = 0; i < JackpotRosesCount; i++)
			{
				_jackpotRoses[i] = environment.SlotScene.FindById($"rose_jp_{i}");
				// They stay hidden and deinitialized until SetRosesPositons shows them.
				_jackpotRoses[i].Hidden = true;
				_jackpotRoses[i].Deinitialize();
			}

			for (int i = 0; i < Slot155Helper.JackpotStickyIconsIds.Length; i++)
			{
				var iconId = Slot155Helper.JackpotStickyIconsIds[i];
				// Slot i holds the first child of that icon's sound node, matching the jackpot
				// index of JackpotStickyIconsIds[i].
				_jackpotSounds[i] = environment.SoundsScene.FindById($"icon_{iconId}_sound").GetChildren().First().ToSoundWrapper();
			}
		}

		public AbstractIntervalAction GetRosesWinAction(int line)
		{
			var animationActions = new List<AbstractIntervalAction>();
			var defaultActions = new List<AbstractIntervalAction>();

			var spinReels = SpinResult.viewReels;

			int roseIndex = 0;

			// Scans the given row position by position, so the k-th rose icon gets Roses[k]. This
			// is the same order SetRosesPositons uses; for example, a row of rose, other, rose
			// uses Roses[0] and Roses[1].
			for (int i = 0; i < spinReels[line].Count; i++)
			{
				var i1 = i;
				if (Slot155Helper.RoseStickyIconsIds.Contains(spinReels[line][i1]))
				{
					// Copied so each lambda keeps its own index instead of the final counter
					// value.
					var currentRoseIndex = roseIndex;

					animationActions.Add(new FuncIntervalAction(
						() => Roses[currentRoseIndex].PostStateMachineEvent("anim"), true));
					defaultActions.Add(new FuncIntervalAction(
						() => Roses[currentRoseIndex].PostStateMachineEvent("default"), true));

					roseIndex++;
				}

				if (Slot155Helper.JackpotStickyIconsIds.Contains(spinReels[line][i1]))
				{
					var iconId = spinReels[line][i1];
					var jackpotIndex = Array.IndexOf( Slot155Helper.JackpotStickyIconsIds, iconId);

					animationActions.Add(new FuncIntervalAction(
						() =>
						{
							// Stopping first makes the sound restart from the beginning if it is
							// still playing.
							_jackpotSounds[jackpotIndex].Stop();
							_jackpotSounds[jackpotIndex].Play();
							_jackpotRoses[jackpotIndex].PostStateMachineEvent("anim");
						}, true));
					defaultActions.Add(new FuncIntervalAction(
						() => _jackpotRoses[jackpotIndex].PostStateMachineEvent("default"), true));
				}

			}

			// The empty action stretches the parallel phase to the length of Roses[0]'s anim enter
			// action, so the default events wait until that animation has played.
			var animTime = (float)(Roses[0].GetStateMachine().FindStateById("anim").EnterAction)
				.DurationInMilliseconds;
			animationActions.Add(new EmptyIntervalAction(animTime));

			// All rose events are posted together; the default phase starts only after the whole
			// anim phase ends.
			return new SequenceInterval(new ParallelInterval(animationActions), new ParallelInterval(defaultActions));
		}

		public AbstractIntervalAction GetRosesTransformAction(int iconId, int reel, int line)
		{
			// Maps the icon id to its jackpot rose slot.
			var jackpotIndex = Array.IndexOf(Slot155Helper.JackpotStickyIconsIds, iconId);

			// Runs only when the sequence reaches it: the stopped entity at (reel, line) gets the
			// first rose icon id as its drawable, so the icon then shows as a rose.
			var transformIconAction = new FuncIntervalAction(()=>
				_reelEngine.GetStopedEntity(reel, line)
					.Set(_reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex), 
						Slot155Helper.RoseStickyIconsIds.First()), true);
			var soundAction = new FuncIntervalAction(()=>
			{
				// Posting default before play resets the sound's state so it can play again.
				_roseTransformSound.PostStateMachineEvent("default");
				_roseTransformSound.PostStateMachineEvent("play");
			}, true);

			// Order: start the sound, wait for the jackpot rose's jp2red state, then swap the
			// icon.
			return new SequenceInterval(soundAction, 
				_jackpotRoses[jackpotIndex].PostStateMachineEventAndWait("jp2red"), 
				transformIconAction);
		}


		public void SetRosesPositons(List<IconIndex> iconsOnReels, int line)
		{
			int roseIndex = 0;
			for (int i = 0; i < iconsOnReels.Count; i++)
			{
				// Only icons on the requested row count; the base roses are assigned in list
				// order.
				if (iconsOnReels[i].Line == line)
				{
					if (Slot155Helper.RoseStickyIconsIds.Contains(iconsOnReels[i].DrawableIndex))
					{
						SetRoseText(Roses[roseIndex], iconsOnReels[i].DrawableIndex);
						Roses[roseIndex].GetTransformModel().Position = PositionInReels(iconsOnReels[i].Reel, iconsOnReels[i].Line);
						roseIndex++;
					}

					else if (Slot155Helper.JackpotStickyIconsIds.Contains(iconsOnReels[i].DrawableIndex))
					{
						var jackpotIndex = Array.IndexOf(Slot155Helper.JackpotStickyIconsIds, iconsOnReels[i].DrawableIndex);

						// Jackpot roses are initialized and shown only when their icon appears on
						// this row.
						_jackpotRoses[jackpotIndex].Initialize();
						_jackpotRoses[jackpotIndex].Hidden = false;
						SetRoseText(_jackpotRoses[jackpotIndex], iconsOnReels[i].DrawableIndex);
						_jackpotRoses[jackpotIndex].GetTransformModel().Position = PositionInReels(iconsOnReels[i].Reel, iconsOnReels[i].Line);
					}
				}
			}
		}

		public override void ResetRosesStates()
		{
			base.ResetRosesStates();
			foreach (var gc in _jackpotRoses)
			{
				// Position and default event are applied to every jackpot rose; hiding and
				// deinitializing apply only to initialized ones, restoring the constructor's
				// state.
				gc.GetTransformModel().Position = DefaultPosition;
				gc.PostStateMachineEvent("default");
				
				if (gc.IsInitialized)
				{
					gc.Hidden = true;
					gc.Deinitialize();
				}
			}
		}
	}
}
