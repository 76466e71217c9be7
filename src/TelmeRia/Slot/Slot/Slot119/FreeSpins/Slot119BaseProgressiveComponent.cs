/*
 * Forms the shared base of the free-spins progressive feature. It builds one set of helpers on
 * Initialize and wires them to one progressive state helper: fly objects, fly targets, slot
 * switcher, updater, parser, animation provider, fake reels and music switcher. Bus messages and
 * game-state-machine events are turned into virtual hooks (auto-spin start/end, free-spins start,
 * before-end, end), each given the current stop response, and subclasses fill those hooks in. A
 * single lazily created ActionActivator runs the feature's actions. It pauses while the game scene
 * is inactive and is emptied on Deinitialize when free spins are present.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Slots.Common;
using Start = TelmeRia.Slot.Events.AutoSpinEvents.Start;
using End = TelmeRia.Slot.Events.AutoSpinEvents.End;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    internal class Slot119BaseProgressiveComponent: ListenerSlotComponent, IListener<Start>, IListener<End>, IListener<StartFreeSpinsClose>, IListener<TelmeRia.Core.EventArgs.FreeSpins.End>, IRunnerComponent
    {
        /// <summary>
        /// Passed to the parser together with the progressive icon id.
        /// </summary>
        protected readonly int[] FreeSpinsSlotsPassOrder;
        protected readonly int FreeSpinsProgressiveIconId;
        /// <summary>
        /// Handed to the animation provider as the icon it substitutes into reel cells.
        /// </summary>
        protected readonly int FreeSpinsProgressiveIconFakeId;
        protected readonly int ProgressiveIconFlyDelay;
        
        /// <summary>
        /// Created on first use by GetActionActivator; null until then, which is why the pause
        /// handler checks it.
        /// </summary>
        protected ActionActivator ActionActivator;
        protected Slot119ProgressiveStateHelper ProgressiveStateHelper;
        protected Slot119FlyObjectProvider FlyObjectProvider;
        protected Slot119FlyTargetProvider FlyTargetProvider;
        protected Slot119SlotSwitcher SlotSwitcher;
        protected Slot119ProgressiveUpdater ProgressiveUpdater;
        protected Slot119ProgressiveParser ProgressiveParser;
        protected Slot119AnimationActionsProvider AnimationActionsProvider;
        protected Slot119SmartFakeReelsProvider SmartFakeReelsProvider;
        protected Slot119MusicSwitcher SoundSwitcher;

        public Slot119BaseProgressiveComponent(int[] freeSpinsSlotsPassOrder, 
                                               int freeSpinsProgressiveIconId, 
                                               int freeSpinsProgressiveIconFakeId,
                                               int iconFlyDelay)
        {
            FreeSpinsSlotsPassOrder = freeSpinsSlotsPassOrder;
            FreeSpinsProgressiveIconId = freeSpinsProgressiveIconId;
            FreeSpinsProgressiveIconFakeId = freeSpinsProgressiveIconFakeId;
            ProgressiveIconFlyDelay = iconFlyDelay;
        }

        /// <summary>
        /// The state helper is created first because the fly target provider, slot switcher,
        /// updater and parser all receive it. Every Create method is virtual, so subclasses can
        /// swap a helper without changing this order.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // The engines, response holder and icon enumerators of a multi-engine environment feed
            // the helpers below.
            var multiMachineEnvironment = MachineEnvironment as MultiEngineMachineEnvironment;           
            ProgressiveStateHelper = CreateProgressiveStateHelper();
            FlyObjectProvider = new Slot119FlyObjectProvider(MachineEnvironment.SlotScene, MachineEnvironment.ResourceFactory);
            FlyTargetProvider = CreateFlyTargetProvider();
            SlotSwitcher = CreateSlotSwitcher(multiMachineEnvironment.MultiReelEngines, ProgressiveStateHelper);
            ProgressiveUpdater = CreateProgressiveUpdater();
            ProgressiveParser = CreateProgressiveParser(multiMachineEnvironment.MultiResponseHolder, multiMachineEnvironment.MultiReelEngines, ProgressiveStateHelper);
            AnimationActionsProvider = CreateAnimationActionsProvider(multiMachineEnvironment.MultiReelEngines);
            SmartFakeReelsProvider = new Slot119SmartFakeReelsProvider(multiMachineEnvironment.MultIconEnumerators);    
            SoundSwitcher = new Slot119MusicSwitcher(MachineEnvironment.SoundsScene, MachineEnvironment.Game);
            
            // OnGameStart removes itself on first entry. The other two handlers are removed in
            // Unsubscribe.
            GameStateMachine.InitGame.ParamedEntered += OnGameStart;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
            MachineEnvironment.GameScene.ActiveChanged += GameSceneActiveChanged;
        }

        protected virtual Slot119ProgressiveStateHelper CreateProgressiveStateHelper()
        {
            return new Slot119ProgressiveStateHelper();
        }

        protected virtual Slot119FlyTargetProvider CreateFlyTargetProvider()
        {
            return new Slot119FlyTargetProvider(MachineEnvironment.SlotScene, ProgressiveStateHelper);
        }

        protected virtual Slot119SlotSwitcher CreateSlotSwitcher(MultiReelEngines multiReelEngines, Slot119ProgressiveStateHelper stateHelper)
        {
            return new Slot119SlotSwitcher(MachineEnvironment.SlotScene, multiReelEngines, stateHelper);
        }
        
        protected virtual Slot119ProgressiveUpdater CreateProgressiveUpdater()
        {
            return new Slot119ProgressiveUpdater(MachineEnvironment.SlotScene, ProgressiveStateHelper);
        }

        protected virtual Slot119ProgressiveParser CreateProgressiveParser(MultiEngineResponseHolder responseHolder, MultiReelEngines multiReelEngines, Slot119ProgressiveStateHelper stateHelper)
        {
            return new Slot119ProgressiveParser(responseHolder, multiReelEngines, stateHelper,
                FreeSpinsProgressiveIconId, FreeSpinsSlotsPassOrder);
        }

        protected virtual Slot119AnimationActionsProvider CreateAnimationActionsProvider(MultiReelEngines multiReelEngines)
        {
            return new Slot119AnimationActionsProvider(MachineEnvironment.SlotScene, multiReelEngines, FreeSpinsProgressiveIconFakeId);
        }

        /// <summary>
        /// Ties the activator's pause to the scene's active flag, but only once it exists and has
        /// started, so an idle activator is left alone.
        /// </summary>
        protected virtual void GameSceneActiveChanged(GameComponent obj)
        {
            if (ActionActivator != null && ActionActivator.Started)
            {
                ActionActivator.Pause = !obj.Active;
            }
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            
            // Guarded because the state machine may be absent at teardown. The scene handler is
            // removed regardless.
            if (GameStateMachine != null)
            {
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }
            MachineEnvironment.GameScene.ActiveChanged -= GameSceneActiveChanged;
        }

        /// <summary>
        /// When a current stop response exists and has no free spins, the method returns early. In
        /// all other cases, including a null state machine or response, the running action is
        /// replaced with a zero-length empty action, creating the activator if it doesn't exist
        /// yet.
        /// </summary>
        public override void Deinitialize()
        {
            base.Deinitialize();
            
            if (GameStateMachine?.Stop.CurrentResponse != null && GameStateMachine.Stop.CurrentResponse.FreeSpins.Count == 0)
            {
                return;
            }
            
            GetActionActivator().Action = new EmptyIntervalAction(0);
        }

        /// <summary>
        /// The first call creates the activator on the game's frame pulse with the given action,
        /// which may be null. Later calls replace the action only when a non-null one is passed, so
        /// calling with no argument just returns the shared activator.
        /// </summary>
        protected ActionActivator GetActionActivator(AbstractAction action = null)
        {
            if (ActionActivator == null)
            {
                ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, action);
            }
            else if (action != null)
            {
                ActionActivator.Action = action;
            }
            return ActionActivator;
        }

        /// <summary>
        /// Message handlers only forward to the virtual hooks, passing the state machine's current
        /// stop response where a response is needed.
        /// </summary>
        public void Handle(StartFreeSpinsClose message)
        {
            OnFreeSpinsStart(GameStateMachine.Stop.CurrentResponse);
        }
        
        public void Handle(Start message)
        {
            OnAutoSpinsStart();
        }
        
        public void Handle(End message)
        {
            OnAutoSpinsEnd();
        }
        
        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.End message)
        {
            OnBeforeFreeSpinsEnd(GameStateMachine.Stop.CurrentResponse);
        }
        
        /// <summary>
        /// Runs on the end-of-free-spins-to-idle transition, after OnBeforeFreeSpinsEnd has already
        /// been called from the free-spins End message.
        /// </summary>
        private void OnFreeSpinsEnded(Event e)
        {
            OnFreeSpinsEnd(GameStateMachine.Stop.CurrentResponse);
        }

        /// <summary>
        /// Unsubscribes after the first game entry; an override that doesn't call the base stays
        /// subscribed.
        /// </summary>
        protected virtual void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;
        }
        
        /// <summary>
        /// The empty hooks and Run do nothing in this class; subclasses supply the behaviour.
        /// </summary>
        protected virtual void OnAutoSpinsStart()
        {
        }
        
        protected virtual void OnAutoSpinsEnd()
        {
        }
        
        protected virtual void OnFreeSpinsStart(SpinResponse current)
        {
        }
        
        protected virtual void OnBeforeFreeSpinsEnd(SpinResponse current)
        {
        }
        
        protected virtual void OnFreeSpinsEnd(SpinResponse current)
        {
        }

        public virtual void Run(Awaiter<bool> awaiter = null)
        {
        }
    }
}
