/*
 * Gathers into one object the services and scene nodes a slot machine needs: the loaded game,
 * scenes, session, facades, configuration and UI factories. The constructor copies most of them
 * from the LoadContext, takes the rest from its own parameters, and then writes itself back onto
 * the context as its GameEnvironment. The readonly fields are fixed once construction ends. The
 * public mutable fields at the end start unset and are filled in later by other code.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.ServiceFacade;
using TelmeRia.Slot;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using ContentSystem;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.DeviceInfo;
using Slots.Common.Machines;
using Slots.Common.Screen;
using Slots.Common.Slot;
using System;
using System.Threading;

namespace TelmeRia.Shared.Slot.EnvironmentComponents
{
    /// <summary>
    /// Don't use this class, inject needed interfaces
    /// </summary>
    [Obsolete("Don't use this class, inject needed interfaces")]
    public class MachineEnvironment : GameEnvironment
    {
        /// <summary>
        /// Readonly fields can only be set in the constructor below, so each keeps the value taken
        /// from the context or a parameter for the life of the object.
        /// </summary>
        public readonly ContainerNode GameScene;
        public readonly IGameSession GameSession;
        public readonly BaseReelsGame ReelsGame;
        public readonly IGraphicsSlotParams SlotParams;
        public readonly ResponseWrapper ResponseWrapper;
        public readonly IResourceFactory ResourceFactory;
        public readonly ContainerNode SlotScene;
        public readonly LoadContext.ScatterGameRequestAsync DoScatterRequestAsync;
        public readonly SpinFacade SpinFacade;
        public readonly ISlotRequestFacade SlotRequestFacade;
        public readonly IGameService GameService;
        public readonly GameInfo GameInfo;
        public readonly SlotFeatures PluginFeatures;
        public readonly CancellationTokenSource CancellationTokenSource;
        public readonly TickableObject Tickable;
        public readonly ContainerNode SoundsScene;
        public readonly SlotStateProvider SlotState;
        public readonly IGameConfig GameConfig;
        public readonly IKeyValueStorage Storage;
        public readonly IEventAggregator EventAggregator;
        public readonly IUiControlFactory UiFactory;
        public readonly IDispatcher Dispatcher;
        public readonly SlotsGame SlotsGame;
        public readonly IMachineServiceFacade ServiceFacade;
        public readonly SlotUiControlFactory SlotUiControlFactory;

        /// <summary>
        /// These five fields are not readonly. Footer, CheatArea and BetManager stay null until
        /// something outside assigns them, while the constructor sets FeaturesContentProvider and
        /// ScatterPayTableModifier.
        /// </summary>
        public SpinStopFooter Footer;
        public TelmeRia.Slot.CheatArea.AbstractCheatArea CheatArea;
        public Shared.Managers.GameFeatureManager BetManager;
        public IContentProvider FeaturesContentProvider;
        public ScatterPayTableModifier ScatterPayTableModifier;

        /// <summary>
        /// The base constructor receives the game and the converter. Everything else is copied in
        /// the body.
        /// </summary>
        public MachineEnvironment(LoadContext context, ResponseConverter respConverter, IDispatcher dispatcher,
            IUiControlFactory uiFactory, SpinFacade spinFacade, IMachineServiceFacade serviceFacade, SlotUiControlFactory slotUiControlFactory, IContentProvider featuresContentProvider)
            : base(context.Game, respConverter)
        {
            // Throws InvalidCastException if the loaded game is not a SlotsGame.
            SlotsGame = (SlotsGame)context.Game;
            Dispatcher = dispatcher;
            GameScene = context.GameScene;
            GameSession = context.GameSession;
            ReelsGame = context.ReelsGame;
            SlotParams = context.SlotParams;
            ResponseWrapper = context.ResponseWrapper;
            ResourceFactory = context.ResourceFactory;
            SlotScene = context.Scene;
            DoScatterRequestAsync = context.DoScatterRequestAsync;
            SlotRequestFacade = context.SlotRequestFacade;
            SpinFacade = spinFacade;
            GameService = context.GameService;
            GameInfo = context.GameInfo;
            PluginFeatures = context.PluginFeatures;
            CancellationTokenSource = context.CancellationTokenSource;
            Tickable = context.Tickable;
            SoundsScene = context.SoundsScene;
            SlotState = context.SlotState;
            Storage = context.Storage;
            // This line depends on SlotParams being assigned a few lines earlier, and the next
            // line depends on ReelsGame. A null SlotParams, ResourceConvention or ReelsGame in the
            // context throws here.
            AnimationName = SlotParams.ResourceConvention.AnimationName;
            GameConfig = ReelsGame.GameConfig;
            EventAggregator = context.EventAggregator;
            UiFactory = uiFactory;
            // Writes this instance back onto the load context, so code holding the context can
            // reach the environment.
            context.GameEnvironment = this;
            ServiceFacade = serviceFacade;
            SlotUiControlFactory = slotUiControlFactory;
            FeaturesContentProvider = featuresContentProvider;
            // Created last and given this, so the modifier receives an environment whose fields
            // above are all assigned.
            ScatterPayTableModifier = new ScatterPayTableModifier(this);
        }
    }
}
