/*
 * Popup that shows a respin total win. PostInitialize sets the amount and posts the "win" state to
 * the scene, and ShowCompletionSource completes with false when Close runs, so callers can await
 * the popup closing.
 */
namespace TelmeRia.Slot.Slot.Slot200
{
    using System.Threading.Tasks;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Shared.Slot.Components.PopupsComponents.InnerJackpot;

    internal class RespinsWinPopup : InnerJackpotPopupV3
    {
        public TaskCompletionSource<bool> ShowCompletionSource { get; }

        public RespinsWinPopup(ContainerNode node) : base(node)
        {
            this.ShowCompletionSource = new TaskCompletionSource<bool>();
        }

        public void PostInitialize(long totalWin)
        {
            this.SetWin(totalWin);

            this._sceneObject.PostStateMachineEvent("win");
        }

        public override void Close()
        {
            base.Close();

            // TrySetResult means a second Close does not throw on an already completed source.
            this.ShowCompletionSource.TrySetResult(false);
        }
    }
}
