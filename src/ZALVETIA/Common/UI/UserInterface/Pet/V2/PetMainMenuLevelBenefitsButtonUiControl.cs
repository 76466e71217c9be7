/*
 * Exposes a scene button as a Clicked event and a call that sends it the up event. The button is
 * found by id in InitializeComponents and wired in OnInitialize, so the field must be set before
 * OnInitialize subscribes to it, or the subscription would dereference a null field.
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

    [SceneResource(@"Pet/TopPanel/levelPopupBtn.object", SceneAspect.All)]
    [SuppressMessage("StyleCop.CSharp.SpecialRules", "SA1649:File name must match first type name", Justification = "Generated")]
    public class PetMainMenuLevelBenefitsButtonUiControl : Screen.UiControl, IPetMainMenuButton
    {
        public PetMainMenuLevelBenefitsButtonUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected ButtonNode _levelPopupBtn;

        /// <summary>
        /// Gets or sets an action, that will be called when the associated node will be clicked.
        /// </summary>
        public event Action Clicked;


        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each click of the node raises Clicked once; with no subscribers the null-conditional
            // call does nothing.
            _levelPopupBtn.Clicked += () =>
                {
                    Clicked?.Invoke();
                };
        }

        public void LevelPopupBtn_Up()
        {
            // Sends the same string as States.Up; the constant and this literal have to be kept in
            // step if the state name changes.
            _levelPopupBtn.StateMachine.SendEvent("up");
        }
        protected override void InitializeComponents()
        {
            _levelPopupBtn = _sceneObject.FindById<ButtonNode>("levelPopupBtn");

            base.InitializeComponents();
        }

        /// <summary>
        /// Contains names of the states of ControlNode LevelPopupBtn.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
        }
    }
}
