/*
 * Drives the door and fade overlay for this slot's scene. OnGameSceneLoaded must run first,
 * because it looks up the "sticky_holder" and "door" nodes, attaches a new fader under the sticky
 * holder and builds an activator on the game's frame pulse, and the other members read those
 * fields. Door, fade and sound steps are offered two ways: as interval actions that callers can
 * chain into sequences, and as Task methods that run one action on the shared activator until it
 * finishes. OpenDoor and CloseDoor instead post state-machine events to the door node and return
 * without waiting.
 */
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Threading;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot113
{
    internal class Slot113DoorOpenerComponent : SlotComponent
    {
        /// <summary>
        /// These names serve both as the door node's animation names and as its state-machine event
        /// names.
        /// </summary>
        private const string DoorOpeningName = "door_opening";
        private const string DoorClosingName = "door_closing";
        private const string DoorClosedName = "door_closed";

        private ContainerNode _stickyHolder;
        private ControlNode _doorObject;
        private FaderSceneNode _fader;
        private ActionActivator _actionActivator;
        private SlotStateListener _slotStateListener;

        public override void OnGameSceneLoaded(GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);

            _stickyHolder = scene.FindById<ContainerNode>("sticky_holder");
            _doorObject = scene.FindById<ControlNode>("door");
            _slotStateListener = ((GraphicsSlotGame) MachineEnvironment.GameScene).SlotStateListener;

            // A single activator serves every Task method, and each call replaces its action
            // before starting it.
            _actionActivator = new ActionActivator(MachineEnvironment.GameScene.Game.FramePulse);

            _fader = new FaderSceneNode(MachineEnvironment.GameScene.Game);
            _stickyHolder.AddChild(_fader);
        }

        public AbstractIntervalAction GetShowFadeAnimation()
        {
            return _fader.GetShowFadeAnimation();
        }

        public AbstractIntervalAction GetHideFadeAnimation()
        {
            return _fader.GetHideFadeAnimation();
        }

        private AbstractIntervalAction GetDoorAnimation(string state)
        {
            return _doorObject.GetAnimation(state);
        }

        public AbstractIntervalAction GetDoorOpenAnimation()
        {
            return GetDoorAnimation(DoorOpeningName);
        }

        /// <summary>
        /// Plays the closing animation and then the closed-state animation, one after the other.
        /// </summary>
        public AbstractIntervalAction GetDoorCloseAnimation()
        {
            return new SequenceInterval(
                GetDoorAnimation(DoorClosingName),
                GetDoorAnimation(DoorClosedName)
            );
        }

        public Task ShowFadeAsync()
        {
            return StartActionAsync(GetShowFadeAnimation());
        }

        public Task HideFadeAsync()
        {
            return StartActionAsync(GetHideFadeAnimation());
        }

        public void OpenDoor()
        {
            _doorObject.PostStateMachineEvent(DoorOpeningName);
        }

        public void CloseDoor()
        {
            // Posts the closed state directly with no closing step, unlike CloseDoorAsync.
            _doorObject.PostStateMachineEvent(DoorClosedName);
        }

        public Task OpenDoorAsync()
        {
            return StartActionAsync(GetDoorOpenAnimation());
        }

        public Task CloseDoorAsync()
        {
            return StartActionAsync(GetDoorCloseAnimation());
        }

        /// <summary>
        /// Sends the auto-spin sound message only while auto spins are running and does nothing
        /// otherwise.
        /// </summary>
        public void PlaySound()
        {
            if (_slotStateListener.IsAutoSpins)
            {
                MachineEnvironment.EventAggregator.SendMessageAsync(new TelmeRia.Slot.Events.AutoSpinEvents.PlaySound());
            }
        }

        public void MuteSound()
        {
            if (_slotStateListener.IsAutoSpins)
            {
                MachineEnvironment.EventAggregator.SendMessageAsync(new TelmeRia.Slot.Events.AutoSpinEvents.StopSound());
            }
        }

        public AbstractIntervalAction GetPlaySoundAnimation()
        {
            return new FuncIntervalAction(PlaySound);
        }

        public AbstractIntervalAction GetMuteSoundAnimation()
        {
            // Stops the start-spin sound first, then MuteSound sends the auto-spin stop message if
            // auto spins are on.
            var stopStartSpinSound = ActionPlans.Sounds.Stop(MachineEnvironment.RegularSpinSoundModel.GetStartSpinSound());
            var stopAutoSpinSound = new FuncIntervalAction(MuteSound);
            return new SequenceInterval(stopStartSpinSound, stopAutoSpinSound);
        }

        private async Task StartActionAsync(AbstractIntervalAction action)
        {
            _actionActivator.Action = action;
            _actionActivator.Start();

            // Waits for the action's Done event, and ConfigureAwait(false) lets the continuation
            // run on any thread.
            await TaskHelpers.FromEvent(a => action.Done += a, a => action.Done -= a).ConfigureAwait(false);

            // Returns to the game thread so that the activator is stopped there after the action
            // completes.
            await SwitchContext.To(MachineEnvironment.GameScene.Game.Platform.GameThreadEnvironment);

            _actionActivator.Stop();
        }
    }
}
