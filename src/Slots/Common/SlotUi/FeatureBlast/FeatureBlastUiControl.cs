using System;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace Slots.Common.SlotUi.FeatureBlast
{
    /// <summary>
    /// The common feature blast panel, in its own scene (the path is this build's own: no part names it),
    /// with the nodes and state events Slot154's in-scene panel uses: the container
    /// ("start", "active", "inactive"), its button ("up", "disable"), logo and tooltip ("show", "hide").
    /// </summary>
    [SceneResource("SlotFeatureBlast/scene.object")]
    public class FeatureBlastUiControl : UiControl, IFeatureBlastItem
    {
        private GameComponent _featureBlastContainer;
        private GameComponent _tooltipFeatureBlast;
        private GameComponent _logoButton;
        private GameComponent _featureBlastButton;

        public FeatureBlastUiControl(AbstractNode sceneObject) : base(sceneObject)
        {
        }

        public event Action ButtonClicked;
        public event Action LogoClicked;
        public event Action StartActionDone;

        public AbstractNode Root => this;

        /// <summary>
        /// The nodes are looked up when the factory initializes the control; Load wires them.
        /// </summary>
        public new void Load()
        {
            _logoButton.SubscribeOnClicked(() => { LogoClicked?.Invoke(); });
            _featureBlastButton.SubscribeOnClicked(() => { ButtonClicked?.Invoke(); });
            _featureBlastContainer.GetStateMachine().FindStateById("start").Entered += () => { StartActionDone?.Invoke(); };
        }

        protected override void InitializeComponents()
        {
            _featureBlastContainer = _sceneObject.FindById("featureBlastContainer");
            _tooltipFeatureBlast = _featureBlastContainer.FindById("tooltipFeatureBlast");
            _logoButton = _featureBlastContainer.FindById("logoButton");
            _featureBlastButton = _featureBlastContainer.FindById("featureBlastButton");
            base.InitializeComponents();
        }

        public void FeatureBlastContainer_Active() => _featureBlastContainer.PostStateMachineEvent("active");

        public void FeatureBlastContainer_Start() => _featureBlastContainer.PostStateMachineEvent("start");

        public void FeatureBlastContainer_Inactive() => _featureBlastContainer.PostStateMachineEvent("inactive");

        public void FeatureBlastButton_Disable() => _featureBlastButton.PostStateMachineEvent("disable");

        public void FeatureBlastButton_Up() => _featureBlastButton.PostStateMachineEvent("up");

        public Task ShowTooltipAsync() => _tooltipFeatureBlast.PostStateMachineEventAsync("show");

        public Task HideTooltipAsync() => _tooltipFeatureBlast.PostStateMachineEventAsync("hide");
    }
}
