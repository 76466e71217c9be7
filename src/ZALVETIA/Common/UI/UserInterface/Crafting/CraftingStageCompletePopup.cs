/*
 * Implements the popup shown when a crafting stage completes, bound to a scene resource.
 * InitializeComponents looks up the named child nodes, and OnInitialize subscribes to the collect
 * button that lookup assigns. Clicks on that button are passed on through the CollectButtonClicked
 * event. The ShowTrucksStage method and the other public helpers change what is shown by sending
 * string events from States to the state machines of child controls.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Crafting.Interfaces;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    [SceneResource("Crafting/CompletedCraftPopup/StagePopup.object")]
    public class CraftingStageCompletePopup : PopupV3Layout<Unit>,ICraftingCollectPopup
    {
        /// <summary>
        /// Returns the coins animation container, which is null until InitializeComponents has
        /// assigned it.
        /// </summary>
        public ContainerNode AnimationHolder => _coinsAnimationHolder;

        /// <summary>
        /// Raised once for each click of the collect button, which OnInitialize wires up.
        /// </summary>
        public event Action CollectButtonClicked;

        #region Components
        protected ContainerNode _stagePopup;
        protected ControlNode _trucksStates;
        protected ContainerNode _showBtn;
        protected ControlNode _truckTextHolder;
        protected ContainerNode _formula;
        protected ContainerNode _coinsAnimationHolder;
        protected ButtonNode _collectBtn;
        protected LinearLayoutGroupNode _itemsHolder;
        #endregion

        #region Ctors
        public CraftingStageCompletePopup(ContainerNode rootNode) : base(rootNode)
        {
        }

        #endregion
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _collectBtn.Clicked += OnCollectButtonClicked;
        }

        private void OnCollectButtonClicked()
        {
            // The null-conditional call means a click with no subscribers does nothing.
            CollectButtonClicked?.Invoke();
        }

        /// <summary>
        /// Maps a stage number to a pair of state events. For example, 2 gives mexic with twoTrucks
        /// and 3 gives italy with twoTrucks. Any other value, including 1, 0 or a negative number,
        /// falls to japan with threeTrucks.
        /// </summary>
        public void ShowTrucksStage(int stageOrder)
        {
            switch (stageOrder)
            {
                case 2:
                    TrucksStates_Mexic();
                    TruckTextHolder_TwoTrucks();
                    break;
                    
                case 3:
                    TrucksStates_Italy();
                    TruckTextHolder_TwoTrucks();
                    break;
                
                default:
                    TrucksStates_Japan();
                    TruckTextHolder_ThreeTrucks();
                    break;
            }
        }

        #region _trucksStatesFSM
        /// <summary>
        /// Each helper in this region sends one event to the trucksStates state machine.
        /// </summary>
        public void TrucksStates_Mexic()
        {
            _trucksStates.StateMachine.SendEvent(States.Mexic);
        }
        public void TrucksStates_Italy()
        {
            _trucksStates.StateMachine.SendEvent(States.Italy);
        }
        public void TrucksStates_Japan()
        {
            _trucksStates.StateMachine.SendEvent(States.Japan);
        }
        #endregion

        /// <summary>
        /// Sends the up event to the collect button's own state machine.
        /// </summary>
        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent(States.Up);
        }
        
        #region TruckTextHolderFSM
        public void TruckTextHolder_TwoTrucks()
        {
            _truckTextHolder.StateMachine.SendEvent(States.TwoTrucks);
        }
        
        public void TruckTextHolder_ThreeTrucks()
        {
            _truckTextHolder.StateMachine.SendEvent(States.ThreeTrucks);
        }
        #endregion

        protected override void InitializeComponents()
        {
            // stagePopup is resolved first because the next lookups search inside it.
            _stagePopup = _sceneObject.FindById<ContainerNode>("stagePopup");
            _trucksStates = _stagePopup.FindById<ControlNode>("trucksStates");
            _showBtn = _stagePopup.FindById<ContainerNode>("showBtn");
            _truckTextHolder = _stagePopup.FindById<ControlNode>("truckTextHolder");
            _formula = _stagePopup.FindById<ContainerNode>("formula");
            _coinsAnimationHolder = _stagePopup.FindById<ContainerNode>("coinsAnimationHolder");
            // The collect button is nested in showBtn, so showBtn must already be assigned.
            _collectBtn = _showBtn.FindById<ButtonNode>("collectBtn");
            // itemsHolder is looked up inside formula, which is assigned just above.
            _itemsHolder = _formula.FindById<LinearLayoutGroupNode>("itemsHolder");
            // The base implementation runs only after all fields are assigned.
            base.InitializeComponents();
        }
        
        /// <summary>
        /// These strings are the event names sent to the child state machines, so each must match
        /// an event defined in the scene resource.
        /// </summary>
        public static class States
        {
            //TrucksStates
            public const string Mexic = "mexic";
            public const string Italy = "italy";
            public const string Japan = "japan";
            
            //CollectBtn
            public const string Up = "up";
            
            //TruckTextHolder
            public const string TwoTrucks = "twoTrucks";
            public const string ThreeTrucks = "threeTrucks";
        }
    }
}
