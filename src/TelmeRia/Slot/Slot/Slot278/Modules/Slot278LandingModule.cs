/*
 * Registers landing animations: a composite animator, a landed-icon component over every
 * configured landing icon, and two single-type landing animators for scatter and free-spins icons,
 * each exposed as ILandingAnimator.
 */
using System.Linq;
using Autofac;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278LandingModule : Module
    {
        #region Overrides of Module

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // Flattens every icon list in the landing config into one distinct list, so an icon
            // under two types appears once; e.g. {Scatter:[5,7], FreeSpins:[7]} gives [5,7].
            builder.Register(context => new LandedIconComponent(context.Resolve<ILandingIconsConfig>().LandingIcons.SelectMany(kvp => kvp.Value).Distinct().ToList(), "anim", "anticipation", "transition"))
                .InstancePerLifetimeScope();

            //scatter general
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot144ScatterLandingAnimator>(
                    false,
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Scatter].ToArray()
                ))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            // Indexing LandingIcons by FreeSpins throws if the config lacks that key, as does the
            // Scatter lookup above; both animators get the same false argument.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot129ScatterLandingAnimator>(
                    false,
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.FreeSpins].ToArray()
                ))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }

        #endregion
    }
}
