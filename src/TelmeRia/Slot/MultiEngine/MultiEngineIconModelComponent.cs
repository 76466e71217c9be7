using System.Collections.ObjectModel;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Core.Icons;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The icon models of a machine of several reel engines: each engine gets its own model, made
    /// over its own copy of the icons scene with that engine's super symbols; the machine's icon
    /// model is the one of engine 0.
    /// </summary>
    public class MultiEngineIconModelComponent : DefaultIconModelComponent
    {
        protected IResourceNameConvention _resourceConvention;
        protected IIconNameConvention _nameConvention;

        protected override IIconModel CreateIconModel()
        {
            _resourceConvention = _slotParams.ResourceConvention;
            _nameConvention = new DefaultIconNameConvention(_resourceConvention.StaticIconNamePattern, _resourceConvention.AnimIconNamePattern);
            _icons = Utils.Load(_resourceFactory, _resourceConvention.IconsSceneName);
            InitializeIcons();
            return DefineIconModel((MultiEngineMachineEnvironment)MachineEnvironment);
        }

        /// <summary>
        /// Makes the model of every engine and gives them to the environment.
        /// </summary>
        protected IIconModel DefineIconModel(MultiEngineMachineEnvironment environment)
        {
            var models = new IIconModel[environment.EnginesCount];
            for (var engineIndex = 0; engineIndex < models.Length; engineIndex++)
                models[engineIndex] = CreateCurrentIconModel(engineIndex);

            environment.MultiIconModels = new ReadOnlyCollection<IIconModel>(models);
            return models[0];
        }

        protected virtual IIconModel CreateCurrentIconModel(int engineIndex)
        {
            var icons = Utils.Load(_resourceFactory, _resourceConvention.IconsSceneName);
            icons.Initialize();
            var slotParams = (MultiEngineSlotParams)_slotParams;
            return new SymbolIconModel(icons, _scene, _nameConvention, slotParams.Params[engineIndex].SuperSymbols,
                new[] { _resourceConvention.AnimationName });
        }
    }
}
