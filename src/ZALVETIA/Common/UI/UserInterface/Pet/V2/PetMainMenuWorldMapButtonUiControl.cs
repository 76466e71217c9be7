/*
 * Turns clicks on a scene button into a Clicked event and offers a call that sends the button its
 * up event. The node is looked up by id in InitializeComponents and subscribed to in OnInitialize,
 * so the lookup has to happen first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Pet.MainMenu;

namespace ZALVETIA.Common.UI.UserInterface.Pet.V2
{
    using Screen = Slots.Common.Screen;

    [SceneResource(@"Pet/TopPanel/dragonValleyBtn.object", SceneAspect.All)]
    [SuppressMessage("StyleCop.CSharp.SpecialRules", "SA1649:File name must match first type name", Justification = "Generated")]
    public class PetMainMenuWorldMapButtonUiControl : Screen.UiControl, IPetMainMenuButton
    {
        public PetMainMenuWorldMapButtonUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected ButtonNode _dragonValleyBtn;

        public event Action Clicked;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // One handler is attached per initialization; each node click raises Clicked once, and
            // does nothing when no one is subscribed.
            _dragonValleyBtn.Clicked += () =>
                {
                    Clicked?.Invoke();
                };
        }

        public void DragonValleyBtn_Up()
        {
            // The literal matches States.Up; both need to change together if the state name
            // changes.
            _dragonValleyBtn.StateMachine.SendEvent("up");
        }
        protected override void InitializeComponents()
        {
            _dragonValleyBtn = _sceneObject.FindById<ButtonNode>("DragonValleyBtn");

            base.InitializeComponents();
        }

        /// <summary>
        /// Contains names of the states of ControlNode DragonValleyBtn.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
        }
    }
}
