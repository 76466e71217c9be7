/*
 * Builds the component list for a multi-engine slot game. It takes the
 * MultiEngineGameStateMachineIocBuilder setup, drops CommonWildActivatorComponent, and adds the
 * game's own components: sounds, jackpot, reel engine, landing animation, win animation, fast
 * cash, random wild, free-spin background and tooltip. The generic class holds that list, so any
 * builder module that meets the constraint can reuse it. The non-generic class fixes the module to
 * Slot196BuilderModule.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot196;
using TelmeRia.Slot.Slot.Slot196.FastCash;
using TelmeRia.Slot.Slot.Slot196.RandomWild;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
      public class Slot196Builder : Slot196Builder<Slot196BuilderModule>
      {
            public Slot196Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }
      }

      /// <summary>
      /// T must derive from MultiEngineComponentsBuilderModule and have a public parameterless
      /// constructor, as the new() constraint requires.
      /// </summary>
      public class Slot196Builder<T> : MultiEngineGameStateMachineIocBuilder<T> where T : MultiEngineComponentsBuilderModule, new()
      {
            public Slot196Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }

            protected override void AddComponentsInternal()
            {
                  base.AddComponentsInternal();

                  // This removal runs after the base call, so the base setup cannot register the
                  // component again once it is gone.
                  Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
                  Bootstrapper.AddComponent<RandomSlotSoundsComponent>()
                              .AddComponent<WelcomeSoundComponent>()
                              .AddComponent<Slot196JackpotComponent>()
                              .AddComponent<MultiEngineDefaultReelEngineComponent>()
                              .AddComponent<LandedIconComponent>()
                              .AddComponent<CompositeLandingAnimatorComponent>()
                              .AddComponent<TotalWinAnimationComponent>()
                              .AddComponent<Slot196FastCashReelComponent>()
                              .AddComponent<Slot196RandomWildComponent>()
                              .AddComponent<AdditionalFreeSpinsBgComponent>()
                              .AddComponent<AlternativeAutoSpinsSoundComponent>()
                              .AddComponent<Slot155JackpotTooltipComponent>();
            }
      }
}
