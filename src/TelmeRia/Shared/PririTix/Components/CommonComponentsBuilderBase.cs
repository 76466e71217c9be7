/*
 * Default builder for common slot components: it loads and centers the loading preloader, supplies
 * the default network provider factory, provider registrar and graphics parameters, and leaves
 * component building, the feature manager, the component list and disposal to subclasses. The
 * virtual methods are override points, and BuildCustomGameConfig does nothing unless it is
 * overridden.
 */
using ZALVETIA.Common.UserInterface.Slot;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Preloader;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Machines;

namespace TelmeRia.Shared.PririTix.Components
{
    public abstract class CommonComponentsBuilderBase : ICommonComponentsBuilder
    {
        #region ICommonComponentsBuilder Implementation

        public FooterComponent FooterComponent { get; protected set; }

        // builder methods
        public abstract void BuildComponents();

        /// <summary>
        /// The preloader scene always comes from "loading/scene.object", and a scene that is not
        /// layout-based is centered by hand, because it has no layout to position it.
        /// </summary>
        public virtual ISlotPreloaderControl BuildPreloader(Game game, IResourceFactory resourceFactory)
        {
            var scene = resourceFactory.Load<AbstractNode>("loading/scene.object");
            var preloaderControl = new PreloaderControlV3(scene);

            if (!Utils.IsLayoutBased(scene))
                CenterPreloader(preloaderControl, game);

            return preloaderControl;
        }

        public virtual IProviderFactory BuildResponseProviderFactory()
        {
            return new NetAPIProviderFactory();
        }

        public virtual IProviderRegistrar BuildProviderRegistrar()
        {
            return new CommonProviderRegistrar();
        }

        public abstract GameFeatureManager BuildFeatureManager(StartGameResponse startGame);

        public virtual IGraphicsSlotParams GetSlotParameters()
        {
            return new DefaultGraphicsSlotParams();
        }

        /// <summary>
        /// Left empty, so a game with no custom configuration for a sub-game id needs no override.
        /// </summary>
        public virtual void BuildCustomGameConfig(int subGameId)
        {
        }

        #endregion

        /// <summary>
        /// Centers the node first and then applies the iPad scale to its transform; on an iPad the
        /// node is then placed again by CenterSceneFullPosition, which runs after the scaling.
        /// </summary>
        private void CenterPreloader(ISlotPreloaderControl preloader, Game game)
        {
            Utils.CenterScene(preloader.Node, game);
            Utils.AddIpadScale(preloader.Node.TransformModel);

            if (Utils.IsIPad)
                Utils.CenterSceneFullPosition(preloader.Node);
        }

        #region IDisposable Implementation

        public abstract void Dispose();

        public abstract ISlotComponent[] GetComponents();

        #endregion
    }
}
