/*
 * Scene control for the domino panel that finds its nodes by id and shows each visual change as a
 * state-machine event on one of them. Path layouts switch through path_{id} states on the
 * domino_paths node. Individual slots are found as domino_{id} inside the path_{id} node, and
 * their halves take the dot count as the state name. Info and upgrade clicks are re-raised as
 * plain events, and a counter built from three text nodes is exposed for the timer. Nodes are
 * looked up in InitializeComponents, before OnInitialize wires the buttons and counter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.DominoFeature.Timer;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Panel
{
    [SlotResource("slot/feature/domino/panel/scene.object")]
    public class DominoPanelUiControl : UiControl
    {
        /// <summary>
        /// These patterns are formatted with an id into state names and node ids, such as path_2 or
        /// domino_5.
        /// </summary>
        private const string PathStatePattern = "path_{0}";
        private const string DominoPathItemPattern = "domino_{0}";
        private const string NextDominoStatePattern = "next_{0}";

        /// <summary>
        /// Milliseconds between starting the counter animation and writing the new count.
        /// </summary>
        private const int UpdateDominoesCountAnimDelay = 150;

        private ControlNode _nextDominoItem;
        private ControlNode _pathPatterns;
        private ControlNode _goldenDominoIndicator;
        private ControlNode _dominoCounter;
        private BitmapTextNode _dominoCountTextNode;

        public event Action InfoClicked;
        public event Action UpgradeDominoClicked;

        private ButtonNode _upgradeButton;
        private ButtonNode _infoButton;

        public DominoFeatureCounter Counter { get; private set; }

        public DominoPanelUiControl(AbstractNode rootNode)
            : base(rootNode) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _pathPatterns = _sceneObject.FindById<ControlNode>("domino_paths");
            _nextDominoItem = _sceneObject.FindById<ControlNode>("next_domino");
            _infoButton = _sceneObject.FindById<ButtonNode>("btn_i");
            _goldenDominoIndicator = _sceneObject.FindById<ControlNode>("gold_domino");
            _dominoCounter = _sceneObject.FindById<ControlNode>("domino_counter");
            _dominoCountTextNode = _dominoCounter.FindById<BitmapTextNode>("domino_count");
            _upgradeButton = _sceneObject.FindById<ButtonNode>("btn_upgrade");
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            InitializeCounter();
            // The null-conditional invoke means a click with no subscriber does nothing.
            _infoButton.Clicked += () => InfoClicked?.Invoke();
            _upgradeButton.Clicked += () => UpgradeDominoClicked?.Invoke();
        }

        private void InitializeCounter()
        {
            Counter = new DominoFeatureCounter(_sceneObject.FindById<BitmapTextNode>("txt_0"), _sceneObject.FindById<BitmapTextNode>("txt_1"),
                _sceneObject.FindById<BitmapTextNode>("txt_2"));
        }

        public void SetEnableState()
        {
            _sceneObject.PostStateMachineEvent("enable");
        }

        public void SetDisableState()
        {
            _sceneObject.PostStateMachineEvent("disable");
        }

        public void SetPath(int id)
        {
            _pathPatterns.PostStateMachineEvent(string.Format(PathStatePattern, id));
        }

        /// <summary>
        /// Returns the task of the async event post, so callers can await the path switch before
        /// touching its slots.
        /// </summary>
        public Task SetPathAsync(int id)
        {
            return _pathPatterns.PostStateMachineEventAsync(string.Format(PathStatePattern, id));
        }

        public void SetNextDomino(int id)
        {
            _nextDominoItem.PostStateMachineEvent(string.Format(NextDominoStatePattern, id));
        }

        public ControlNode GetDominoItem(int pathId, int dominoId)
        {
            // The slot is searched only inside the matching path node, so equal slot ids on
            // different paths stay distinct.
            var path = _sceneObject.FindById<AbstractNode>(string.Format(PathStatePattern, pathId));
            return path.FindById<ControlNode>(string.Format(DominoPathItemPattern, dominoId));
        }

        public void ShowDomino(int pathId, int dominoId, int topDots, int bottomDots)
        {
            var item = GetDominoItem(pathId, dominoId);
            if (item != null)
            {
                item.PostStateMachineEvent("show");
                // The halves take the number of dots as their state name, so a 4-2 domino posts 4
                // to the upper half and 2 to the lower.
                item.FindById<ControlNode>("domino_slice_up").PostStateMachineEvent(topDots.ToString());
                item.FindById<ControlNode>("domino_slice_down").PostStateMachineEvent(bottomDots.ToString());
            }
        }

        public void HideDomino(int pathId, int dominoId)
        {
            var item = GetDominoItem(pathId, dominoId);
            if (item == null)
            {
                return;
            }

            item.PostStateMachineEvent("hide");
        }

        public void EnableUpgradeButton()
        {
            _upgradeButton.PostStateMachineEvent("up");
        }

        public void DisableUpgradeButton()
        {
            _upgradeButton.PostStateMachineEvent("dis");
        }

        public void ActivateGoldDomino()
        {
            _goldenDominoIndicator.PostStateMachineEvent("active");
        }

        public void DeactivateGoldDomino()
        {
            _goldenDominoIndicator.PostStateMachineEvent("inactive");
        }

        /// <summary>
        /// Starts the counter animation at once and writes the new value 150 ms later, so the text
        /// changes partway through the animation. If the token is cancelled during the wait, the
        /// old text stays. Because the method is async void, callers cannot await it.
        /// </summary>
        public async void SetUpgradeDominoCounterWithAnimation(int value, CancellationToken token)
        {
            _dominoCounter.PostStateMachineEvent("anim");
            try
            {
                await GameTimer.Wait(UpdateDominoesCountAnimDelay, FramePulse, token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            _dominoCountTextNode.TextRenderer.Text = value.ToString();
        }
    }
}
