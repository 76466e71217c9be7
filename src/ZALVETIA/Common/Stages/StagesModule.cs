using Autofac;
using Slots.Common;
using Slots.Common.Navigation;
using Slots.Common.Scene.Components;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// The stage manager and the stages, each stage with its own screen on the game's components.
    /// </summary>
    public class StagesModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<StageManager>().As<IStageManager>().As<IStageHolder>().SingleInstance();
            builder.Register(c => c.Resolve<SlotsGame>().ComponentManager).As<IComponentManager>().ExternallyOwned();
            builder.RegisterType<NavigationStackService>().As<INavigationStackService>().SingleInstance();
            builder.RegisterType<ViewContextV3Base>().As<IViewContext>();
            builder.RegisterType<LoginStage>();
        }
    }
}
