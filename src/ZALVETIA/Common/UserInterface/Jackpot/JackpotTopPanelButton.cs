/*
 * Wraps one scene button as a UI control. InitializeComponents finds the node with id
 * "ShowButton", and OnInitialize forwards that node's clicks to the ShowButtonClicked event.
 * ShowButton_Up sends the "up" event to the button's state machine, and Dispose drops all event
 * subscribers when disposing is true.
 */
using System;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Fsm;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    [SceneResource("Jackpot/TopPanel/sceneButton.object")]
    public class JackpotTopPanelButton : UiControl
    {
        #region Events ---------------------------------------------------------

        /// <summary>
        /// Событие нажатия кнопки Show
        /// </summary>
        public event Action ShowButtonClicked;

        #endregion

        #region Nodes ----------------------------------------------------------

        /// <summary>
        /// Set by InitializeComponents; the subscription in OnInitialize dereferences it, so the
        /// node has to be found before that runs.
        /// </summary>
        protected ButtonNode _showButton;

        #endregion

        #region Constructors ---------------------------------------------------

        public JackpotTopPanelButton(AbstractNode rootNode) : base(rootNode) 
        {
            
        }

        #endregion

        #region Overrided methods ----------------------------------------------

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // The lambda reads ShowButtonClicked on each click, so handlers added after
            // initialization still fire; with no handlers the null-conditional call does nothing.
            _showButton.Clicked += () => ShowButtonClicked?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // Clears every handler at once, so the control no longer keeps its listeners
                // referenced after disposal.
                ShowButtonClicked = null;
            }
        }
        #endregion

        #region Public methods -------------------------------------------------

        public void ShowButton_Up()
        {
            _showButton.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region Protected methods ----------------------------------------------

        protected override void InitializeComponents()
        {
            // The field is assigned before base.InitializeComponents is called, so it is already
            // set when that call runs.
            _showButton = _sceneObject.FindById<ButtonNode>("ShowButton");

            base.InitializeComponents();
        }

        #endregion
        /// <summary>
        /// Event names sent to the button's own state machine by ShowButton_Up.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
        }
    }
}
