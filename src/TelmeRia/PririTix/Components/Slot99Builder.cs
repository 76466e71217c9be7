/*
 * Builds the Slot99 component list by removing the common wild activator and adding respin
 * recovery, start-game and start-animation components, and offers a static helper that remaps icon
 * ids in a reel view.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.Slot.Slot99;
using TelmeRia.Slot.SlotCommon;
using System.Collections.Generic;

namespace TelmeRia.PririTix.Components
{
    public class Slot99Builder : CommonGameStateMachineBuilderNew<Slot99BuilderModule>
    {
        public Slot99Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        /// <summary>
        /// Mutates the lists in place. Every cell whose id is in IconsToChange gets 20 added, so 5
        /// becomes 25 if 5 is in that set. Empty reels are skipped, and a repeated call shifts a
        /// cell again only if its new id is also in the set.
        /// </summary>
        public static void ChangeIcons(List<List<int>> viewReels)
        {
            for (int i = 0; i < viewReels.Count; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    if (Slot99Constants.IconsToChange.Contains(viewReels[i][j]))
                    {
                        viewReels[i][j] += 20;
                    }
                }
            }

        }
        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            this.Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            this.Bootstrapper
                .AddComponent<RespinRecoveryPopupComponent>()
                .AddComponent<StartGameRequestorComponent>()
                .AddComponent<StartSlotAnimationComponent>();
        }
    }
}
