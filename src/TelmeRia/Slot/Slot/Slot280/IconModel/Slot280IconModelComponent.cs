/*
 * Adapts the multi-engine icon model component to Slot280 by delegating icon models to the shared
 * storage. CreateIconModel sets the resource and name conventions, has the storage load every icon
 * scene with them, then defines the model from the machine environment. Per-engine models are
 * afterwards looked up from the storage by engine index.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using ReelsEngine;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot280.IconModel
{
    internal class Slot280IconModelComponent : MultiEngineIconModelComponent
    {
        private readonly Slot280IconModelStorage _iconModelStorage;

        public Slot280IconModelComponent(Slot280IconModelStorage iconModelStorage)
        {
            _iconModelStorage = iconModelStorage;
        }

        protected override IIconModel CreateIconModel()
        {
            _resourceConvention = _slotParams.ResourceConvention;
            _nameConvention = new DefaultIconNameConvention(_resourceConvention.StaticIconNamePattern, _resourceConvention.AnimIconNamePattern);
            // Must run before any CreateCurrentIconModel call, because the storage's models are
            // set only during its Initialize.
            _iconModelStorage.Initialize(_resourceFactory, _scene, _resourceConvention, _nameConvention);
            // The as cast yields null when the environment is not a multi-engine one.
            var env = MachineEnvironment as MultiEngineMachineEnvironment;
            return DefineIconModel(env);
        }

        protected override IIconModel CreateCurrentIconModel(int engineIndex)
        {
            return _iconModelStorage.GetIconModel(engineIndex);
        }
    }
}
