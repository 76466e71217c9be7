/*
 * Switches the crafting main page background between a found and a not-found state and places a
 * supplied image node into the background holder. InitializeComponents resolves the scene nodes
 * from the loaded scene object, and SetBackgroundImage then drives the backgroundContent state
 * machine through the two public state methods.
 */
namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Slots.Common.Models;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [SceneResource(
        "Crafting/MainPage/background.object",
        SceneAspect.Landscape)]
    public class CraftingMainPageBackgroundUiControl : UiControl
    {
        /// <summary>
        /// State-machine node whose Found and NotFound events switch the background; the holder and
        /// the not-found sprite are both looked up inside it.
        /// </summary>
        protected ControlNode _backgroundContent;
        protected ContainerNode _backgroundImgHolder;
        protected SpriteNode _backgroundImgNotFound;

        public CraftingMainPageBackgroundUiControl(
            AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// A null node only selects NotFound and leaves the holder untouched; otherwise Found is
        /// sent first and the node is then added as a child of the holder.
        /// </summary>
        internal void SetBackgroundImage(WebImageNode? imgNode)
        {
            if (imgNode is null)
            {
                BackgroundContent_NotFound();
                return;
            }

            BackgroundContent_Found();

            _backgroundImgHolder.AddChild(imgNode);
        }

        public void BackgroundContent_Found()
        {
            _backgroundContent.StateMachine.SendEvent(States.Found);
        }

        public void BackgroundContent_NotFound()
        {
            _backgroundContent.StateMachine.SendEvent(States.NotFound);
        }

        protected override void InitializeComponents()
        {
            // The holder and the sprite are searched inside backgroundContent, so this lookup has
            // to run before theirs.
            _backgroundContent =
                _sceneObject.FindById<ControlNode>("backgroundContent");

            _backgroundImgHolder =
                _backgroundContent.FindById<ContainerNode>("backgroundImgHolder");

            _backgroundImgNotFound =
                _backgroundContent.FindById<SpriteNode>("backgroundImgNotFound");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string Found = "found";
            public const string NotFound = "notFound";
        }
    }
}
