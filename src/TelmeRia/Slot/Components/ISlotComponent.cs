/*
 * Lifecycle contract for a disposable slot component: environment and scene hooks and state
 * machine setup. It also declares load and unload with a context, initialize and deinitialize, and
 * subscribe and unsubscribe.
 */
using System;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;

namespace TelmeRia.Slot.Components
{
    public interface ISlotComponent : IDisposable
    {
        void SetGameEnvironment(MachineEnvironment environment);

        void OnGameSceneLoaded(GameComponent scene);

		void InitializeStateMachine();
        
        void Load(LoadContext context);
        void Unload(LoadContext context);

        void Initialize();
        void Deinitialize();
        void Subscribe();
        void Unsubscribe();
    }
}
