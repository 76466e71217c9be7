using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.StickyIcons;
using Monosyne.Entities;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The sticky icons of a multi-engine slot: they are kept on the rotation engines, every engine but the
    /// static ones named at construction (by index), in engine order.
    /// </summary>
    public class MultiEngineStickyIconComponent : StickyIconComponent
    {
        protected readonly int[] _staticEngineIndexes;

        public MultiEngineStickyIconComponent(params int[] staticEngineIndexes)
        {
            _staticEngineIndexes = staticEngineIndexes;
        }

        protected MultiEngineMachineEnvironment MultiEnviroment => (MultiEngineMachineEnvironment)MachineEnvironment;

        /// <summary>
        /// The engines that are not static, in engine order; set by Initialize.
        /// </summary>
        protected ReadOnlyCollection<ReelEngine> RotationReelEngines { get; private set; }

        protected override IEnumerable<Engine> StickyEntitiesEngines => RotationReelEngines.Select(engine => engine.EntitiesEngine);

        public override void Initialize()
        {
            var engines = MultiEnviroment.MultiReelEngines.ReelEngines;
            RotationReelEngines = new ReadOnlyCollection<ReelEngine>(
                engines.Where((engine, index) => !_staticEngineIndexes.Contains(index)).ToList());
            base.Initialize();
        }
    }
}
