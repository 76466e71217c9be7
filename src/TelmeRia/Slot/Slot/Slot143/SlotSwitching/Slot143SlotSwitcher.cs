/*
 * Swaps the machine between the base-game reel set (engine 0) and the free-spins reel set (engine
 * 1). It toggles which engine is active and posts hide, show and default events to the scene nodes
 * while the flip sound plays. IsSlotReady is false during a switch. It returns to true, and
 * OnSlotReady fires, once every awaited transition has finished. The _fromFreeSpins flag makes the
 * return to the base game play its hide/show transition only when coming back from free spins.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot143.SlotSwitching
{
	internal class Slot143SlotSwitcher
	{
		private const string MainSlotName = "slot_0";
		private const string AdditionalSlotName = "free_spins_reels";
		private const string FlipReelsSoundName = "feature_flip_reels";
		private const string SlotBgId = "bg_back";

		private readonly MultiReelEngines _multiReelEngines;
		private readonly ControlNode _baseGameSlot;
		private readonly ControlNode _freeSpinsSlot;
		private readonly ControlNode _slotBg;
		private readonly SoundPlayerNode _flipReelsSound;

		private bool _fromFreeSpins;
		private bool _isEnginesSwitched;

		public bool IsSlotReady { get; private set; } = true;
		public event Action OnSlotReady;

		public Slot143SlotSwitcher(GameComponent scene, MultiReelEngines multiReelEngines, GameComponent soundsScene)
		{
			_baseGameSlot = scene.FindById<ControlNode>(MainSlotName);
			_freeSpinsSlot = scene.FindById<ControlNode>(AdditionalSlotName);
			_slotBg = scene.FindById<ControlNode>(SlotBgId);
			_multiReelEngines = multiReelEngines;
			_flipReelsSound = soundsScene.FindById<AbstractNode>(FlipReelsSoundName).GetSound();
		}

		public void SetSlotBusy()
		{
			// Once the free-spins engine is active, the slot is not marked busy, so waiters are
			// not blocked.
			if (_isEnginesSwitched)
				return;
			IsSlotReady = false;
		}

		public async Task SwitchEngines(int freeSpinsCount)
		{
			IsSlotReady = false;
			_flipReelsSound.Play();
			// Zero free spins means a return to the base game. Any positive count switches to the
			// free-spins reels.
			if (freeSpinsCount == 0)
			{
				_multiReelEngines.ReelEngines[0].Active = true;
				// The animated transition runs only when returning from free spins. Otherwise only
				// the default events are posted and engine 1 is deactivated.
				if (_fromFreeSpins)
				{
					_fromFreeSpins = false;
					await _freeSpinsSlot.PostStateMachineEventAsync("hide");
					_slotBg.PostStateMachineEvent("default");
					_baseGameSlot.Visible = true;
					await _baseGameSlot.PostStateMachineEventAsync("show");
				}

				_baseGameSlot.PostStateMachineEvent("default");
				_freeSpinsSlot.PostStateMachineEvent("default");
				_multiReelEngines.ReelEngines[1].Active = false;
				_isEnginesSwitched = false;
			}
			else
			{
				// The base slot finishes hiding before the engines are swapped and the free-spins
				// slot is shown.
				await _baseGameSlot.PostStateMachineEventAsync("hide");
				_multiReelEngines.ReelEngines[0].Active = false;
				_multiReelEngines.ReelEngines[1].Active = true;
				_slotBg.PostStateMachineEvent("show");
				_baseGameSlot.Visible = false;
				await _freeSpinsSlot.PostStateMachineEventAsync("show");
				_fromFreeSpins = true;
				_isEnginesSwitched = true;
			}
			_flipReelsSound.Stop();
			MakeSlotReady();
		}

		private void MakeSlotReady()
		{
			IsSlotReady = true;
			OnSlotReady?.Invoke();
		}
	}
}
