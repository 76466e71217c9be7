/*
 * Builds a separate SymbolIconModel for each engine. Each one sits on its own freshly loaded and
 * initialized copy of the icons scene and uses that engine's super symbols and the convention's
 * animation name. CreateCurrentIconModel reads the resource and name conventions that
 * CreateIconModel sets, so it depends on that call having run. Every loaded scene is kept in a
 * list and disposed with the component, before the base disposal.
 */
namespace TelmeRia.Slot.Slot.Slot122
{
    using System.Collections.Generic;
    using Core.Icons;
    using MultiEngine;
    using Monosyne.Scene.V3;
    using ReelsEngine;
    using Shared.Slot.MultiEngine;

    internal class Slot122IconModelComponent : MultiEngineIconModelComponent
    {
        private readonly List<AbstractNode> _loadedIcons = new List<AbstractNode>();

        protected override IIconModel CreateIconModel()
        {
            _resourceConvention = _slotParams.ResourceConvention;
            _nameConvention = new DefaultIconNameConvention(_resourceConvention.StaticIconNamePattern, _resourceConvention.AnimIconNamePattern);

            var environment = MachineEnvironment as MultiEngineMachineEnvironment;

            return DefineIconModel(environment);
        }

        protected override IIconModel CreateCurrentIconModel(int engineIndex)
        {
            var scene = _resourceFactory.Load<AbstractNode>(_resourceConvention.IconsSceneName);
            scene.Initialize();
            _loadedIcons.Add(scene);

            // _slotParams must be a MultiEngineSlotParams with an entry for engineIndex.
            var slotParams = _slotParams as MultiEngineSlotParams;
            
            return new SymbolIconModel(scene, _scene, _nameConvention, slotParams.Params[engineIndex].SuperSymbols, new[] { _resourceConvention.AnimationName });
        }

        public override void Dispose()
        {
            _loadedIcons.ForEach(scene => scene.Dispose());
            base.Dispose();
        }
    }
}
