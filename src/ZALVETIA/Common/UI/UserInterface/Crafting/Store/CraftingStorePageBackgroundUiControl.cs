/*
 * Implements the background of the crafting store page. It switches the backgroundContent state
 * machine between found and notFound. When an image is supplied, it also places that image node
 * into a holder inside the background content.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Crafting.Store
{
    [SceneResource("Crafting/StorePage/background.object")]
    public class CraftingStorePageBackgroundUiControl : UiControl
    {
        #region Components
        protected ControlNode _backgroundContent;
        protected ContainerNode _backgroundImgHolder;
        #endregion
        
        #region Ctors
        public CraftingStorePageBackgroundUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        #endregion
        
        /// <summary>
        /// Sends the found event first, then appends the given image node to the holder.
        /// </summary>
        public void SetBackgroundImage(WebImageNode imgNode)
        {
            BackgroundContent_Found();
            _backgroundImgHolder.AddChild(imgNode);
        }
        
        /// <summary>
        /// Only changes state and adds no node.
        /// </summary>
        public void SetBackgroundNotFound()
        {
            BackgroundContent_NotFound();
        }
        
        #region BackgroundContent
        public void BackgroundContent_Found()
        {
            _backgroundContent.StateMachine.SendEvent(States.Found);
        }
        
        public void BackgroundContent_NotFound()
        {
            _backgroundContent.StateMachine.SendEvent(States.NotFound);
        }
        #endregion
        
        protected override void InitializeComponents()
        {
            _backgroundContent = _sceneObject.FindById<ControlNode>("backgroundContent");
            // The holder is searched for inside backgroundContent, so backgroundContent must be
            // assigned before this line.
            _backgroundImgHolder = _backgroundContent.FindById<ContainerNode>("backgroundImgHolder");
            // Calls the base implementation after both fields are set.
            base.InitializeComponents();
        }
        
        /// <summary>
        /// Event names sent to the backgroundContent state machine.
        /// </summary>
        public static class States
        {
            //BackgroundContent
            public const string Found = "found";
            public const string NotFound = "notFound";
        }
    }
}
