/*
 * Download prompt popup that shows a machine name and a shortened byte size, then closes with true
 * for OK or false for Cancel. InitializeComponents finds every node under the MachineDownload
 * container before base initialization. OnInitialize then hooks the OK and Cancel buttons to the
 * sound manager and to Close, and Dispose unhooks the same two buttons from the sound manager. The
 * _Up and _Dis methods send button state events whose names match the States constants.
 */
#region Using Directives

using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    [SceneResource("Popups/sceneMachineDownload.object")]
    public class MachineDownloadPopup : ZALVETIA.Common.UserInterface.Popups.PopupV3<bool> {
        public static class States {
            public const string Up = "up";
            public const string Dis = "dis";
        }
        
        private readonly SoundManager _soundManager;

        protected ControlNode _machineDownload;
        protected ButtonNode _closeBtn;
        protected ButtonNode _cancelBtn;
        protected ButtonNode _okBtn;
        protected BitmapTextNode _machineName;
        protected MultilineBitmapTextNode _machineSize;
        protected ControlNode _popup_bounds;
        
        public MachineDownloadPopup(ContainerNode node, SoundManager soundManager) : base(node) {
            _soundManager = soundManager;
        }
        
        protected override void OnInitialize() {
            base.OnInitialize();
            // Uses _okBtn and _cancelBtn, so the lookups in InitializeComponents must already have
            // assigned them.
            _soundManager.Subscribe(new AbstractButtonNode[] { _okBtn, _cancelBtn });
            // The popup result is the boolean passed to Close: OK gives true and Cancel gives
            // false.
            _okBtn.Clicked += () => Close(true);
            _cancelBtn.Clicked += () => Close(false);
        }
        
        public void SetMachinesName(string machine)
        {
            _machineName.TextRenderer.Text = machine;
        }

        public void SetSize(long size)
        {
            // Callers pass a raw byte count, which goes through ToShortenedBytesString before
            // display, so a preformatted size is not expected here.
            _machineSize.TextRenderer.Text = size.ToShortenedBytesString();
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing)
            {
                // Unsubscribes the same two buttons that OnInitialize subscribed, only on the
                // disposing path, and before the base dispose runs.
                _soundManager.Unsubscribe(new AbstractButtonNode[] { _okBtn, _cancelBtn });
            }

            base.Dispose(disposing);
        }

        public void CloseBtn_Up() {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void CancelBtn_Up() {
            _cancelBtn.StateMachine.SendEvent("up");
        }

        public void CancelBtn_Dis() {
            _cancelBtn.StateMachine.SendEvent("dis");
        }

        public void OkBtn_Up() {
            _okBtn.StateMachine.SendEvent("up");
        }

        public void OkBtn_Dis() {
            _okBtn.StateMachine.SendEvent("dis");
        }
        
        protected override void InitializeComponents() {
            // The other nodes are searched under MachineDownload, not across the whole scene
            // object, so their ids only need to be unique inside that container.
            _machineDownload = _sceneObject.FindById<ControlNode>("MachineDownload");
            _closeBtn = _machineDownload.FindById<ButtonNode>("CloseBtn");
            _cancelBtn = _machineDownload.FindById<ButtonNode>("CancelBtn");
            _okBtn = _machineDownload.FindById<ButtonNode>("OkBtn");
            _machineName = _machineDownload.FindById<BitmapTextNode>("MachineName");
            _machineSize = _machineDownload.FindById<MultilineBitmapTextNode>("MachineSize");
            _popup_bounds = _machineDownload.FindById<ControlNode>("popup_bounds");
            
            // Base initialization runs only after every field has been assigned.
            base.InitializeComponents();
        }
    }
}
