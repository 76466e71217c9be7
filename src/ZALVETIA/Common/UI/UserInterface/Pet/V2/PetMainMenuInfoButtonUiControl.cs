/*
 * Wraps a scene button node so callers can subscribe to a plain Clicked event and send the button
 * its up event. InitializeComponents looks up the node by id, and OnInitialize then forwards each
 * node click to Clicked, so the lookup must have run before OnInitialize subscribes.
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

    [SceneResource(@"Pet/TopPanel/infoBtn.object", SceneAspect.All)]
    [SuppressMessage("StyleCop.CSharp.SpecialRules", "SA1649:File name must match first type name", Justification = "Generated")]
    public class PetMainMenuInfoButtonUiControl : Screen.UiControl, IPetMainMenuButton
    {
        public PetMainMenuInfoButtonUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected ButtonNode _dragonValleyBtn;

        public event Action Clicked;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Subscribers are read at click time through the null-conditional call, so handlers
            // added after initialization still fire, and with no subscriber a click does nothing.
            _dragonValleyBtn.Clicked += () =>
                {
                    Clicked?.Invoke();
                };
        }

        public void DragonValleyBtn_Up()
        {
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
