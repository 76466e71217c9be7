using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.ReferenceAnticipators;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The anticipators of a machine of several reel engines: entry i of the environment's AnticipatorActivator
    /// belongs to engine i (the multi-engine action plans read it so). Each engine's anticipators are looked up
    /// in the anticipator scene with its own convention's names formatted with the engine index, for the
    /// anticipation icons of its own game config.
    /// </summary>
    public class MultiEngineAnticipatorActivatorComponent : ReferenceAnticipatorsActivatorComponent
    {
        private readonly List<ReferenceAnticipatorDto> _engineDtos = new List<ReferenceAnticipatorDto>();

        public override void ProcessEnvironment()
        {
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            _anticipatorsScene = _resourceFactory.Load(_resourceConvention.AnticipatorsPath, environment.SlotScene);
            _anticipatorsScene.Initialize();

            var activators = new List<IReelAnimationActivator>();
            for (var engineIndex = 0; engineIndex < environment.EnginesCount; engineIndex++)
            {
                var dto = GetAnticipatorDto(environment, engineIndex);
                var engineActivators = CreateAnticipatorActivator(dto);
                _engineDtos.Add(dto);
                // Every composite the engine gets wraps the same activators: one stands for the engine.
                activators.Add(engineActivators.Count > 0
                    ? engineActivators[0]
                    : new CompositeReelAnimationActivator(new List<IReelAnimationActivator>()));
            }

            environment.AnticipatorActivator = activators;
        }

        /// <summary>
        /// Each engine's activators anticipate on that engine's reels.
        /// </summary>
        public override void Initialize()
        {
            var reelEngines = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines;
            for (var engineIndex = 0; engineIndex < _engineDtos.Count; engineIndex++)
            {
                var dto = _engineDtos[engineIndex];
                if (dto.AnticipatorsActivator != null)
                    dto.AnticipatorsActivator.Engine = reelEngines[engineIndex];
                if (dto.AnticipatorsBgActivator != null)
                    dto.AnticipatorsBgActivator.Engine = reelEngines[engineIndex];
            }
        }

        protected virtual ReferenceAnticipatorDto GetAnticipatorDto(MultiEngineMachineEnvironment environment, int engineIndex)
        {
            var convention = environment.MultiSlotParams.Params[engineIndex].ResourceConvention;
            return new MultiEngineReferenceAnticipatorDto
            {
                EngineIndex = engineIndex,
                AnticipatorsContainerTemplate = string.Format(convention.AnticipatorsContainerTemplate, engineIndex),
                AnticipatorsBgContainerTemplate = string.Format(convention.AnticipatorsBgContainerTemplate, engineIndex),
                SlotStartTemplate = string.Format(convention.SlotStartHolderName, engineIndex),
                AnticipatorTemplate = string.Format(convention.AnticipatorTemplate, engineIndex),
                AnticipatorBgTemplate = string.Format(convention.AnticipatorBgTemplate, engineIndex),
                AnticipationIcons = environment.MultiGameConfigs[engineIndex].AnticipationConfig.AnticipationIcons
            };
        }
    }
}
