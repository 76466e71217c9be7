/*
 * Serves as a base for crafting page controls, turning a click on an optional close button into
 * the public CloseButtonClicked event. A subclass must assign CloseBtnBase before OnInitialize
 * runs, or no subscription is made. Dispose removes the same handler when the button is set.
 */
using ZALVETIA.Common.UI.Model.SceneBehaviors;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using System;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    public class CraftingPageUiControlBase : UiControl, ISceneBehaviorTarget<ScalableLayoutBehavior>, ISceneBehaviorTarget, ISceneBehaviorTarget<CenterOnScreenLayoutBehavior>
    {
        public event Action CloseButtonClicked;
 
        /// <summary>
        /// May stay null; both the subscribe and the unsubscribe steps check for that.
        /// </summary>
        protected ButtonNode CloseBtnBase;

        public CraftingPageUiControlBase( ContainerNode node ) : base( node )
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if( CloseBtnBase != null )
            {
                CloseBtnBase.Clicked += OnCloseBtnClicked;
            }
        }

        private void OnCloseBtnClicked()
        {
            // The null-conditional call means a click with no listeners does nothing.
            CloseButtonClicked?.Invoke();
        }

        protected override void Dispose( bool disposing )
        {
            if( CloseBtnBase != null )
            {
                CloseBtnBase.Clicked -= OnCloseBtnClicked;
            }
            base.Dispose( disposing );
        }

    }
}
