/*
 * Runs jackpot icon animations, anticipation sounds and the jackpot popup over several reel
 * engines whose reels together form the response's view reels. A helper maps between a reel index
 * in the response and an engine index plus a reel index inside that engine, in both directions.
 * ProcessEnvironment must run before Subscribe, because Subscribe reads the engine array and fills
 * the handler array that ProcessEnvironment creates. Per-engine reel-stop handlers drive landing
 * animations, while the base class requests win entities and animation calls through the overrides
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot141.Engine;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot141.Jackpot
{
	/// <summary>
	/// Represents a jackpot component for several reel engines
	/// </summary>
	class Slot141MultiEngineJackpotComponent : BaseJackpotComponent
	{
		private readonly IMultiIconsJackpotHelper _jackpotHelper;

		private readonly IEngineHelper _engineHelper;

		private ReelEngine[] _reelEngines;

		/// <summary>
		/// Keeps each engine's reel-stop delegate so Unsubscribe can detach the same instance.
		/// </summary>
		private Action<int>[] _actions; 
		

		public Slot141MultiEngineJackpotComponent(
			JackpotConfig config,
			IMultiIconsJackpotHelper helper,
			IEngineHelper engineHelper)
			: base(helper)
		{
			_jackpotHelper = helper;
			_engineHelper = engineHelper;

			LandingCalculator = new LandingCalculator(
				config.MaxJackpotsOnReels,
				_jackpotHelper.JackpotIconIds,
				config.JackpotMinimumIconsToWin);
		}

		public override void Load(LoadContext context)
		{
			base.Load(context);
			base.LoadAnticipationSounds<SoundPlayerNode>(_jackpotHelper.JackpotIconIds[0]);
		}

		public override void ProcessEnvironment()
		{
			var env = (MultiEngineMachineEnvironment)MachineEnvironment;

			_reelEngines = env.MultiReelEngines.ReelEngines.ToArray();
			_actions = new Action<int>[_reelEngines.Length];
		}

		public override void Subscribe()
		{
			base.Subscribe();
			for (int i = 0; i < _reelEngines.Length; i++)
			{
				// Copies the loop index so each handler captures its own engine index rather than
				// the final loop value.
				var engineIndex = i;
				_actions[i] = reelIndex => OnReelStopped(engineIndex, reelIndex);
				_reelEngines[i].ReelStoped += _actions[i];
			}

			GameStateMachine.InitGame.ParamedEntered += OnInitGameParamEntered;
			GameStateMachine.MakeRequest.ParamedEntered += base.OnMakeRequestParamEntered;
		}

		public override void Unsubscribe()
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.MakeRequest.ParamedEntered -= base.OnMakeRequestParamEntered;
				GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
			}

			if (_reelEngines != null)
				for (int i = 0; i < _reelEngines.Length; i++)
				{
					_reelEngines[i].ReelStoped -= _actions[i];
				}
			base.Unsubscribe();
		}

		private void OnInitGameParamEntered(SpinResponse current, SpinResponse previous)
		{
			// The win animation time is the first jackpot icon's anim duration plus 500
			// milliseconds.
			JackpotIconsWinAnimationTime = GetIconsWinAnimationTime();

			ParseProgressiveStates(current, true);
			UpdateJackpots(false);

			// A game loaded during free spins enters the free spins handling straight away.
			if (current.FreeSpins.Count > 0)
			{
				OnFreeSpinsStart();
			}
			StartJackpotPanelAnimations(false);
		}

		protected virtual int GetIconsWinAnimationTime()
		{
			return (int)MachineEnvironment.IconModel.Icon(_jackpotHelper.JackpotIconIds[0], true).GetActions()["anim"].DurationInMilliseconds + 500;
		}

		protected override bool IsJackpotActive(int freeSpinModeId)
		{
			// Jackpots count as active only outside free spins, whatever the mode id.
			return !IsFreeSpins;
		}

		private void OnReelStopped(int engineIndex, int reelIndex)
		{
			// Nothing is animated after a user stop or before the stop state has a response.
			if (IsStoppedByUser || GameStateMachine.Stop.CurrentResponse == null)
				return;
			var viewReels = GameStateMachine.Stop.CurrentResponse.ViewReels;
			// Example: with engines of 5 reels each, engine 1 reel 2 maps to response reel 7.
			var responseReelIndex = _engineHelper.GetResponseReelIndex(engineIndex, reelIndex);
			if (!IsReelAnticipated(responseReelIndex))
			{
				// A jackpot icon landing on a reel that was not anticipated stops the repeated
				// animation of the entities already anticipated.
				if (Helper.IsJackpotIconOnReel(viewReels, responseReelIndex))
				{
					StopAnimation(AnticipatedEntities, "repeated");
				}
				return;
			}

			StartLandingAnimationJackpotIcons(engineIndex, reelIndex, viewReels);
		}

		private void StartLandingAnimationJackpotIcons(int engineIndex, int reelIndex, List<List<int>> viewReels)
		{
			var isPlaySound = false;
			var reel = viewReels[_engineHelper.GetResponseReelIndex(engineIndex, reelIndex)];
			for (var icon = 0; icon < reel.Count; icon++)
			{
				if (Helper.IsJackpotIcon(reel[icon]))
				{
					var entity = _reelEngines[engineIndex].GetForceStopedEntity(reelIndex, icon);
					if (entity != null)
					{
						_reelEngines[engineIndex].StartAnimation(entity, "repeated");
						AnticipatedEntities.Add(new JackpotEntity {EngineIndex = engineIndex, Entity = entity});
					}
					// The sound flag is set even when no entity was found for the icon.
					isPlaySound = true;
				}
			}

			// Anticipation sounds are indexed by the reel index inside the engine, not by the
			// response index.
			if (isPlaySound && AnticipationSounds[reelIndex] != null)
			{
				AnticipationSounds[reelIndex].Stop();
				AnticipationSounds[reelIndex].Play();
			}
		}

		protected override IList<JackpotEntity> GetJackpotEntities(List<List<int>> viewReels, int jackpotId)
		{
			var result = new List<JackpotEntity>();
			for (var i = 0; i < viewReels.Count; i++)
			{
				for (var j = 0; j < viewReels[i].Count; j++)
				{
					if (Helper.IsJackpotIcon(viewReels[i][j]))
					{
						// Example: with engines of 5 reels each, response reel 7 gives engine 1
						// and reel 2.
						var engineIndex = _engineHelper.GetEngineIndex(i);
						var reelIndex = _engineHelper.GetReelIndex(i);
						var entity = _reelEngines[engineIndex].GetStopedEntity(reelIndex, j);
						if (entity != null)
						{
							result.Add(new JackpotEntity
							{
								EngineIndex = engineIndex,
								Entity = entity
							});
						}
					}
				}
			}
			return result;
		}

		protected override void StartAnimation(IList<JackpotEntity> entities, string animation)
		{
			entities.ForEach(entity =>
			{
				_reelEngines[entity.EngineIndex].StartAnimation(entity.Entity, animation);
			});
		}

		protected override void StopAnimation(IList<JackpotEntity> entities, string animation)
		{
			entities.ForEach(entity =>
			{
				_reelEngines[entity.EngineIndex].StopAnimation(entity.Entity, animation);
			});
		}

		protected override void SwitchPanelVisibility(int freeSpinsModeId)
		{
			// Mode 1 leaves the panel as it is; otherwise items are dimmed in free spins and
			// highlights are stopped outside them.
			if (freeSpinsModeId == 1)
			{
				return;
			}
			if (IsFreeSpins)
			{
				DimItems();
			}
			else
			{
				StopHighlightItems();
			}
		}

		protected override async System.Threading.Tasks.Task ShowPopupAsync(JackpotPanelItem item)
		{
			var jackpotPopup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot141JackpotPopup>("slot/popups/jackpot/scene.object");
			ConfigurePopup(jackpotPopup, item);

			await PopupController.ShowAsyncV3(jackpotPopup);
		}

		protected virtual void ConfigurePopup(Slot141JackpotPopup popup, JackpotPanelItem item)
		{
			// The popup shows the win amount and takes its state from the number of jackpot icons.
			popup.SetWin(item.WinAmount);
			popup.SetState(item.IconsAmount);
		}
	}
}
