using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot119
{
    /// <summary>
    /// One plain reel engine for each of the machine's engines: the regular one and the four free-spin ones.
    /// </summary>
    internal class Slot119ReelEngineComponent : MultiEngineReelEngineComponent
    {
        protected override ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment)
        {
            return new ReelEngine(environment.Game, environment.MultiIconRenderObjects[index],
                    environment.MultiAnimIconRenderObjects[index], environment.MultiIconModels[index],
                    environment.MultiReelsConfigs[index], environment.MultIconEnumerators[index], true)
                .Initialize();
        }
    }
}
