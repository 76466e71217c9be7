/*
 * Owns the sticky watermark nodes shown on the reels and the progress indicator they fly into.
 * Loaded nodes are put in the "landing" state and kept in _watermarkNodeList until
 * GetUpgradeProgressAction plays them. That action flies them to the aim holder and updates the
 * indicator count, and Dispose then removes and clears them as a step of the same sequence. Scene
 * nodes are found by id on first use and cached, so the slot and sound scenes must be loaded
 * before any method touches them. Displayed progress is capped at the configured total limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot270.Configs;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils.AnimatePropertyActions;
using AbstractNode = Monosyne.Scene.V3.AbstractNode;

namespace TelmeRia.Slot.Slot.Slot270.StickyWatermarks
{
    public class Slot270StickyWatermarkController : IStickyWatermarkController, IDisposable
    {
        private readonly ISlot270StickyWatermarkLoader _watermarkLoader;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IWatermarkIconsConfig _watermarkIconsConfig;
        private readonly Lazy<AbstractNode> _progressIndicator;
        private readonly Lazy<AbstractNode> _watermarkAimHolder;
        private readonly Lazy<AbstractNode> _soundObject;
        private readonly Lazy<AbstractTextRendererNode> _progressIndicatorAmountText;

        /// <summary>
        /// Nodes loaded during the current spin; every load appends to it, and only Dispose empties
        /// it.
        /// </summary>
        private readonly List<Slot270StickyWatermarkUiControl> _watermarkNodeList = new List<Slot270StickyWatermarkUiControl>();

        public Slot270StickyWatermarkController(ISlot270StickyWatermarkLoader watermarkLoader, ISlotSceneProvider slotSceneProvider, IResponseProvider<SpinResponse> responseProvider, IWatermarkIconsConfig watermarkIconsConfig)
        {
            _watermarkLoader = watermarkLoader;
            _slotSceneProvider = slotSceneProvider;
            _responseProvider = responseProvider;
            _watermarkIconsConfig = watermarkIconsConfig;

            _watermarkAimHolder = new Lazy<AbstractNode>(GetWatermarkAimHolder);
            _progressIndicator = new Lazy<AbstractNode>(GetProgressIndicatorObject);
            _progressIndicatorAmountText = new Lazy<AbstractTextRendererNode>(GetProgressIndicatorAmountText);
            _soundObject = new Lazy<AbstractNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("sticky_icons_sounds"));
        }

        private AbstractNode GetProgressIndicatorObject()
        {
            return _slotSceneProvider.SlotScene.FindById<AbstractNode>("WatermarkIndicatorComponent");
        }

        private AbstractNode GetWatermarkAimHolder()
        {
            return _slotSceneProvider.SlotScene.FindById<AbstractNode>("FlyStickyIconsHolder");
        }

        private AbstractTextRendererNode GetProgressIndicatorAmountText()
        {
            return _progressIndicator.Value.FindById<AbstractTextRendererNode>("value");
        }

        public async Task LoadWatermarkObjectsAsync(IList<DynamicIcon> iconsToStick)
        {
            // The loader returns an empty list when the stage is cancelled; then nothing is added,
            // but the landing sound event is still posted.
            var watermarkObject = await _watermarkLoader.LoadStickyObjectsAsync<Slot270StickyWatermarkUiControl>(iconsToStick);
            watermarkObject.ForEach(w => w.SetState("landing"));
            _watermarkNodeList.AddRange(watermarkObject);
            _soundObject.Value.PostStateMachineEvent("landing");
        }

        public AbstractIntervalAction GetUpgradeProgressAction()
        {
            // Read before the empty check; FirstOrDefault gives 0 when the response has no
            // ADDITIONAL_ITEMS values.
            var value = _responseProvider.Current.GetFeatureValues<int>("ADDITIONAL_ITEMS").FirstOrDefault();

            // With nothing landed this spin, a zero-length action is returned so callers can
            // always run the result.
            if (_watermarkNodeList.Count == 0)
            {
                return new EmptyIntervalAction(0f);
            }
            
            var indicatorAction = new FuncIntervalAction(() =>
            {
                _progressIndicator.Value.PostStateMachineEvent("active");
            });

            // Order: nodes fly to the aim, the count and the win animation update, the nodes are
            // removed, then the indicator is set to "active".
            return new SequenceInterval(GetFlyAction(), GetUpdateIndicatorProgressAction(value), new FuncIntervalAction(Dispose), indicatorAction);
        }

        private AbstractIntervalAction GetUpdateIndicatorProgressAction(int currentProgress)
        {
            // The text change runs in the same parallel group as the indicator's "win" animation,
            // so the number updates as that animation plays.
            return new ParallelInterval(new EmptyIntervalAction(0f), new FuncIntervalAction(() => { SetCurrentProgress(currentProgress); }), _progressIndicator.Value.GetAnimation("win"));
        }

        public Task UpdateIndicatorProgressAsync(int currentProgress)
        {
            // Text is set at once; the returned task follows the "win" state event.
            SetCurrentProgress(currentProgress);
            return _progressIndicator.Value.PostStateMachineEventAsync("win");
        }

        public void SetCurrentProgress(int progress)
        {
            var correctProgress = GetCorrectProgress(progress);
            _progressIndicatorAmountText.Value.TextRenderer.Text = correctProgress.ToString();
        }

        private AbstractIntervalAction GetFlyAction()
        {
            var actions = new List<AbstractIntervalAction> { new EmptyIntervalAction(0f) };
            // Every node moves over the first node's "fly" animation length, so the list must be
            // non-empty; GetUpgradeProgressAction checks this first.
            var animationDuration = _watermarkNodeList.First().GetAnimationByName("fly").DurationInMilliseconds;
            
            // The aim is read once in world space and then converted into each node's parent space
            // before its move.
            var progressAimPosition = _watermarkAimHolder.Value.TransformModel.WorldTransform.Position;
            actions.Add(new FuncIntervalAction(() => { _soundObject.Value.PostStateMachineEvent("fly"); }));
            foreach (var watermarkObject in _watermarkNodeList)
            {
                var pos = watermarkObject.Parent.CalculateWorldToLocal(progressAimPosition);
                // Each lambda captures its own loop variable, so every node gets its own "fly"
                // state.
                actions.Add(new FuncIntervalAction(() => { watermarkObject.SetState("fly"); }));
                actions.Add(new MoveToPositionActionV3(watermarkObject, pos, (int) animationDuration).WithInterpolateFunction(Vector2D.LinearInterpolationDelegate));
            }

            return new ParallelInterval(actions);
        }

        public void SetFeatureState(bool isEnabled)
        {
            var stateName = isEnabled ? "active" : "inactive";
            _progressIndicator.Value.PostStateMachineEvent(stateName);
        }

        /// <summary>
        /// Upper clamp only: with a limit of 10, a progress of 12 shows as 10 and 7 shows as 7.
        /// </summary>
        private int GetCorrectProgress(int progress)
        {
            var watermarkTotalLimit = _watermarkIconsConfig.TotalWatermarkFeatureLimit;
            if (progress <= watermarkTotalLimit)
            {
                return progress;
            }

            return watermarkTotalLimit;
        }

        public void Dispose()
        {
            // Removes the nodes from the scene and empties the list, so the next spin starts with
            // none.
            _watermarkNodeList.ForEach(i => i.RemoveFromParentAndDispose());
            _watermarkNodeList.Clear();
        }
    }
}
