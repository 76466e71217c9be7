/*
 * Turns rocks removed from the reels into particles that fly to a finish point. On
 * RocksDeletedEvent the controller creates particle view models from the deleted positions and the
 * animation provider builds their flights. The particles are then parented to the wrap holder and
 * all flights run in parallel. Afterwards they are detached and deleted, and
 * CollectRockAnimationEvent is sent. Initialize looks up both scene nodes by the holder name
 * convention and must run before any event is handled.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Slot.Slot213.AnimationProviders;
using TelmeRia.Slot.Slot.Slot213.Controllers;
using TelmeRia.Slot.Slot.Slot213.Events;
using TelmeRia.Slot.Slot.Slot213.Models;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    /// <summary>
    /// Создание и анимация частиц при облете камнями точки финиша.
    /// </summary>
    internal class Slot213RocksParticleComponent : ListenerSlotComponent, 
        IListener<RocksDeletedEvent>
    {
        private readonly IParticleAnimationProvider _particleAnimationProvider;
        private readonly IParticleNameConvention _particleNameConvention;
        private readonly IHolderNameConvention _holderNameConvention;
        
        // Позиция ячейки начала отсчета анимации
        private readonly int _correctStartRockPosition;

        private Slot213RocksParticleController _particleController;
        private ActionLauncher _actionLauncher;
        private GameComponent _endParticlePoint;
        private GameComponent _holder;

        public Slot213RocksParticleComponent(IParticleAnimationProvider particleAnimationProvider,
            IParticleNameConvention particleNameConvention, IHolderNameConvention holderNameConvention, int correctStartRockPosition = 0)
        {
            _particleAnimationProvider = particleAnimationProvider;
            _particleNameConvention = particleNameConvention;
            _holderNameConvention = holderNameConvention;
            _correctStartRockPosition = correctStartRockPosition;
        }

        public override void Initialize()
        {
            base.Initialize();

            _endParticlePoint = MachineEnvironment.SlotScene.FindById(_holderNameConvention.EndFlyHolderName);
            _particleController = 
                new Slot213RocksParticleController(new ParticleBuilder(MachineEnvironment.ResourceFactory), _correctStartRockPosition);
            // Launched actions run on the frame pulse and are tied to the machine's cancellation
            // source.
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
            _holder = MachineEnvironment.SlotScene.FindById(_holderNameConvention.WrapHolderName);
        }

        public async void Handle(RocksDeletedEvent message)
        {
            IList<ParticleViewModel> particleModels = _particleController.CreateParticleViewModels(message.DeletedPositions, MachineEnvironment.CancellationTokenSource.Token, _particleNameConvention.ParticleResourcesPath);

            // With no particles, nothing is animated and CollectRockAnimationEvent is not sent.
            if (particleModels.Count == 0)
            {
                return;
            }

            // All particles fly to the same end point, playing the "show" state on the way and
            // "hide" at the end.
            var particleAnimationData = new ParticleAnimationData(
                _endParticlePoint,
                "show", 
                "hide");
            
            IList<AbstractIntervalAction> actions = _particleAnimationProvider.GetParticlesFlyAnimations(particleModels, particleAnimationData);

            // Particles join the holder only now, right before their flights start.
            AddComponentsInHolder(particleModels);

            // Waits for the combined parallel action before any particle is detached.
            await _actionLauncher.StartActionAsync(new ParallelInterval(actions.ToArray()));

            RemoveComponentsFromHolder(particleModels);

            _particleController.DeleteAll();

            // Sent only after cleanup, so listeners receive it once the particles are removed and
            // deleted.
            MachineEnvironment.EventAggregator.SendMessage<CollectRockAnimationEvent>();
        }

        private void AddComponentsInHolder(IList<ParticleViewModel> particleViewModels)
        {
            foreach (ParticleViewModel particleViewModel in particleViewModels)
            {
                _holder.AddChild(particleViewModel.Particle);
            }
        }

        private void RemoveComponentsFromHolder(IList<ParticleViewModel> particleViewModels)
        {
            // With no holder found in Initialize, there is nothing to detach.
            if (_holder == null)
            {
                return;
            }

            foreach (ParticleViewModel particleViewModel in particleViewModels)
            {
                _holder.RemoveChild(particleViewModel.Particle);
            }
        }

        public override void Dispose()
        {
            // Teardown stops the launcher first, then detaches and deletes whatever particles the
            // controller still holds, which covers a flight interrupted partway.
            _actionLauncher?.Dispose();
            RemoveComponentsFromHolder(_particleController?.ParticlesModels);
            _particleController?.DeleteAll();
            base.Dispose();
        }
    }
}
