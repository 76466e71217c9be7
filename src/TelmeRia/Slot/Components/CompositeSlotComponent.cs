/*
 * Forwards every lifecycle call to a list of inner components, so a group of slot components can
 * be plugged in as one. Each override first runs the base implementation and then applies the same
 * call, with the same argument, to the inner components in list order. The inner components
 * therefore get environment setup, state machine setup, loading, initialization, scene
 * notification, subscription, teardown and disposal in the same sequence as the composite. The
 * composite and its children share one environment and one load context.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Components
{
    public class CompositeSlotComponent : SlotComponent
    {
        /// <summary>
        /// Holds the list reference handed to the constructor, not a copy, so items added to or
        /// removed from that list later still take part in the forwarded calls.
        /// </summary>
        protected readonly IList<ISlotComponent> InnerComponents;

        public CompositeSlotComponent(IList<ISlotComponent> innerComponents)
        {
            InnerComponents = innerComponents;
        }

        public override void SetGameEnvironment(MachineEnvironment environment)
        {
            base.SetGameEnvironment(environment);
            // The base gets the environment before any child does, so the composite's own state is
            // set up first.
            InnerComponents.ForEach(i => i.SetGameEnvironment(environment));
        }

        public override void InitializeStateMachine()
        {
            base.InitializeStateMachine();
            InnerComponents.ForEach(i => i.InitializeStateMachine());
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            InnerComponents.ForEach(i => i.Load(context));
        }

        public override void Unload(LoadContext context)
        {
            base.Unload(context);
            InnerComponents.ForEach(i => i.Unload(context));
        }

        public override void Initialize()
        {
            base.Initialize();
            InnerComponents.ForEach(i => i.Initialize());
        }

        public override void Deinitialize()
        {
            base.Deinitialize();
            InnerComponents.ForEach(i => i.Deinitialize());
        }

        public override void OnGameSceneLoaded(GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);
            InnerComponents.ForEach(i => i.OnGameSceneLoaded(scene));
        }

        public override void Subscribe()
        {
            base.Subscribe();
            InnerComponents.ForEach(i => i.Subscribe());
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            InnerComponents.ForEach(i => i.Unsubscribe());
        }

        public override void Dispose()
        {
            base.Dispose();
            // Children are disposed only after the base Dispose returns, matching the
            // base-then-children order of every other forwarded call.
            InnerComponents.ForEach(i => i.Dispose());
        }
    }
}
