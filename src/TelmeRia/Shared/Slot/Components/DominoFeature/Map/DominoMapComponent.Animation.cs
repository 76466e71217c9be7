using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Utils;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Map
{
    /// <summary>
    /// The map's animation once a board is complete: the popup can't be closed by the player and the finished
    /// segment is hidden on the map; after a pause the screen dims and the animation scene, its earlier segments
    /// in their finished pose, grows from the segment's place to its full size; the segment plays its animation,
    /// and after a short wait the dimming goes and the popup closes by itself.
    /// </summary>
    public partial class DominoMapComponent
    {
        private void ShowAnimation(DominoMapPopup popup, int segmentId)
        {
            popup.DisableClose();
            popup.HideSegment(segmentId);

            var fader = new FaderSceneNode(MachineEnvironment.Game).WithMaxFade(MaxFade).WithDuration(FadingDuration);
            var animation = MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<DominoMapAnimation>();
            animation.Hidden = true;
            popup.AddAnimation(fader);
            popup.AddAnimation(animation);
            for (var i = 0; i < segmentId; i++)
            {
                animation.ShowSegment(i);
            }

            var startPosition = popup.GetSegmentWorldPosition(segmentId);
            var endPosition = animation.TransformModel.Position;
            var grow = new ParallelInterval(
                fader.GetShowFadeAnimation(),
                new InterpolateIntervalAction<Vector2D>()
                    .WithParameters(ScaleTime, _animationStartScale, _animationEndScale, Vector2D.LinearInterpolationDelegate)
                    .WithAction(scale => animation.TransformModel.Scale = scale),
                new InterpolateIntervalAction<Vector2D>()
                    .WithParameters(ScaleTime, startPosition, endPosition, Vector2D.LinearInterpolationDelegate)
                    .WithAction(position => animation.TransformModel.Position = position));

            _actionActivator.Start(new SequenceInterval(
                new DelayAction(StartAnimFlowDelay),
                new FuncIntervalAction(() =>
                {
                    animation.Hidden = false;
                    animation.ShowBackground();
                }),
                grow,
                animation.GetSegmentAnimationAction(segmentId),
                new DelayAction(AnimWaitingTime),
                fader.GetHideFadeAnimation(),
                new FuncIntervalAction(() => popup.Close())));
        }
    }
}
