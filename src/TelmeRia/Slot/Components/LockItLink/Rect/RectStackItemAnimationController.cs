/*
 * Animates one rectangular lock-it-link stack through a loaded bundle node. Initialize finds the
 * bundle's reel holder and attaches the bundle root under the shared stack holder. It must run
 * before any action getter, because every getter posts state-machine events to that reel holder.
 * Each getter returns an interval action that, when it runs, positions the node or writes the
 * reward, then posts an event (show, hide, win, static or result) and waits on it.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components.DrawOrder;
using TelmeRia.Slot.MultiEngine;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;

// ReSharper disable once CheckNamespace
namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    internal class RectStackItemAnimationController : IRectStackItemAnimationController
    {
        private readonly IReelsConfig _reelsConfig;
        private readonly AbstractNode _stackHolder;

        private AbstractNode _reelHolder;
        private IDrawOrderController _drawOrderController;

        public IRectLockItLinkBoundle Boundle { get; }
        public AbstractNode BoundleRoot => Boundle.BoundleRoot;
        public RectLockItLinkStackItem Stack { get; }

        public RectStackItemAnimationController(
            IRectLockItLinkBoundle boundle,
            RectLockItLinkStackItem stackItem,
            IReelsConfig reelsConfig,
            AbstractNode stackHolder)
        {
            Stack = stackItem;
            _reelsConfig = reelsConfig;
            _stackHolder = stackHolder;
            Boundle = boundle;

            // The draw order controller is bound to the bundle root, which lets the win action
            // bring it to the front and send it back afterwards.
            _drawOrderController = new DrawOrderController(BoundleRoot, 999);
        }

        public void Initialize()
        {
            _reelHolder = BoundleRoot.FindById<AbstractNode>("reel_holder");
            _stackHolder.AddChild(BoundleRoot);
        }

        private void SetPosition()
        {
            // Converts the rectangle's grid origin to scene coordinates by scaling it with the
            // symbol size.
            var position = _reelsConfig.SymbolSize * Stack.Bounds.Position();
            BoundleRoot.TransformModel.Position = position;
        }

        private void SetReward()
        {
            var resultText = BoundleRoot.FindById<AbstractTextRendererNode>("result");
            // Bundles without a result text node show no reward.
            if (resultText != null)
            {
                resultText.TextRenderer.Text = Stack.Reward.ToShortenedString();
            }
        }

        public AbstractIntervalAction GetAppearAction()
        {
            // The position is set inside the sequence, so it uses Bounds at run time rather than
            // at the moment the action was built.
            return new SequenceInterval
            (
                new FuncIntervalAction(SetPosition),
                _reelHolder.PostStateMachineEventAndWait("show")
            );
        }

        public AbstractIntervalAction GetDisappearAction()
        {
            return _reelHolder.PostStateMachineEventAndWait("hide");
        }

        public AbstractIntervalAction GetWinAction()
        {
            // The node returns to the back only after the win event finishes. The reward text is
            // written alongside that event.
            return new SequenceInterval
            (
                new FuncIntervalAction(_drawOrderController.BringToFront),
                new ParallelInterval
                (
                    new FuncIntervalAction(SetReward),
                    _reelHolder.PostStateMachineEventAndWait("win")
                ),
                new FuncIntervalAction(_drawOrderController.ReturnToBack)
            );
        }

        public AbstractIntervalAction GetIdleAction()
        {
            // A null result from posting static is replaced with a zero-length action, so the
            // sequence still gets a valid step.
            var showAnimation = _reelHolder.PostStateMachineEventAndWait("static") ?? new EmptyIntervalAction(0);

            return new SequenceInterval
            (
                new FuncIntervalAction(SetPosition),
                showAnimation
            );
        }

        public AbstractIntervalAction GetRestoreAction()
        {
            // Writes the reward first, then posts result and waits for it.
            return new SequenceInterval
            (
                new FuncIntervalAction(SetReward),
                _reelHolder.PostStateMachineEventAndWait("result")
            );
        }
    }
}
