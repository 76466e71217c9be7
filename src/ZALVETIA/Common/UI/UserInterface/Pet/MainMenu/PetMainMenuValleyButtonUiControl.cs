/*
 * Presents the dragon valley button from its scene resource as a main-menu button and republishes
 * the node's clicks through Clicked. The node is found in InitializeComponents and subscribed to
 * in OnInitialize, so the subscription needs that lookup to have happened first.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.MainMenu
{
    [SceneResource("Pet/MainPage/dragonValleyBtn.object")]
    public class PetMainMenuValleyButtonUiControl : UiControl, IPetMainMenuButton
    {
        public event Action Clicked;
        
        protected ButtonNode _dragonValleyBtn;

        public PetMainMenuValleyButtonUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Clicked is read at click time, so late subscribers still get clicks. When nobody is
            // subscribed, a click does nothing.
            _dragonValleyBtn.Clicked += () => { Clicked?.Invoke(); };
        }
        
        public void DragonValleyBtn_Up()
        {
            _dragonValleyBtn.StateMachine.SendEvent(States.Up);
        }
        
        protected override void InitializeComponents()
        {
            // The lookup id is the literal "DragonValleyBtn" and must match the scene node name as
            // written.
            _dragonValleyBtn = _sceneObject.FindById<ButtonNode>("DragonValleyBtn");
            
            base.InitializeComponents();
        }

        public static class States
        {
            public const string Up = "up";
        }
    }
}
