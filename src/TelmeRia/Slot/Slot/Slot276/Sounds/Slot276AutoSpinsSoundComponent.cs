/*
 * Controls the looping reel-spin sound during auto spins. The sound plays when auto spins start
 * and stops when they end. It also stops when the game enters the Scatter state. When the
 * EndOfFreeSpins state is left, it resumes only if auto spins are still active. Lookups in the
 * sound scene are deferred until the first sound event.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common;
using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;

namespace TelmeRia.Slot.Slot.Slot276.Sounds
{
	internal class Slot276AutoSpinsSoundComponent : SlotComponent, IListener<AutoSpinEvents.End>, IListener<AutoSpinEvents.Start>
	{
		private readonly Slot276AutoSpinsSoundController _autoSpinsSoundController;

		private readonly BaseState _endOfFreeSpins;

		private readonly BaseState _scatterGame;

		private readonly ISlotSceneProvider _slotSceneProvider;

		private readonly IEventAggregator _eventAggregator;

		/// <summary>
		/// The value is read from the game scene each time it is used. If the scene is not a
		/// GraphicsSlotGame, the cast throws InvalidCastException.
		/// </summary>
		private bool _isAutoSpins => ((GraphicsSlotGame)(object)_slotSceneProvider.GameScene).SlotStateListener.IsAutoSpins;

		public Slot276AutoSpinsSoundComponent(Slot276AutoSpinsSoundController autoSpinsSoundController, IGameStateMachine stm, ISlotSceneProvider slotSceneProvider, IEventAggregator eventAggregator)
		{
			_autoSpinsSoundController = autoSpinsSoundController;
			_slotSceneProvider = slotSceneProvider;
			_eventAggregator = eventAggregator;
			_scatterGame = stm.GetState<BaseState>("Scatter");
			_endOfFreeSpins = stm.GetState<BaseState>("EndOfFreeSpins");
		}

		public override void Subscribe()
		{
			base.Subscribe();
			_eventAggregator.AddListener(this);
			_scatterGame.Entered += StartFeatureFreeSpins;
			_endOfFreeSpins.Exited += EndFreeSpins;
		}

		public override void Unsubscribe()
		{
			_eventAggregator.RemoveListener(this);
			_scatterGame.Entered -= StartFeatureFreeSpins;
			_endOfFreeSpins.Exited -= EndFreeSpins;
			base.Unsubscribe();
		}

		private void StartFeatureFreeSpins()
		{
			_autoSpinsSoundController.StopSound();
		}

		/// <summary>
		/// Without this check, the spin sound would resume after free spins even when auto spins
		/// are off.
		/// </summary>
		private void EndFreeSpins()
		{
			if (_isAutoSpins)
			{
				_autoSpinsSoundController.Play();
			}
		}

		public void Handle(AutoSpinEvents.End e)
		{
			_autoSpinsSoundController.StopSound();
		}

		public void Handle(AutoSpinEvents.Start e)
		{
			_autoSpinsSoundController.Play();
		}
	}

	internal class Slot276AutoSpinsSoundController
	{
		private Lazy<AbstractNode> _autoSpinSound;

		public Slot276AutoSpinsSoundController(ISlotSceneProvider slotSceneProvider)
		{
			// Both Play and StopSound go through this node, so "reels_spin_1" is searched for in
			// SoundScene only once, on the first call.
			_autoSpinSound = new Lazy<AbstractNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("reels_spin_1"));
		}

		public void Play()
		{
			_autoSpinSound.Value.PostStateMachineEvent("sound");
		}

		public void StopSound()
		{
			_autoSpinSound.Value.PostStateMachineEvent("stop_sound");
		}
	}
}
