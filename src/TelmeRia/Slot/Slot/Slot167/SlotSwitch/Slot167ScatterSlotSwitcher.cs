/*
 * Moves the game from the main slot to a set of feature slots after a scatter, and back on Start.
 * PrepareForFeatureSpin turns the cheat area off and marks the next spin as featured. When
 * OneTimeLineActionDone then arrives, the scatter icons animate together, the switcher activates
 * the engines the response names, and the fade mask shows. A request made while the stopped
 * response is a scatter turns the cheat area back on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot167.Jackpot;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot167.SlotSwitch
{
	internal class Slot167ScatterSlotSwitcherComponent :ListenerSlotComponent, IListener<Start>, IListener<Slot167Events.PrepareForFeatureSpin>,
		IListener<Slot167Events.OneTimeLineActionDone>
	{
		private const string FadeMaskObjectName = "fade_mask";

		private bool _isNextSpinFeatured;

		private ControlNode _fadeMask;

		private IMultiModeSlotSwitcher _slotSwitcher;

		private ActionLauncher _actionLauncher;

		public override void Subscribe()
		{
			base.Subscribe();
			GameStateMachine.MakeRequest.Entered += OnRequest;
		}

		public override void Unsubscribe()
		{
			GameStateMachine.MakeRequest.Entered -= OnRequest;
			base.Unsubscribe();
		}

		public override void Deinitialize()
		{
			_actionLauncher.Dispose();
			base.Deinitialize();
		}

		protected IMultiModeSlotSwitcher CreateSlotSwitcher()
		{
			MultiEngineMachineEnvironment multiEngineMachineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
			Slot167SlotSwitcher slot167SlotSwitcher = new Slot167SlotSwitcher(multiEngineMachineEnvironment.SlotScene,
				multiEngineMachineEnvironment.MultiReelEngines);
			slot167SlotSwitcher.Initialize();
			return slot167SlotSwitcher;
		}

		private void OnRequest()
		{
			// Stop's current response is checked, so a scatter result re-enables the cheat area
			// that PrepareForFeatureSpin disabled.
			if (GameStateMachine.Stop.CurrentResponse.IsScatter)
			{
				MachineEnvironment.CheatArea.Active = true;
			}
		}

		/// <summary>
		/// Builds one parallel action that plays the scatter sound, starts the scatter animation at
		/// each active engine's position on engine 0, and waits out the animation's length.
		/// </summary>
		private AbstractIntervalAction GetIconsAnimation(IEnumerable<int> activeReelEngineIndexes)
		{
			MultiEngineMachineEnvironment multiEngineMachineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
			List<AbstractIntervalAction> list = new List<AbstractIntervalAction>();
			// Only the first scatter id supplies the animation duration and sound.
			int scatterIconId = Slot167Constants.ScatterIconIds[0];
			ReadOnlyCollection<MultiEngineReelMapping> reelMappings = multiEngineMachineEnvironment.ReelMappings;
			TelmeRia.Core.ReelEngine engine = multiEngineMachineEnvironment.MultiReelEngines.ReelEngines[0];
			float durationInMilliseconds = engine.IconModel.Icon(scatterIconId).GetActions()["anim"].DurationInMilliseconds;
			ISoundPlayerWrapper sound = engine.IconModel.GetIconSound(scatterIconId);
			list.Add(new FuncIntervalAction(delegate
			{
				sound.Play();
			}));
			foreach (int activeReelEngineIndex in activeReelEngineIndexes)
			{
				Monosyne.Rectangle bounds = reelMappings[activeReelEngineIndex].Bounds;
				// The mapping's bounds give the cell on the main engine whose stopped entity is
				// animated for that engine.
				Entity stopedEntity = engine.GetStopedEntity(bounds.X, bounds.Y);
				list.Add(new FuncIntervalAction(delegate
				{
					engine.StartAnimation(stopedEntity);
				}));
			}
			// The function actions take no time, so this empty interval gives the parallel action
			// the length of the scatter animation.
			list.Add(new EmptyIntervalAction(durationInMilliseconds));
			return new ParallelInterval(list);
		}

		public void Handle(Slot167Events.PrepareForFeatureSpin message)
		{
			MachineEnvironment.CheatArea.Active = false;
			_isNextSpinFeatured = true;
		}

		public void Handle(Start message)
		{
			_fadeMask.PostStateMachineEvent("default");
			// Switching to index 0 alone returns to the main slot.
			_slotSwitcher.Switch(0);
		}

		public async void Handle(Slot167Events.OneTimeLineActionDone message)
		{
			if (_isNextSpinFeatured)
			{
				// The flag is cleared before the await, so a second message during the animation
				// does nothing.
				_isNextSpinFeatured = false;
				SpinResponse currentResponse = GameStateMachine.Idle.CurrentResponse;
				int[] array = Slot167Helper.GetActiveEngineIndexes(currentResponse);
				await _actionLauncher.StartActionAsync(GetIconsAnimation(array));
				// Switching waits for the animation, so the scatters play on the main slot before
				// the feature slots take over.
				_slotSwitcher.Switch(array);
				_fadeMask.PostStateMachineEvent("show");
			}
		}
	}
	/// <summary>
	/// Registers activation controllers for slot 0 and slots 1 to 20; each pairs the scene node
	/// slot_N with reel engine N.
	/// </summary>
	internal class Slot167SlotSwitcher : MultiModeSlotSwitcherBase
	{
		private readonly MultiReelEngines _reelEngines;

		private readonly GameComponent _scene;

		public Slot167SlotSwitcher(GameComponent scene, MultiReelEngines reelEngines)
		{
			_scene = scene;
			_reelEngines = reelEngines;
		}

		public override void Initialize()
		{
			// Slot 0 gets default for both state names, while the others get show and default.
			SlotActivationController item = new SlotActivationController(0,
				_scene.FindById<AbstractNode>(string.Format("slot_{0}", 0)).GetArray(),
				_reelEngines.ReelEngines[0].GetArray(),
				"default",
				"default");
			base.ActivationControllers.Add(item);
			// Requires reel engines 1 to 20 and scene nodes slot_1 to slot_20 to exist.
			for (int i = 1; i < 21; i++)
			{
				string id = string.Format("slot_{0}", i);
				AbstractNode node = _scene.FindById<AbstractNode>(id);
				base.ActivationControllers.Add(new SlotActivationController(i,
					node.GetArray(),
					_reelEngines.ReelEngines[i].GetArray(),
					"show",
					"default"));
			}
		}
	}
}
