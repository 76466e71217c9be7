using System;
using Autofac;
using Slots.Common;
using Slots.Common.Config;
using Slots.Common.Images;
using Slots.Common.Network.Lobby;
using Slots.Common.Navigation;
using Slots.Common.Scene.Components;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using Telrania.Serialization;
using UserService.Authorization;
using ZALVETIA.Common.UI.Model.Rooms;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.Common;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// The stage manager and the stages, each stage with its own screen on the game's components; the lobby's
    /// games, rooms and screen, its requests on the API server with the user's session, its images from there.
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

            builder.Register(c => new GamesInfoRequest(c.Resolve<AuthorizedHttpServiceDecorator>(), c.Resolve<IDtoFormatter>(),
                new Uri(c.Resolve<DynamicConfig>().GetValue<string>("servers:api_server"))));
            builder.RegisterType<SlotsManager>().As<ISlotsManager>().SingleInstance();
            builder.RegisterType<RoomsManager>().As<IRoomsManager>().SingleInstance();
            builder.RegisterType<UiControlFactory>().As<IUiControlFactory>().SingleInstance();
            builder.Register(c => new ImagePathProvider { ContentUrl = c.Resolve<DynamicConfig>().GetValue<string>("servers:api_server") });
            builder.RegisterType<LoadImageHelper>();
            builder.RegisterType<GameIconRemoteController>().SingleInstance();
            builder.RegisterType<IconImageProvider>().SingleInstance();
            builder.RegisterType<DynamicIconManager>().SingleInstance();
            builder.RegisterType<LobbyScreen>().SingleInstance();
            builder.RegisterType<LobbyStage>();
        }
    }
}
