/*
 * Base component that loads the anticipators scene and turns it into reel animation activators for
 * the machine. Load keeps the resource factory, game and name convention. ProcessEnvironment loads
 * and initializes the scene, builds the DTO and publishes the activators on MachineEnvironment.
 * Initialize then gives the activators the reel engine, which Start needs.
 * CreateAnticipatorActivator, CreateReferenceAnticipatorsActivator and GetAnticipatorDto are
 * virtual, so subclasses can change naming, lookup or the activator type.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Vector2D = Monosyne.Vector2D;
using Slots.Common.Machines;

namespace TelmeRia.Slot.ReferenceAnticipators
{
    public class ReferenceAnticipatorsActivatorComponent : AnticipatorsActivatorComponent
    {
        protected IResourceFactory _resourceFactory;
        protected Monosyne.Game _game;
        protected IResourceNameConvention _resourceConvention;
        protected GameComponent _anticipatorsScene;
        /// <summary>
        /// Taken from the DTO after creation so Initialize can set Engine; stays null if the slot
        /// scene has no matching container.
        /// </summary>
        protected IReelAnimationActivator _anticipatorsActivator;
        protected IReelAnimationActivator _anticipatorsBgActivator;
        /// <summary>
        /// Optional; when set, it receives the found components before the activators are built.
        /// </summary>
        public IAnticipatorOptimizer Optimizer;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _resourceFactory = context.ResourceFactory;
            _game = context.Game;
            _resourceConvention = context.SlotParams.ResourceConvention;
        }

        public override void ProcessEnvironment()
        { 
            // The scene is initialized before CreateAnticipatorActivator searches it by name.
            _anticipatorsScene = _resourceFactory.Load(_resourceConvention.AnticipatorsPath, MachineEnvironment.SlotScene);
            _anticipatorsScene.Initialize();
            var dto = GetAnticipatorDto(_resourceConvention);
            // CreateAnticipatorActivator fills the DTO's activator fields, so those fields are
            // read only after this call.
            MachineEnvironment.AnticipatorActivator = CreateAnticipatorActivator(dto);
            _anticipatorsActivator = dto.AnticipatorsActivator;
            _anticipatorsBgActivator = dto.AnticipatorsBgActivator;
        }

        public override void Initialize()
        {
            // The null checks cover a missing foreground or background container; without Engine,
            // Start would throw when reading the symbol size.
            if (_anticipatorsActivator != null)
                _anticipatorsActivator.Engine = MachineEnvironment.ReelEngine;
            if (_anticipatorsBgActivator != null)
                _anticipatorsBgActivator.Engine = MachineEnvironment.ReelEngine;
        }

        protected virtual IList<IReelAnimationActivator> CreateAnticipatorActivator(ReferenceAnticipatorDto dto)
        {
            var anticipators = new Dictionary<int, GameComponent>();
            var anticipatorsBg = new Dictionary<int, GameComponent>();
            var nameConvention = new AnimationNameConvention();
            var reelAnticipatorsHolderGc =
                _slotScene.BfSearch<GameComponent>(dto.AnticipatorsContainerTemplate);
            var reelAnticipatorsBgHolderGc =
                _slotScene.BfSearch<GameComponent>(dto.AnticipatorsBgContainerTemplate);
            var slotStartTransform = _slotScene.BfSearch<GameComponent>(dto.SlotStartTemplate)
                .GetTransformModel();
            // Reel x-positions are measured from the slot start holder's position.
            var offset = new Monosyne.Vector2D(slotStartTransform.Position.X, slotStartTransform.Position.Y);

            foreach (var icon in dto.AnticipationIcons)
            {
                // Example: template "anticipator_" and icon 7 give "anticipator_7"; unlike the
                // multi-engine variant, there is no reel suffix.
                var animatedIconName = $"{dto.AnticipatorTemplate}{icon}";
                var animatedIconBgName = $"{dto.AnticipatorBgTemplate}{icon}";
                var anticipatorGc = _anticipatorsScene
                    .BfSearch<GameComponent>(animatedIconName);
                var anticipatorBgGc = _anticipatorsScene
                    .BfSearch<GameComponent>(animatedIconBgName);

                // Icons whose component is missing are left out of the dictionary, so Start
                // ignores them; a repeated icon makes Add throw.
                if (anticipatorGc != null)
                    anticipators.Add(icon, anticipatorGc);
                if (anticipatorBgGc != null)
                    anticipatorsBg.Add(icon, anticipatorBgGc);
            }

            if (Optimizer != null)
            {
                if (anticipatorsBg.Count > 0)
                    Optimizer.OptimizeAnticipatorBackgrounds(anticipatorsBg.Values);
                if (anticipators.Count > 0)
                    Optimizer.OptimizeAnticipatorBorders(anticipators.Values);
            }

            var activators = new List<IReelAnimationActivator>();

            if (reelAnticipatorsHolderGc != null)
            {
                // Each container gets its own render, parented under the container and also added
                // to _tickable.
                var render = ReferenceAnticipatorsRenderBuilder.GetReferenceAnticipatorsRender(_game);
                reelAnticipatorsHolderGc.AddChild(render.GameComponent);
                _tickable.AddChild(render.GameComponent);
                dto.AnticipatorsActivator = CreateReferenceAnticipatorsActivator(anticipators,
                    nameConvention, render, offset);
                activators.Add(dto.AnticipatorsActivator);
            }

            if (reelAnticipatorsBgHolderGc != null)
            {
                var render = ReferenceAnticipatorsRenderBuilder.GetReferenceAnticipatorsRender(_game);
                reelAnticipatorsBgHolderGc.AddChild(render.GameComponent);
                _tickable.AddChild(render.GameComponent);
                dto.AnticipatorsBgActivator = CreateReferenceAnticipatorsActivator(anticipatorsBg,
                    nameConvention, render, offset);
                activators.Add(dto.AnticipatorsBgActivator);
            }

            // Returns one composite per anticipation icon; every composite shares the same
            // foreground and background activators, and with no containers each composite is
            // empty.
            var resultList = new List<IReelAnimationActivator>();
            for (var index = 0; index < _anticipationIcons.Length; index++)
                resultList.Add(new CompositeReelAnimationActivator(activators.ToList()));

            return resultList;
        }

        /// <summary>
        /// Override point for subclasses that return a derived ReferenceAnticipatorsActivator.
        /// </summary>
        protected virtual ReferenceAnticipatorsActivator CreateReferenceAnticipatorsActivator(Dictionary<int, GameComponent> anticipators,
            AnimationNameConvention nameConvention, IReferenceAnticipatorsRender anticipatorsRender, Vector2D offset)
        {
            return new ReferenceAnticipatorsActivator(anticipators, nameConvention, anticipatorsRender, offset);
        }

        /// <summary>
        /// Maps the resource convention's names onto the DTO; subclasses may return a derived DTO.
        /// </summary>
        protected virtual ReferenceAnticipatorDto GetAnticipatorDto(IResourceNameConvention resourceConvention)
        {
            return new ReferenceAnticipatorDto()
            {
                AnticipatorsContainerTemplate = resourceConvention.AnticipatorsContainerTemplate,
                AnticipatorsBgContainerTemplate = resourceConvention.AnticipatorsBgContainerTemplate,
                SlotStartTemplate = resourceConvention.SlotStartHolderName,
                AnticipatorTemplate = resourceConvention.AnticipatorTemplate,
                AnticipatorBgTemplate = resourceConvention.AnticipatorBgTemplate,
                AnticipationIcons = _anticipationIcons
            };
        }

        public override void Dispose()
        {
            base.Dispose();
            // Null-conditional because the scene exists only once ProcessEnvironment has run.
            _anticipatorsScene?.Dispose();
        }
    }
}
