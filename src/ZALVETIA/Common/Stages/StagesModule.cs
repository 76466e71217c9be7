/*
 * Registers with Autofac the services the stages run on: stage handling and navigation, lobby and
 * slot requests on the API server, room and slot managers, screen and control factories, sound,
 * log sending, support, images, icons, features, remote assets, content, badges, overlay
 * controllers and the lobby screen. SingleInstance entries give every consumer one shared object,
 * and the rest give a new object at each resolve.
 */
using System;
using Autofac;
using ContentSystem;
using Core.Http;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Config;
using Slots.Common.FeatureChecker;
using Slots.Common.Images;
using Slots.Common.Lobby;
using Slots.Common.Machines;
using Slots.Common.Network.Lobby;
using Slots.Common.Navigation;
using Slots.Common.RemoteResource.Assets;
using Slots.Common.Scene.Components;
using Slots.Common.Screen;
using Slots.Common.Slot;
using Slots.Common.StagesBase;
using Telrania.Serialization;
using UserService.Authorization;
using ZALVETIA.Common.Bootstrapper;
using ZALVETIA.Common.Factory;
using ZALVETIA.Common.Model.CustomerSupport;
using ZALVETIA.Common.UI.Model.Rooms;
using ZALVETIA.Common.UI.Model.Rooms.OverlayControllers;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.Crafting.SpecialItems;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UserInterface;
using ZALVETIA.Common.UserInterface.Factory;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.Common;
using ZALVETIA.Common.UserInterface.Overlay;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// The stage manager (also the slot stage holder) and the stages (login, lobby, a machine's), each stage with its own screen on the game's components; the lobby's
    /// games, rooms and screen, its requests and the machines' game service on the API server with the user's session and their request facade, its
    /// images from there; the icon models of its rooms with their overlay controllers, badges and the content packages; the screen factory (the app's IScreenFactory) with its click sounds, log sender and customer support, and the loading overlay.
    /// </summary>
    public class StagesModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // One StageManager object answers all three interfaces, so code holding IStageHolder
            // sees the same current stage that IStageManager switches.
            builder.RegisterType<StageManager>().As<IStageManager>().As<IStageHolder>().As<IStageHolder<ISlotStage>>().SingleInstance();
            // The component manager belongs to the resolved SlotsGame, and ExternallyOwned keeps
            // the container from disposing it when a lifetime scope ends.
            builder.Register(c => c.Resolve<SlotsGame>().ComponentManager).As<IComponentManager>().ExternallyOwned();
            builder.RegisterType<NavigationStackService>().As<INavigationStackService>().SingleInstance();
            builder.RegisterType<ViewContextV3Base>().As<IViewContext>();
            builder.RegisterType<LoginStage>();

            // The api_server setting is read and parsed into a Uri at each resolve of this
            // request, which has no SingleInstance. If the value is not a valid absolute address,
            // the Uri constructor throws and the resolve fails.
            builder.Register(c => new GamesInfoRequest(c.Resolve<AuthorizedHttpServiceDecorator>(), c.Resolve<IDtoFormatter>(),
                new Uri(c.Resolve<DynamicConfig>().GetValue<string>("servers:api_server"))));
            builder.Register(c => new ContestService(c.Resolve<AuthorizedHttpServiceDecorator>(), c.Resolve<IDtoFormatter>(),
                new Uri(c.Resolve<DynamicConfig>().GetValue<string>("servers:api_server")))).SingleInstance();
            // Unlike the two services above, the game service also takes the resolved IGameSession
            // and is exposed only as IGameService.
            builder.Register(c => new GameService(c.Resolve<AuthorizedHttpServiceDecorator>(), c.Resolve<IDtoFormatter>(),
                new Uri(c.Resolve<DynamicConfig>().GetValue<string>("servers:api_server")), c.Resolve<IGameSession>())).As<IGameService>().SingleInstance();
            builder.RegisterType<SlotRequestFacade>().As<ISlotRequestFacade>().SingleInstance();
            builder.RegisterType<SlotsManager>().As<ISlotsManager>().SingleInstance();
            builder.RegisterType<RoomsManager>().As<IRoomsManager>().SingleInstance();
            builder.RegisterType<UiControlFactory>().As<IUiControlFactory>().SingleInstance();
            // AsSelf plus As<IScreenFactory> with SingleInstance make requests for the class and
            // for the interface return one shared factory.
            builder.RegisterType<ScreenFactory>().AsSelf().As<IScreenFactory>().SingleInstance();
            builder.Register(c => new SoundManager(new SoundPlayerNode(c.Resolve<Game>()))).SingleInstance();
            // The screen factory is passed as Lazy, so it is resolved only when the log sender
            // first reads Value. The log folder is taken from the bootstrapper's early
            // bootstrapper at construction, and the one instance serves both ILogSenderWithPopup
            // interfaces.
            builder.Register(c => new LogSenderWithPopup(c.Resolve<Lazy<IScreenFactory>>(), c.Resolve<IStageHolder>(), c.Resolve<HttpClientFactory>(),
                    c.Resolve<DynamicConfig>(), c.Resolve<BootstrapperBase>().EarlyBootstrapper.GetLogDir()))
                .As<UserInterface.ILogSenderWithPopup>().As<Slots.Common.ILogSenderWithPopup>().SingleInstance();
            builder.RegisterType<CustomerSupportManager>().As<ICustomerSupportManager>().SingleInstance();
            builder.RegisterType<LoadingOverlayController>().As<ILoadingOverlayController>().SingleInstance();
            // Each resolve builds a fresh ImagePathProvider with the api_server address as its
            // content URL. GameIconRemoteController calls Initialize on the one it receives, so
            // that setup stays with that controller.
            builder.Register(c => new ImagePathProvider { ContentUrl = c.Resolve<DynamicConfig>().GetValue<string>("servers:api_server") });
            builder.RegisterType<LoadImageHelper>();
            builder.RegisterType<GameIconRemoteController>().SingleInstance();
            builder.RegisterType<IconImageProvider>().SingleInstance();
            builder.RegisterType<DynamicIconManager>().SingleInstance();
            builder.RegisterType<FeaturesChecker>().As<IFeaturesChecker>().SingleInstance();
            builder.RegisterType<RemoteAssetsCommander>().As<IRemoteAssetsCommander>().SingleInstance();
            builder.Register(c => new ContentProvider(c.Resolve<Game>(), string.Empty)).As<IContentProvider>().SingleInstance();
            builder.RegisterType<CraftingSpecialItemBadgeFactory>().As<ICraftingSpecialItemBadgeFactory>().SingleInstance();
            builder.RegisterType<CollectiblesIconSettings>().As<ICollectiblesIconSettings>().SingleInstance();
            builder.RegisterType<AlbumSpecialItemBadgeFactory>().As<IAlbumSpecialItemBadgeFactory>().SingleInstance();
            builder.RegisterType<BigIconOverlayController>();
            builder.RegisterType<Xmas4OverlayController>();
            builder.RegisterType<LobbyIconModelFactory>().SingleInstance();
            // The lobby screen is kept as one instance, while each resolve of LobbyStage,
            // SlotStage or LoginStage makes a new stage.
            builder.RegisterType<LobbyScreen>().SingleInstance();
            builder.RegisterType<LobbyStage>();
            builder.RegisterType<SlotStage>();
        }
    }
}
