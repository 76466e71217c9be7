/*
 * Shows a maintenance notice whose OK button starts disabled. Initialization disables OK and
 * starts a background poll of the maintenance checker. When the checker reports zero or fewer
 * seconds left, or throws, OK switches to "up" and gets its click handler. A click then closes the
 * popup with Unit.Nothing.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Network;
using Slots.Common.Scene.Resources;
using Monosyne.Ext;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Maintenance notice. OK stays disabled until the checker reports that no seconds are left,
    /// or fails.
    /// </summary>
    [SceneResource("Popups/sceneMaintenance.object")]
    public class MaintenanceModePopup : PopupV3<Unit>
    {
        /// <summary>
        /// Source of the remaining maintenance time in seconds, asked again after each wait.
        /// </summary>
        private readonly MaintenanceChecker _maintenanceChecker;
        private readonly SoundManager _soundManager;

        public MaintenanceModePopup(ContainerNode node, MaintenanceChecker maintenanceChecker, SoundManager soundManager)
            : base(node)
        {
            _maintenanceChecker = maintenanceChecker;
            _soundManager = soundManager;
        }

        public void EnableOkBtnWithDelay()
        {
            // Runs off the UI thread and nothing awaits it. An exception from the checker ends the
            // loop and OK is enabled so the popup can still be closed.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    var secondsLeft = await RequestMaintenanceSecondsLeft();
                    // Each pass sleeps for exactly the time the checker reported and then asks
                    // again. For example, 30 leads to a 30-second wait and a fresh query. A result
                    // of 0, or any negative value, ends the loop.
                    while (secondsLeft > 0)
                    {
                        await Task.Delay(TimeSpan.FromSeconds(secondsLeft));
                        secondsLeft = await RequestMaintenanceSecondsLeft();
                    }
                }
                catch (Exception)
                {
                    // The checker failed; fall through and enable OK.
                }
                SetOkBtnEnabled(true);
            });
        }

        private Task<int> RequestMaintenanceSecondsLeft()
        {
            return _maintenanceChecker.GetMaintenanceSecondsLeft();
        }

        /// <summary>
        /// Enabling and disabling act together on the button's visual state and on its click
        /// handler, so a disabled OK cannot close the popup. The first call, with false, removes a
        /// handler that was never added, which C# events allow as a no-op.
        /// </summary>
        private void SetOkBtnEnabled(bool enabled)
        {
            if (enabled)
            {
                OkBtn_Up();
                _okBtn.Clicked += OnOnBtnClick;
            }
            else
            {
                OkBtn_Dis();
                _okBtn.Clicked -= OnOnBtnClick;
            }
        }

        private void OnOnBtnClick()
        {
            Close(Unit.Nothing);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _soundManager.Subscribe(_okBtn);
            // OK is disabled before the poll starts, so it stays inert until the poll finishes.
            SetOkBtnEnabled(false);
            EnableOkBtnWithDelay();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the sound subscription made in OnInitialize. Base disposal runs
                // afterwards in both cases.
                _soundManager.Unsubscribe(_okBtn);
            }
            base.Dispose(disposing);
        }

        public static class States
        {
            public const string Up = "up";
            public const string Dis = "dis";
        }

        #region SceneObject

        public void OkBtn_Up()
        {
            _okBtn.StateMachine.SendEvent("up");
        }

        public void OkBtn_Dis()
        {
            _okBtn.StateMachine.SendEvent("dis");
        }

        protected ControlNode _maintenance;
        protected ButtonNode _okBtn;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;

        /// <summary>
        /// The OK button and both text lines are found under the Maintenance root node. Base
        /// initialization runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _maintenance = _sceneObject.FindById<ControlNode>("Maintenance");
            _okBtn = _maintenance.FindById<ButtonNode>("OkBtn");
            _line0 = _maintenance.FindById<BitmapTextNode>("line0");
            _line1 = _maintenance.FindById<BitmapTextNode>("line1");
            base.InitializeComponents();

        }

        #endregion SceneObject
    }
}
