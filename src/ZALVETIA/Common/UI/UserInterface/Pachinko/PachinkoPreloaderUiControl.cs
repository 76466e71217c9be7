/*
 * Shows a landscape-only popup holding a single preloader node, which is driven by events sent to
 * its state machine. StartPreloaderAnimation posts show and keeps the resulting task in
 * PreloaderAnimationTask so other code can await it later. The remaining methods send single
 * events without producing a task.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common;
using StagesBase = Slots.Common.StagesBase;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Pachinko
{
    [SceneResource("Pachinko/MiniGame/preloader.object")]
    public class PachinkoPreloaderUiControl : PopupV3Layout<Monosyne.Unit>
    {
        protected ControlNode _preloader;

        public static class States
        {
            public const string Hide = "hide";
            public const string Show = "show";
            public const string Anim = "anim";
        }

        public override StagesBase.OrientationInPortrait OrientationInPortrait => StagesBase.OrientationInPortrait.LandscapeOnly;

        /// <summary>
        /// Starts as a completed task, so awaiting it before StartPreloaderAnimation has run
        /// returns at once. Each call to StartPreloaderAnimation replaces it.
        /// </summary>
        public Task PreloaderAnimationTask = Task.CompletedTask;
        public PachinkoPreloaderUiControl(ContainerNode node) : base(node)
        {
          
        }

        public void StartPreloaderAnimation()
        {
            // Passes a default token, so the stored show animation cannot be cancelled through
            // this call.
            PreloaderAnimationTask = _preloader.PostStateMachineEventAsync("show", default(CancellationToken));
        }

        public void Preloader_Hide()
        {
            _preloader.StateMachine.SendEvent("hide");
        }

        public void Preloader_Show()
        {
            _preloader.StateMachine.SendEvent("show");
        }

        public void Preloader_Anim()
        {
            _preloader.StateMachine.SendEvent("anim");
        }

        protected override void InitializeComponents()
        {
            // Every method in this class dereferences _preloader, so this lookup must run before
            // any of them.
            _preloader = _sceneObject.FindById<ControlNode>("preloader");
            base.InitializeComponents();
        }
    }
}
