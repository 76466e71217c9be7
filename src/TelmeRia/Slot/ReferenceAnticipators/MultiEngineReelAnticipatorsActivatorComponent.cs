/*
 * Builds the anticipator activators for one engine of a multi-engine slot. For each anticipation
 * icon it looks up one component per reel of the engine chosen by the DTO's EngineIndex and hands
 * the gathered components to the optional optimizer. It then creates a
 * MultiEngineReelAnticipatorsActivator, each with its own render, for the foreground and the
 * background container, whichever exist in the slot scene. Both activators are stored back on the
 * DTO and wrapped into composites returned to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Vector2D = Monosyne.Vector2D;

namespace TelmeRia.Slot.ReferenceAnticipators
{
    internal class MultiEngineReferenceAnticipatorDto : ReferenceAnticipatorDto
    {
        /// <summary>
        /// Selects which entry of MultiGameConfigs supplies the reel count.
        /// </summary>
        public int EngineIndex;
    }

    internal class MultiEngineReelAnticipatorsActivatorComponent : MultiEngineAnticipatorActivatorComponent
    {
        protected override IList<IReelAnimationActivator> CreateAnticipatorActivator(ReferenceAnticipatorDto dto)
        {
            var animatedIcons = new Dictionary<int, List<GameComponent>>();
            var animatedIconsBg = new Dictionary<int, List<GameComponent>>();
            var activators = new List<IReelAnimationActivator>();
            var nameConvention = new AnimationNameConvention();

            // Both casts throw InvalidCastException unless the DTO and MachineEnvironment are the
            // multi-engine types.
            var reelAnticipatorsHolder = (MultiEngineReferenceAnticipatorDto)dto;
            var multiEngineMachineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            var reelAnticipatorsHolderGc =
                _slotScene.BfSearch<GameComponent>(dto.AnticipatorsContainerTemplate);
            var reelAnticipatorsBgHolderGc =
                _slotScene.BfSearch<GameComponent>(dto.AnticipatorsBgContainerTemplate);
            var slotStartTransform = _slotScene.BfSearch<GameComponent>(dto.SlotStartTemplate)
                .GetTransformModel();
            // The slot start holder's position becomes the origin from which reel x-positions are
            // measured.
            var offset = new Monosyne.Vector2D(slotStartTransform.Position.X, slotStartTransform.Position.Y);

            foreach (var icon in dto.AnticipationIcons)
            {
                var anticipators = new List<GameComponent>();
                var anticipatorsBg = new List<GameComponent>();
                // One lookup per reel: the loop bound is the number of entries in the engine's
                // ReelsHeight array.
                for (int i = 0; i < multiEngineMachineEnvironment.MultiGameConfigs[reelAnticipatorsHolder.EngineIndex].StaticConfig.ReelsHeight.Length; i++)
                {
                    // Example: template "anticipator_", icon 7 and reel 2 give
                    // "anticipator_7_reel_2".
                    var animatedIconName = $"{dto.AnticipatorTemplate}{icon}_reel_{i}";
                    var animatedIconBgName = $"{dto.AnticipatorBgTemplate}{icon}_reel_{i}";
                    var anticipatorGc = _anticipatorsScene
                        .BfSearch<GameComponent>(animatedIconName);
                    var anticipatorBgGc = _anticipatorsScene
                        .BfSearch<GameComponent>(animatedIconBgName);

                    // A missing component is skipped without a placeholder, so list positions
                    // match reel numbers only when every reel's component exists.
                    if (anticipatorGc != null)
                        anticipators.Add(anticipatorGc);
                    if (anticipatorBgGc != null)
                        anticipatorsBg.Add(anticipatorBgGc);
                }

                // Dictionary.Add throws if AnticipationIcons lists the same icon twice.
                animatedIcons.Add(icon, anticipators);
                animatedIconsBg.Add(icon, anticipatorsBg);
            }

            if (Optimizer != null)
            {
                // These checks count icons, not components, so the optimizer can receive an empty
                // sequence.
                if (animatedIconsBg.Count > 0)
                    Optimizer.OptimizeAnticipatorBackgrounds(animatedIconsBg.Values.SelectMany(x => x));
                if (animatedIcons.Count > 0)
                    Optimizer.OptimizeAnticipatorBorders(animatedIcons.Values.SelectMany(x => x));
            }

            if (reelAnticipatorsHolderGc != null)
            {
                var render = ReferenceAnticipatorsRenderBuilder.GetReferenceAnticipatorsRender(_game);
                reelAnticipatorsHolderGc.AddChild(render.GameComponent);
                // The render goes under the container in the scene and is also added to _tickable.
                _tickable.AddChild(render.GameComponent);
                dto.AnticipatorsActivator = new MultiEngineReelAnticipatorsActivator(animatedIcons,
                    nameConvention, render, offset);
                activators.Add(dto.AnticipatorsActivator);
            }

            if (reelAnticipatorsBgHolderGc != null)
            {
                var render = ReferenceAnticipatorsRenderBuilder.GetReferenceAnticipatorsRender(_game);
                reelAnticipatorsBgHolderGc.AddChild(render.GameComponent);
                _tickable.AddChild(render.GameComponent);
                dto.AnticipatorsBgActivator = new MultiEngineReelAnticipatorsActivator(animatedIconsBg,
                    nameConvention, render, offset);
                activators.Add(dto.AnticipatorsBgActivator);
            }

            var resultList = new List<IReelAnimationActivator>();
            // One composite per configured anticipation icon, each holding its own copy of the
            // list but sharing the same activator instances.
            for (var index = 0; index < _anticipationIcons.Length; index++)
                resultList.Add(new CompositeReelAnimationActivator(activators.ToList()));

            return resultList;
        }
    }
}
