/*
 * Controls a star progress bar with three to five chest points. It sets the fill value, lays out
 * how many points are shown, writes each point's star price, and moves each point between active
 * and inactive states and between larger and smaller states through the scene state machines. Pots
 * are addressed by index 0 to 4, and OnInitialize gathers the per-pot nodes into parallel lists in
 * that order, so one index reaches the same pot's icon holder, price, state node and scale node.
 * Clicks on each pot's button are reported through ChestPointClicked with that index. The async
 * methods check the current state before posting an event, so repeated calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.ProgressBar
{
    [DynamicSceneResource("{FortuneBattles}/StarConverter/progressBar.object")]
    public class StarConverterProgressBarUiControl : UiControl, IAlbumStarConverterProgressBarUiControl
    {
        /// <summary>
        /// Raised with the pot index, 0 to 4, of the clicked chest button. The null-conditional
        /// invoke means a click with no subscribers does nothing.
        /// </summary>
        public event Action<int> ChestPointClicked;

        /// <summary>
        /// Returns the same node found in InitializeComponents, typed as a container.
        /// </summary>
        public ContainerNode BarTooltipHolder { get { return _holderBarTooltip; } }
        /// <summary>
        /// Assigned only in OnInitialize and null until then.
        /// </summary>
        public IList<ContainerNode> ChestContainers { get; private set; }
        /// <summary>
        /// Write-only: the value goes straight to the progress node's numeric value, with no
        /// clamping or checks here.
        /// </summary>
        public float Progress { set { _starsProgress.Numeric.Value = value; } }

        private IList<BitmapTextNode> _chestPrices;
        private IList<ControlNode> _chestPointsHoldersWithStates;
        private IList<ControlNode> _chestPointsScaleStates;

        /// <summary>
        /// Each layout list has one more entry than its chest count, and its last entry is 1f. For
        /// example, the three-chest list holds four values.
        /// </summary>
        private readonly List<float> _chestPositions3 = new List<float>() { 0.096f, 0.526f, 0.960f, 1f };
        private readonly List<float> _chestPositions4 = new List<float>() { 0.097f, 0.385f, 0.670f, 0.960f, 1f };
        private readonly List<float> _chestPositions5 = new List<float>() { 0.099f, 0.310f, 0.530f, 0.750f, 0.960f, 1f };
        /// <summary>
        /// Keyed by chest count 3, 4 or 5 and filled in OnInitialize.
        /// </summary>
        private IDictionary<int, List<float>> _chestPositionDictionary;

        public StarConverterProgressBarUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            _chestPositionDictionary = new Dictionary<int, List<float>>()
            {
                { 3, _chestPositions3 },
                { 4, _chestPositions4 },
                { 5, _chestPositions5 },
            };

            // All four lists below run in pot order 0 to 4, so an index means the same pot in
            // every list. Reordering one entry would make icons, prices, states and scaling refer
            // to different pots.
            ChestContainers = new List<ContainerNode>()
            {
                _pot_0chestsStatesScalechestIconHolder,
                _pot_1chestsStatesScalechestIconHolder,
                _pot_2chestsStatesScalechestIconHolder,
                _pot_3chestsStatesScalechestIconHolder,
                _pot_4chestsStatesScalechestIconHolder,
            };

            _chestPrices = new List<BitmapTextNode>()
            {
                _pot_0chestsStatesScalestarsPrice,
                _pot_1chestsStatesScalestarsPrice,
                _pot_2chestsStatesScalestarsPrice,
                _pot_3chestsStatesScalestarsPrice,
                _pot_4chestsStatesScalestarsPrice,
            };

            _chestPointsHoldersWithStates = new List<ControlNode>()
            {
                _pot_0chestsStates,
                _pot_1chestsStates,
                _pot_2chestsStates,
                _pot_3chestsStates,
                _pot_4chestsStates,
            };

            _chestPointsScaleStates = new List<ControlNode>
            {
                _pot_0chestsStatesScale,
                _pot_1chestsStatesScale,
                _pot_2chestsStatesScale,
                _pot_3chestsStatesScale,
                _pot_4chestsStatesScale,
            };

            // Each handler captures a literal index rather than a loop variable, so pot 2's button
            // reports 2 however many handlers exist.
            _pot_0chestsStatesScalechestBtn.Clicked += () =>
            {
                ChestPointClicked?.Invoke(0);
            };

            _pot_1chestsStatesScalechestBtn.Clicked += () =>
            {
                ChestPointClicked?.Invoke(1);
            };

            _pot_2chestsStatesScalechestBtn.Clicked += () =>
            {
                ChestPointClicked?.Invoke(2);
            };

            _pot_3chestsStatesScalechestBtn.Clicked += () =>
            {
                ChestPointClicked?.Invoke(3);
            };

            _pot_4chestsStatesScalechestBtn.Clicked += () =>
            {
                ChestPointClicked?.Invoke(4);
            };

            base.OnInitialize();
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller that changes it alters every
        /// later result. Any count other than 3, 4 or 5 makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public List<float> GetChestPointsPositions(int count)
        {
            return _chestPositionDictionary[count];
        }

        public void SetChestPointsCount(int count)
        {
            // Builds the event name from the count, so 4 gives "4_pots", matching States.N4Pots.
            // Only 3, 4 and 5 have matching constants.
            _pointsBox.StateMachine.SendEvent($"{count}_pots");
        }

        public void SetChestPointPrice(int chestPointIndex, int price)
        {
            // The index must be 0 to 4, or the list indexer throws ArgumentOutOfRangeException.
            // The price is written as plain digits with no shortening.
            _chestPrices[chestPointIndex].TextRenderer.Text = price.ToString();
        }

        /// <summary>
        /// Activation posts animPot unless the pot is already in animPot or activePot, so calling
        /// it again during or after the animation does nothing. This method never posts activePot
        /// itself. Deactivation posts disactivePot unless the pot is already in that state.
        /// </summary>
        public async Task SetChestPointStateAsync(int index, bool isActive, CancellationToken cancellationToken)
        {
            if (isActive && !_chestPointsHoldersWithStates[index].IsInState("animPot") && !_chestPointsHoldersWithStates[index].IsInState("activePot"))
            {
                await _chestPointsHoldersWithStates[index].PostStateMachineEventAsync("animPot", cancellationToken);
            }
            else if (!isActive && !_chestPointsHoldersWithStates[index].IsInState("disactivePot"))
            {
                await _chestPointsHoldersWithStates[index].PostStateMachineEventAsync("disactivePot", cancellationToken);
            }
        }

        /// <summary>
        /// Shrinks every other pot first, one at a time, awaiting each, and then enlarges the
        /// chosen pot only if it is in smaller or static. For index 2, pots 0, 1, 3 and 4 are
        /// checked in turn; any of them in bigger goes to smaller before pot 2 is posted bigger.
        /// Unlike ScaleDownChestPointHolder, the final lookup has no range check, so the index must
        /// be 0 to 4.
        /// </summary>
        public async Task ScaleUpChestPointHolder(int index, CancellationToken cancellationToken)
        {
            for (var i = 0; i < _chestPointsScaleStates.Count; i++)
            {
                if (i != index)
                {
                    await ScaleDownChestPointHolder(i, cancellationToken);
                }
            }

            if (_chestPointsScaleStates[index].IsInState("smaller") || _chestPointsScaleStates[index].IsInState("static"))
            {
                await _chestPointsScaleStates[index].PostStateMachineEventAsync("bigger", cancellationToken);
            }
        }

        public async Task ScaleDownChestPointHolder(int index, CancellationToken cancellationToken)
        {
            // A negative index returns without change. Only a holder currently in bigger is posted
            // smaller, so a holder in static or smaller is left as it is.
            if (index >= 0 && _chestPointsScaleStates[index].IsInState("bigger"))
            {
                await _chestPointsScaleStates[index].PostStateMachineEventAsync("smaller", cancellationToken);
            }
        }

        /// <summary>
        /// Enabling turns the fill node on; disabling turns the fill node off, so the two calls
        /// are each other's inverse.
        /// </summary>
        public void SetProgressBarFillSound(bool isEnabled)
        {
            if (isEnabled)
            {
                ProgressBarFill_On();
            }
            else
            {
                ProgressBarFill_Off();
            }
        }

        #region UI states

        /// <summary>
        /// Event names shared by several nodes: Off and On drive the fill and empty nodes; the pots
        /// names drive the points box; ActivePot, DisactivePot and AnimPot drive the per-pot state
        /// nodes; Static, Bigger and Smaller drive the scale nodes; and Up drives the chest
        /// buttons.
        /// </summary>
        public static class States
        {
            public const string Off = "off";
            public const string On = "on";
            public const string N3Pots = "3_pots";
            public const string N4Pots = "4_pots";
            public const string N5Pots = "5_pots";
            public const string ActivePot = "activePot";
            public const string DisactivePot = "disactivePot";
            public const string AnimPot = "animPot";
            public const string Static = "static";
            public const string Bigger = "bigger";
            public const string Smaller = "smaller";
            public const string Up = "up";
        }

        /// <summary>
        /// These trigger helpers send the event synchronously and return without awaiting the
        /// transition. They also skip the state checks that the async methods make.
        /// </summary>
        public void ProgressBarFill_Off()
        {
            _progressBarFill.StateMachine.SendEvent(States.Off);
        }

        public void ProgressBarFill_On()
        {
            _progressBarFill.StateMachine.SendEvent(States.On);
        }

        public void ProgressBarEmpty_Off()
        {
            _progressBarEmpty.StateMachine.SendEvent(States.Off);
        }

        public void ProgressBarEmpty_On()
        {
            _progressBarEmpty.StateMachine.SendEvent(States.On);
        }

        public void PointsBox_3Pots()
        {
            _pointsBox.StateMachine.SendEvent(States.N3Pots);
        }

        public void PointsBox_4Pots()
        {
            _pointsBox.StateMachine.SendEvent(States.N4Pots);
        }

        public void PointsBox_5Pots()
        {
            _pointsBox.StateMachine.SendEvent(States.N5Pots);
        }

        /// <summary>
        /// The per-pot helpers repeat the same three groups for each of pots 0 to 4: pot state,
        /// scale state and button Up.
        /// </summary>
        public void Pot0chestsStates_ActivePot()
        {
            _pot_0chestsStates.StateMachine.SendEvent(States.ActivePot);
        }

        public void Pot0chestsStates_DisactivePot()
        {
            _pot_0chestsStates.StateMachine.SendEvent(States.DisactivePot);
        }

        public void Pot0chestsStates_AnimPot()
        {
            _pot_0chestsStates.StateMachine.SendEvent(States.AnimPot);
        }

        public void Pot0chestsStatesScale_Static()
        {
            _pot_0chestsStatesScale.StateMachine.SendEvent(States.Static);
        }

        public void Pot0chestsStatesScale_Bigger()
        {
            _pot_0chestsStatesScale.StateMachine.SendEvent(States.Bigger);
        }

        public void Pot0chestsStatesScale_Smaller()
        {
            _pot_0chestsStatesScale.StateMachine.SendEvent(States.Smaller);
        }

        public void Pot0chestsStatesScalechestBtn_Up()
        {
            _pot_0chestsStatesScalechestBtn.StateMachine.SendEvent(States.Up);
        }

        public void Pot1chestsStates_ActivePot()
        {
            _pot_1chestsStates.StateMachine.SendEvent(States.ActivePot);
        }

        public void Pot1chestsStates_DisactivePot()
        {
            _pot_1chestsStates.StateMachine.SendEvent(States.DisactivePot);
        }

        public void Pot1chestsStates_AnimPot()
        {
            _pot_1chestsStates.StateMachine.SendEvent(States.AnimPot);
        }

        public void Pot1chestsStatesScale_Static()
        {
            _pot_1chestsStatesScale.StateMachine.SendEvent(States.Static);
        }

        public void Pot1chestsStatesScale_Bigger()
        {
            _pot_1chestsStatesScale.StateMachine.SendEvent(States.Bigger);
        }

        public void Pot1chestsStatesScale_Smaller()
        {
            _pot_1chestsStatesScale.StateMachine.SendEvent(States.Smaller);
        }

        public void Pot1chestsStatesScalechestBtn_Up()
        {
            _pot_1chestsStatesScalechestBtn.StateMachine.SendEvent(States.Up);
        }

        public void Pot2chestsStates_ActivePot()
        {
            _pot_2chestsStates.StateMachine.SendEvent(States.ActivePot);
        }

        public void Pot2chestsStates_DisactivePot()
        {
            _pot_2chestsStates.StateMachine.SendEvent(States.DisactivePot);
        }

        public void Pot2chestsStates_AnimPot()
        {
            _pot_2chestsStates.StateMachine.SendEvent(States.AnimPot);
        }

        public void Pot2chestsStatesScale_Static()
        {
            _pot_2chestsStatesScale.StateMachine.SendEvent(States.Static);
        }

        public void Pot2chestsStatesScale_Bigger()
        {
            _pot_2chestsStatesScale.StateMachine.SendEvent(States.Bigger);
        }

        public void Pot2chestsStatesScale_Smaller()
        {
            _pot_2chestsStatesScale.StateMachine.SendEvent(States.Smaller);
        }

        public void Pot2chestsStatesScalechestBtn_Up()
        {
            _pot_2chestsStatesScalechestBtn.StateMachine.SendEvent(States.Up);
        }

        public void Pot3chestsStates_ActivePot()
        {
            _pot_3chestsStates.StateMachine.SendEvent(States.ActivePot);
        }

        public void Pot3chestsStates_DisactivePot()
        {
            _pot_3chestsStates.StateMachine.SendEvent(States.DisactivePot);
        }

        public void Pot3chestsStates_AnimPot()
        {
            _pot_3chestsStates.StateMachine.SendEvent(States.AnimPot);
        }

        public void Pot3chestsStatesScale_Static()
        {
            _pot_3chestsStatesScale.StateMachine.SendEvent(States.Static);
        }

        public void Pot3chestsStatesScale_Bigger()
        {
            _pot_3chestsStatesScale.StateMachine.SendEvent(States.Bigger);
        }

        public void Pot3chestsStatesScale_Smaller()
        {
            _pot_3chestsStatesScale.StateMachine.SendEvent(States.Smaller);
        }

        public void Pot3chestsStatesScalechestBtn_Up()
        {
            _pot_3chestsStatesScalechestBtn.StateMachine.SendEvent(States.Up);
        }

        public void Pot4chestsStates_ActivePot()
        {
            _pot_4chestsStates.StateMachine.SendEvent(States.ActivePot);
        }

        public void Pot4chestsStates_DisactivePot()
        {
            _pot_4chestsStates.StateMachine.SendEvent(States.DisactivePot);
        }

        public void Pot4chestsStates_AnimPot()
        {
            _pot_4chestsStates.StateMachine.SendEvent(States.AnimPot);
        }

        public void Pot4chestsStatesScale_Static()
        {
            _pot_4chestsStatesScale.StateMachine.SendEvent(States.Static);
        }

        public void Pot4chestsStatesScale_Bigger()
        {
            _pot_4chestsStatesScale.StateMachine.SendEvent(States.Bigger);
        }

        public void Pot4chestsStatesScale_Smaller()
        {
            _pot_4chestsStatesScale.StateMachine.SendEvent(States.Smaller);
        }

        public void Pot4chestsStatesScalechestBtn_Up()
        {
            _pot_4chestsStatesScalechestBtn.StateMachine.SendEvent(States.Up);
        }

        #endregion UI states

        #region UI components

        protected ControlNode _progressBar;

        protected ControlNode _progressBarFill;

        protected ControlNode _progressBarEmpty;

        protected ControlNode _pointsBox;

        protected ControlNode _holderBarTooltip;

        protected ProgressBarNode _starsProgress;

        /// <summary>
        /// In the shown code, _pot_0 to _pot_4 serve only as search roots for their chestsStates
        /// children.
        /// </summary>
        protected RenderStatesNode _pot_0;

        protected RenderStatesNode _pot_1;

        protected RenderStatesNode _pot_2;

        protected RenderStatesNode _pot_3;

        protected RenderStatesNode _pot_4;

        protected ControlNode _pot_0chestsStates;

        protected ControlNode _pot_1chestsStates;

        protected ControlNode _pot_2chestsStates;

        protected ControlNode _pot_3chestsStates;

        protected ControlNode _pot_4chestsStates;

        protected ControlNode _pot_0chestsStatesScale;

        protected ControlNode _pot_1chestsStatesScale;

        protected ControlNode _pot_2chestsStatesScale;

        protected ControlNode _pot_3chestsStatesScale;

        protected ControlNode _pot_4chestsStatesScale;

        protected ButtonNode _pot_0chestsStatesScalechestBtn;

        protected ButtonNode _pot_1chestsStatesScalechestBtn;

        protected ButtonNode _pot_2chestsStatesScalechestBtn;

        protected ButtonNode _pot_3chestsStatesScalechestBtn;

        protected ButtonNode _pot_4chestsStatesScalechestBtn;

        protected ContainerNode _pot_0chestsStatesScalechestIconHolder;

        protected ContainerNode _pot_1chestsStatesScalechestIconHolder;

        protected ContainerNode _pot_2chestsStatesScalechestIconHolder;

        protected ContainerNode _pot_3chestsStatesScalechestIconHolder;

        protected ContainerNode _pot_4chestsStatesScalechestIconHolder;

        protected BitmapTextNode _pot_0chestsStatesScalestarsPrice;

        protected BitmapTextNode _pot_1chestsStatesScalestarsPrice;

        protected BitmapTextNode _pot_2chestsStatesScalestarsPrice;

        protected BitmapTextNode _pot_3chestsStatesScalestarsPrice;

        protected BitmapTextNode _pot_4chestsStatesScalestarsPrice;

        protected override void InitializeComponents()
        {

            // Each lookup searches inside a node found earlier. The order runs from the scene
            // object to progressBar and pointsBox, then to each pot, its chestsStates, its Scale,
            // and finally the button, icon holder and price text. The assignments must stay in
            // this order.
            _progressBar = _sceneObject.FindById<ControlNode>("progressBar");

             _progressBarFill = _sceneObject.FindById<ControlNode>("progressBarFill");

             _progressBarEmpty = _sceneObject.FindById<ControlNode>("progressBarEmpty");

             _pointsBox = _sceneObject.FindById<ControlNode>("pointsBox");

             _holderBarTooltip = _sceneObject.FindById<ControlNode>("holderBarTooltip");


             _starsProgress = _progressBar.FindById<ProgressBarNode>("starsProgress");

             _pot_0 = _pointsBox.FindById<RenderStatesNode>("pot_0");

             _pot_1 = _pointsBox.FindById<RenderStatesNode>("pot_1");

             _pot_2 = _pointsBox.FindById<RenderStatesNode>("pot_2");

             _pot_3 = _pointsBox.FindById<RenderStatesNode>("pot_3");

             _pot_4 = _pointsBox.FindById<RenderStatesNode>("pot_4");



             // Every pot uses the same child ids, so only the pot node passed as the search root
             // tells the five lookups apart.
             _pot_0chestsStates = _pot_0.FindById<ControlNode>("chestsStates");

             _pot_1chestsStates = _pot_1.FindById<ControlNode>("chestsStates");

             _pot_2chestsStates = _pot_2.FindById<ControlNode>("chestsStates");

             _pot_3chestsStates = _pot_3.FindById<ControlNode>("chestsStates");

             _pot_4chestsStates = _pot_4.FindById<ControlNode>("chestsStates");



             _pot_0chestsStatesScale = _pot_0chestsStates.FindById<ControlNode>("Scale");

             _pot_1chestsStatesScale = _pot_1chestsStates.FindById<ControlNode>("Scale");

             _pot_2chestsStatesScale = _pot_2chestsStates.FindById<ControlNode>("Scale");

             _pot_3chestsStatesScale = _pot_3chestsStates.FindById<ControlNode>("Scale");

             _pot_4chestsStatesScale = _pot_4chestsStates.FindById<ControlNode>("Scale");



             _pot_0chestsStatesScalechestBtn = _pot_0chestsStatesScale.FindById<ButtonNode>("chestBtn");

             _pot_1chestsStatesScalechestBtn = _pot_1chestsStatesScale.FindById<ButtonNode>("chestBtn");

             _pot_2chestsStatesScalechestBtn = _pot_2chestsStatesScale.FindById<ButtonNode>("chestBtn");

             _pot_3chestsStatesScalechestBtn = _pot_3chestsStatesScale.FindById<ButtonNode>("chestBtn");

             _pot_4chestsStatesScalechestBtn = _pot_4chestsStatesScale.FindById<ButtonNode>("chestBtn");



             _pot_0chestsStatesScalechestIconHolder = _pot_0chestsStatesScale.FindById<ContainerNode>("chestIconHolder");

             _pot_1chestsStatesScalechestIconHolder = _pot_1chestsStatesScale.FindById<ContainerNode>("chestIconHolder");

             _pot_2chestsStatesScalechestIconHolder = _pot_2chestsStatesScale.FindById<ContainerNode>("chestIconHolder");

             _pot_3chestsStatesScalechestIconHolder = _pot_3chestsStatesScale.FindById<ContainerNode>("chestIconHolder");

             _pot_4chestsStatesScalechestIconHolder = _pot_4chestsStatesScale.FindById<ContainerNode>("chestIconHolder");



             _pot_0chestsStatesScalestarsPrice = _pot_0chestsStatesScale.FindById<BitmapTextNode>("starsPrice");

             _pot_1chestsStatesScalestarsPrice = _pot_1chestsStatesScale.FindById<BitmapTextNode>("starsPrice");

             _pot_2chestsStatesScalestarsPrice = _pot_2chestsStatesScale.FindById<BitmapTextNode>("starsPrice");

             _pot_3chestsStatesScalestarsPrice = _pot_3chestsStatesScale.FindById<BitmapTextNode>("starsPrice");

             _pot_4chestsStatesScalestarsPrice = _pot_4chestsStatesScale.FindById<BitmapTextNode>("starsPrice");




            base.InitializeComponents();
        }

        #endregion UI components
    }
}
