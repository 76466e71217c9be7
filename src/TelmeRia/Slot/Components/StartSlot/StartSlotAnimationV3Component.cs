using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Machines;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Components.StartSlot
{
    /// <summary>
    /// Plays the start-slot scene once when the slot has started: the scene is loaded onto the slot,
    /// its state machine is sent the animation state, and the scene is removed when the animation
    /// is over. It counts as a popup while it plays. It is not played when the game starts in free
    /// spins or in the middle of a bonus.
    /// </summary>
    public class StartSlotAnimationV3Component : EnvironmentComponent
    {
        private const string ScenePath = "slot/popups/start-slot/scene.object";

        private readonly string _animStateName;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private IResourceFactory _resourceFactory;
        private ContainerNode _scene;

        protected AbstractNode Animation { get; private set; }

        public StartSlotAnimationV3Component(string animStateName = "anim")
        {
            _animStateName = animStateName;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _resourceFactory = context.ResourceFactory;
            _scene = context.Scene;
        }

        public override async void OnSlotStarted()
        {
            base.OnSlotStarted();
            if (!IsEnable())
            {
                return;
            }

            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            try
            {
                await CreateAnimationAsync();
                await PlayAnimationAsync(_cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                FreeAnimation();
                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            }
        }

        protected virtual Task CreateAnimationAsync()
        {
            Animation = _resourceFactory.Load<AbstractNode>(ScenePath);
            _scene.AddChild(Animation);
            return Task.CompletedTask;
        }

        protected virtual Task PlayAnimationAsync(CancellationToken token)
        {
            return Animation.PostStateMachineEventAsync(_animStateName, token);
        }

        protected virtual bool IsEnable()
        {
            return StartGameResponse.CurrentFreeSpins == 0 && !StartGameResponse.IsBonus;
        }

        private void FreeAnimation()
        {
            if (Animation == null)
            {
                return;
            }

            _scene.RemoveChild(Animation, ComponentRemoveMode.Dispose);
            Animation = null;
        }

        public override void Dispose()
        {
            _cancellationTokenSource.Cancel();
            base.Dispose();
        }
    }
}
