using System.Linq;
using Autofac.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.CustomCheat;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Builds a machine from the ordered component list the slot bootstrapper keeps. The machine's
    /// module T is loaded into the slot scope when the builder is made, so the components, the
    /// slot params, the response providers and the bet manager all come from its registrations.
    /// Subclasses change the list in AddComponentsInternal, after the base call.
    /// </summary>
    public abstract class CommonComponentsBuilderNew<T> : CommonComponentsBuilderBase
        where T : IModule, new()
    {
        private ISlotComponent[] _components = new ISlotComponent[0];

        protected SlotBootstrapper Bootstrapper { get; }

        protected CommonComponentsBuilderNew(SlotBootstrapper bootstrapper)
        {
            Bootstrapper = bootstrapper;
            Bootstrapper.LoadModule(new T());
        }

        /// <summary>
        /// Fills the list, then resolves every entry in its order.
        /// </summary>
        public override void BuildComponents()
        {
            AddComponentsInternal();
            _components = Bootstrapper.ResolveComponents();
            FooterComponent = _components.OfType<FooterComponent>().FirstOrDefault();
        }

        /// <summary>
        /// The common list. The cheat area's panel (the custom cheat) follows the touch area it opens on. The icon enumerator gets its initial reels and the icon render objects are
        /// published before the reel engine makes its entities from them and draws into them; the scale
        /// component follows the reel engine and the icon model, as the machines insert what takes the reel
        /// engine (Slot101's, Slot143's and Slot190's wild activators) after it; the spin sound models (the
        /// machines' modules register their own as SpinSoundModelsComponent) and the footer's sound component
        /// come before the footer, and the win, rate-us, level-up and double-XP components close the list in
        /// that order.
        /// </summary>
        protected virtual void AddComponentsInternal()
        {
            Bootstrapper
                .AddComponent<SlotCenteringComponent>()
                .AddComponent<IconEnumeratorComponent>()
                .AddComponent<IconRenderObjectComponent>()
                .AddComponent<AnimRenderObjectComponent>()
                .AddComponent<ReelEngineComponentBase>()
                .AddComponent<DefaultIconModelComponent>()
                .AddComponent<ScaleComponent>()
                .AddComponent<LineRendererComponent>()
                .AddComponent<BaseActionPlanBuilderComponent>()
                .AddComponent<BaseGameLogicComponent>()
                .AddComponent<SpinGameLogicComponentListener>()
                .AddComponent<BetManagerComponent>()
                .AddComponent<ReelsTouchAreaComponent>()
                .AddComponent<CustomCheatComponent>()
                .AddComponent<AnticipatorsActivatorComponent>()
                .AddComponent<CommonWildActivatorComponent>()
                .AddComponent<StartBonusComponent>()
                .AddComponent<SpinSoundModelsComponent>()
                .AddComponent<FooterSoundComponent>()
                .AddComponent<FooterComponent>()
                .AddComponent<MegaWinComponent>()
                .AddComponent<BigWinComponent>()
                .AddComponent<RateUsComponent>()
                .AddComponent<LevelUpComponent>()
                .AddComponent<FreeDoubleXpComponent>()
                .AddComponent<ShowPopupV3Component>();
        }

        public override ISlotComponent[] GetComponents()
        {
            return _components;
        }

        public override IGraphicsSlotParams GetSlotParameters()
        {
            return Bootstrapper.Resolve<IGraphicsSlotParams>();
        }

        public override IProviderFactory BuildResponseProviderFactory()
        {
            return Bootstrapper.Resolve<IProviderFactory>();
        }

        public override IProviderRegistrar BuildProviderRegistrar()
        {
            return Bootstrapper.Resolve<IProviderRegistrar>();
        }

        /// <summary>
        /// The module's bet manager, set up from the start response.
        /// </summary>
        public override GameFeatureManager BuildFeatureManager(StartGameResponse startGame)
        {
            var featureManager = Bootstrapper.Resolve<GameFeatureManager>();
            featureManager.PostConstruction(startGame);
            return featureManager;
        }

        /// <summary>
        /// Ends the slot scope, which disposes the components it made.
        /// </summary>
        public override void Dispose()
        {
            Bootstrapper.Dispose();
        }
    }
}
