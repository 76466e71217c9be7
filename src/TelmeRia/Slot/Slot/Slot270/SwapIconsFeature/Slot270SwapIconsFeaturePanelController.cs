/*
 * Drives the swap-icons feature panel: a row of progress items, an item counter, an upper info
 * panel with a remaining-count text, and per-cell fire animations. All scene nodes are resolved
 * lazily by id, so nothing is looked up until a method first needs it. RestoreFeaturePanel sets
 * the panel straight to a given state. UpdateFeaturePanel builds one sequence that plays the fire
 * animations, updates and flashes the counter, then advances the progress items and the upper
 * panel. Progress is tracked as stateId, the number of finished items; a value at or above the
 * item count means all are done.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Point = Monosyne.Point;

namespace TelmeRia.Slot.Slot.Slot270.SwapIconsFeature
{
    internal class Slot270SwapIconsFeaturePanelController
    {
        private readonly System.Lazy<AbstractNode> _upperInfoPanelUpdateAnimation;
        private readonly System.Lazy<AbstractNode> _upperInfoPanelItems;
        private readonly System.Lazy<AbstractTextRendererNode> _upperInfoPanelText;
        private readonly System.Lazy<List<AbstractNode>> _progressItemsList;
        /// <summary>
        /// Holds the "progress" child of each pattern-matched item, in the same order; all item
        /// state events go to these nodes.
        /// </summary>
        private readonly System.Lazy<List<AbstractNode>> _progressItemElementsList;
        private readonly System.Lazy<AbstractNode> _itemsCounter;
        private readonly System.Lazy<AbstractNode> _flyingFireItems;
        private readonly System.Lazy<AbstractTextRendererNode> _itemsCounterText;

        /// <summary>
        /// Completed means stateId has reached the number of progress elements; this is the bound
        /// check used before indexing that list.
        /// </summary>
        private bool ProgressIsCompleted(int stateId)
        {
            return stateId >= _progressItemElementsList.Value.Count;
        }
        
        public Slot270SwapIconsFeaturePanelController(ISlotSceneProvider slotSceneProvider)
        {
            var upperInfoPanel = new System.Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>("InfoText"));
            var itemsCounterObject = new System.Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>("ItemCounter"));
            _flyingFireItems = new System.Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>("HitComponent"));

            var progressItems = new System.Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>("ProgessItems"));
            _progressItemsList = new System.Lazy<List<AbstractNode>>(() => progressItems.Value.FindAllByPattern<AbstractNode>("Item_{0}"));
            _progressItemElementsList = new System.Lazy<List<AbstractNode>>(() => _progressItemsList.Value.Select(i => i.FindById<AbstractNode>("progress")).ToList());
            _upperInfoPanelItems = new System.Lazy<AbstractNode>(() => upperInfoPanel.Value.FindById<AbstractNode>("Items"));
            _upperInfoPanelUpdateAnimation = new System.Lazy<AbstractNode>(() => upperInfoPanel.Value.FindById<AbstractNode>("UpdateAnim"));
            _upperInfoPanelText = new System.Lazy<AbstractTextRendererNode>(() => upperInfoPanel.Value.FindById<AbstractTextRendererNode>("Value"));

            _itemsCounterText = new System.Lazy<AbstractTextRendererNode>(() => itemsCounterObject.Value.FindById<AbstractTextRendererNode>("Value"));
            _itemsCounter = new System.Lazy<AbstractNode>(() => itemsCounterObject.Value.FindById<AbstractNode>("Item"));
        }

        public void RestoreFeaturePanel(int currentProgressId, int currentProgress, int remainToReachProgress)
        {
            // Counter text, items, remaining count and upper item are set directly, with no
            // animation, to restore a given state.
            SetIndicatorText(currentProgress);
            RestoreAnimalPanel(currentProgressId);
            SetUpperPanelRemainCounter(remainToReachProgress);
            SetUpperPanelAnimalState(currentProgressId);
        }

        public AbstractIntervalAction UpdateFeaturePanel(int currentProgress, int currentProgressId, int remainToReachProgress, int stepsPassed, IList<IconIndex> flyingFireIcons, bool isProgressCompleted)
        {
            var flyingFireAction = GetFlyingFireAction(flyingFireIcons);
            // Values are captured when the action is built and applied when the sequence reaches
            // each step.
            var indicatorAction = new FuncIntervalAction(() => { SetIndicatorText(currentProgress); });
            var winIndicatorAction = GetIndicatorWinAnimation();
            var updatePanelAction = new FuncIntervalAction(() =>
            {
                UpdateAnimalPanel(currentProgressId);
                SetUpperPanelAnimalState(currentProgressId);
                SetUpperPanelRemainCounter(remainToReachProgress);
            });
            // When progress is completed, the upper panel's "show" animation is replaced by a
            // zero-length action.
            var upperInfoPanelWinAnimationAction = isProgressCompleted ? new EmptyIntervalAction(0f) : GetUpperInfoPanelWinAnimation();
            var parallelInterval = new ParallelInterval(updatePanelAction, upperInfoPanelWinAnimationAction);
            // The panel states change only after the fire animations, the counter text and the
            // counter "win" steps, in that order.
            return new SequenceInterval(flyingFireAction, indicatorAction, winIndicatorAction, parallelInterval);
        }
        
        private void UpdateAnimalPanel(int stateId)
        {
            // Every item returns to "empty" first, so the loop leaves no state from an earlier
            // call.
            ResetToDefaultState();
            for (var i = 0; i < stateId; i++)
            {
                _progressItemElementsList.Value[i].PostStateMachineEvent("transform");
            }

            // Example with 4 items: stateId 2 gives items 0 and 1 "transform", item 2 "first" and
            // item 3 "empty"; stateId 4 transforms all four and returns before indexing past the
            // end.
            if (stateId == _progressItemsList.Value.Count)
            {
                return;
            }
            
            _progressItemElementsList.Value[stateId].PostStateMachineEvent("first");
        }
        
        private void RestoreAnimalPanel(int stateId)
        {
            ResetToDefaultState();
            // Same layout as UpdateAnimalPanel, but finished items get "second" rather than
            // "transform"; the completed check guards the index.
            if (!ProgressIsCompleted(stateId))
            {
                _progressItemElementsList.Value[stateId].PostStateMachineEvent("first");
            }

            for (var i = 0; i < stateId; i++)
            {
                _progressItemElementsList.Value[i].PostStateMachineEvent("second");
            }
        }

        private void SetIndicatorText(int value)
        {
            _itemsCounterText.Value.TextRenderer.Text = value.ToString();
        }
        
        //indicator
        public AbstractIntervalAction GetIndicatorWinAnimation()
        {
            return new FuncIntervalAction(() =>
            {
                _itemsCounter.Value.PostStateMachineEvent("win");
            });
        }

        private AbstractIntervalAction  GetUpperInfoPanelWinAnimation()
        {
            return _upperInfoPanelUpdateAnimation.Value.GetAnimation("show");
        }

        private void SetUpperPanelAnimalState(int stateId)
        {
            // A completed state shows the last item: with 4 items, stateId 4 posts "item_3".
            if (ProgressIsCompleted(stateId))
            {
                stateId--;
            }
            
            _upperInfoPanelItems.Value.PostStateMachineEvent($"item_{stateId}");
        }

        private void SetUpperPanelRemainCounter(int remainToReachProgress)
        {
            _upperInfoPanelText.Value.TextRenderer.Text = remainToReachProgress.ToString();
        }

        private AbstractIntervalAction GetFlyingFireAction(IList<IconIndex> flyingFireIcons)
        {
            var flyAnimationsList = new List<AbstractIntervalAction>();
            foreach (var iconIndex in flyingFireIcons)
            {
                flyAnimationsList.Add(_flyingFireItems.Value.FindById<AbstractNode>($"{"win"}_{iconIndex.Reel}_{iconIndex.Line}").GetAnimation("show"));
            }

            return new ParallelInterval(flyAnimationsList);
        }
        
        private void ResetToDefaultState()
        {
            _progressItemElementsList.Value.ForEach(i => i.PostStateMachineEvent("empty"));
        }
    }
}
