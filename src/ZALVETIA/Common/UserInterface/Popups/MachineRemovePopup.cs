/*
 * Asks the player to confirm removing a machine. Remove closes the popup with true and Cancel
 * closes it with false. Setting MachineName writes the name, followed by a question mark, into the
 * second title line. The sound manager is hooked to both action buttons at initialization and
 * released at disposal.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Monosyne.Ext;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/sceneMachineRemove.object")]
    public class MachineRemovePopup : PopupV3<bool>
    {
        /// <summary>
        /// Only written through the MachineName setter, which also refreshes the title.
        /// </summary>
        private string _machineName;

        private readonly SoundManager _soundManager;

        public MachineRemovePopup(ContainerNode node, SoundManager soundManager)
            : base(node)
        {
            _soundManager = soundManager;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Paired with the Unsubscribe call in Dispose on exactly the same two buttons.
            _soundManager.Subscribe(_removeGameBtn, _cancelBtn);
            // True means the removal was confirmed. Cancel returns false.
            _removeGameBtn.Clicked += () => Close(true);
            _cancelBtn.Clicked += () => Close(false);
            _removeGameBtnBtnName.TextRenderer.Text = "REMOVE GAME";
            _cancelBtnBtnName.TextRenderer.Text = "CANCEL";
        }

        public string MachineName
        {
            get { return _machineName; }
            set
            {
                // The title updates at once. "Lucky Reels" becomes "Lucky Reels?", and a null name
                // shows just "?" because concatenating null gives an empty string.
                _machineName = value;
                _titleText1.TextRenderer.Text = _machineName + "?";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Sound subscriptions are released only on an explicit dispose. Base disposal runs in
            // both cases.
            if (disposing)
            {
                _soundManager.Unsubscribe(_removeGameBtn, _cancelBtn);
            }
            base.Dispose(disposing);
        }

        public static class States
        {
            public const string Up = "up";
            public const string Dis = "dis";
        }

        #region SceneObject

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void RemoveGameBtn_Up()
        {
            _removeGameBtn.StateMachine.SendEvent("up");
        }

        public void RemoveGameBtn_Dis()
        {
            _removeGameBtn.StateMachine.SendEvent("dis");
        }

        public void CancelBtn_Up()
        {
            _cancelBtn.StateMachine.SendEvent("up");
        }

        public void CancelBtn_Dis()
        {
            _cancelBtn.StateMachine.SendEvent("dis");
        }

        protected ControlNode _machineRemove;
        protected ButtonNode _closeBtn;
        protected ButtonNode _removeGameBtn;
        protected ButtonNode _cancelBtn;
        protected BitmapTextNode _titleText0;
        protected BitmapTextNode _titleText1;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;
        protected ControlNode _popup_bounds;
        protected BitmapTextNode _removeGameBtnBtnName;
        protected BitmapTextNode _cancelBtnBtnName;

        /// <summary>
        /// Each button's label is the node "BtnName" inside that button, so the two label fields
        /// share an id but come from different parents.
        /// </summary>
        protected override void InitializeComponents()
        {
            _machineRemove = _sceneObject.FindById<ControlNode>("MachineRemove");
            _closeBtn = _machineRemove.FindById<ButtonNode>("CloseBtn");
            _removeGameBtn = _machineRemove.FindById<ButtonNode>("RemoveGameBtn");
            _cancelBtn = _machineRemove.FindById<ButtonNode>("CancelBtn");
            _titleText0 = _machineRemove.FindById<BitmapTextNode>("TitleText0");
            _titleText1 = _machineRemove.FindById<BitmapTextNode>("TitleText1");
            _line0 = _machineRemove.FindById<BitmapTextNode>("line0");
            _line1 = _machineRemove.FindById<BitmapTextNode>("line1");
            _popup_bounds = _machineRemove.FindById<ControlNode>("popup_bounds");
            _removeGameBtnBtnName = _removeGameBtn.FindById<BitmapTextNode>("BtnName");
            _cancelBtnBtnName = _cancelBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();

        }

        #endregion SceneObject
    }
}
