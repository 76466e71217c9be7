/*
 * Wraps the feature-blast panel objects inside the game scene. Load must run before any other
 * method: it finds the container, tooltip, logo button and feature-blast button. It then wires the
 * two button clicks and the container's start state to the three events. The other methods post
 * named events to those objects' state machines. The tooltip methods return tasks that complete
 * with the posted event.
 */
#region usings

using System;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.SlotUi.FeatureBlast;

#endregion

namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
    internal class Slot154FeatureBlastItem : IFeatureBlastItem, IFeatureBlastTooltipItem
    {
        #region fields

        /// <summary>
        /// Event names posted to the tooltip's state machine.
        /// </summary>
        public static readonly string Show = "show";
        public static readonly string Hide = "hide";

        private readonly GameComponent _scene;

        private GameComponent _featureBlastContainer;
        private GameComponent _tooltipFeatureBlast;
        private GameComponent _logoButton;
        private GameComponent _featureBlastButton;

        #endregion

        #region properties

        /// <summary>
        /// Returns null; the panel objects are found in the scene given to the constructor.
        /// </summary>
        public AbstractNode Root => null;

        #endregion

        #region events

        public event Action ButtonClicked;
        public event Action LogoClicked;
        public event Action StartActionDone;

        #endregion

        #region constructors

        public Slot154FeatureBlastItem(GameComponent scene)
        {
            _scene = scene;
        }

        #endregion

        #region implementation of IFeatureBlastItem

        public void Load()
        {
            Initialize();
            Subscribe();
        }

        #endregion

        #region methods

        private void Initialize()
        {
            _featureBlastContainer = _scene.FindById("featureBlastContainer");
            // Searched under the container, so all three objects must sit inside
            // featureBlastContainer.
            _tooltipFeatureBlast = _featureBlastContainer.FindById("tooltipFeatureBlast");
            _logoButton = _featureBlastContainer.FindById("logoButton");
            _featureBlastButton = _featureBlastContainer.FindById("featureBlastButton");
        }

        private void Subscribe()
        {
            _logoButton.SubscribeOnClicked(() => { LogoClicked?.Invoke(); });
            _featureBlastButton.SubscribeOnClicked(() => { ButtonClicked?.Invoke(); });

            // StartActionDone fires each time the state machine enters the state named start, not
            // when an event is posted.
            _featureBlastContainer.GetStateMachine().FindStateById("start").Entered += () => { StartActionDone?.Invoke(); };
        }

        public void FeatureBlastContainer_Active()
        {
            _featureBlastContainer.PostStateMachineEvent("active");
        }

        public void FeatureBlastContainer_Start()
        {
            _featureBlastContainer.PostStateMachineEvent("start");
        }

        public void FeatureBlastContainer_Inactive()
        {
            _featureBlastContainer.PostStateMachineEvent("inactive");
        }

        public void FeatureBlastButton_Disable()
        {
            _featureBlastButton.PostStateMachineEvent("disable");
        }

        public void FeatureBlastButton_Up()
        {
            _featureBlastButton.PostStateMachineEvent("up");
        }

        public Task ShowTooltipAsync()
        {
            return _tooltipFeatureBlast.PostStateMachineEventAsync(Show);
        }

        public Task HideTooltipAsync()
        {
            return _tooltipFeatureBlast.PostStateMachineEventAsync(Hide);
        }

        #endregion
    }
}
