/*
 * Presents the benefit button from its scene resource as a main-menu button and republishes its
 * clicks through the Clicked event. InitializeComponents finds the button node, and OnInitialize
 * subscribes to that node, so the subscription relies on the lookup having already run.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.MainMenu
{
    [SceneResource("Pet/MainPage/levelPopupBtn.object")]
    public class PetMainMenuBenefitButtonUiControl : UiControl, IPetMainMenuButton
    {
        public event Action Clicked;
        
        protected ButtonNode _levelPopupBtn;

        public PetMainMenuBenefitButtonUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda reads Clicked only when a click happens, so handlers added after
            // initialization still get clicks. With no subscribers, the click is dropped.
            _levelPopupBtn.Clicked += () => { Clicked?.Invoke(); };
        }
        
        public void LevelPopupBtn_Up()
        {
            _levelPopupBtn.StateMachine.SendEvent(States.Up);
        }
        
        protected override void InitializeComponents()
        {
            // The id must match the scene's node name exactly. OnInitialize uses this field, so it
            // has to be assigned before that runs.
            _levelPopupBtn = _sceneObject.FindById<ButtonNode>("levelPopupBtn");
            
            base.InitializeComponents();
        }

        public static class States
        {
            public const string Up = "up";
        }
    }
}
