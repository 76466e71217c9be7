using System;
using System.Collections.ObjectModel;
using System.Linq;
using Monosyne.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The icon render objects of a machine of several reel engines: a new icons node per engine under that
    /// engine's icons holder (its IconsHolderName formatted with the engine index, as its reels config finds it),
    /// published as MultiIconRenderObjects before the reel engine component makes each engine from them; the
    /// machine's IconRenderObject is the one of engine 0.
    /// </summary>
    class MultiEngineIconRenderObjectComponent : IconRenderObjectComponent
    {
        public override void ProcessEnvironment()
        {
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            environment.MultiIconRenderObjects = CreatePerEngine(environment, convention => convention.IconsHolderName);
            ReelsIconsObject = environment.MultiIconRenderObjects[0];
        }

        internal static ReadOnlyCollection<IReelsIconsObject> CreatePerEngine(MultiEngineMachineEnvironment environment,
            Func<IResourceNameConvention, string> holderName)
        {
            return environment.MultiSlotParams.Params.Select((engineParams, engineIndex) =>
            {
                var iconsObject = ReelsIconsFactory.CreateReelIcons(environment.Game);
                environment.SlotScene.BfSearch<GameComponent>(string.Format(holderName(engineParams.ResourceConvention), engineIndex))
                    .AddChild(iconsObject.GameComponent);
                return iconsObject;
            }).ToList().AsReadOnly();
        }
    }
}
