/*
 * Drives the cupid scene object. It switches the cupid's per-position animation, resets it to
 * default and flies another node to an up or down target for a given position. Start and target
 * nodes are found by ids formatted with the position, so the lookups rely on the scene containing
 * arrow_{n}_up, arrow_{n}_down and arrow_{n}_fly_from nodes for each position used.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot285.Nudging.Animation
{
    [SlotResource("slot/animations/cupid/scene.object")]
    public class Slot285CupidAnimationControl : UiControl
    {
        private const string CupidAnimStateId = "anim_{0}";
        private const string DownStateId = "arrow_{0}_down";
        private const string FlyFromHolderId = "arrow_{0}_fly_from";
        private const string UpStateId = "arrow_{0}_up";
        /// <summary>
        /// Flight time in milliseconds for MoveToDestinationAsync; the move interpolates linearly
        /// between start and target.
        /// </summary>
        private const int FlyArrowToIcon = 100;

        public Slot285CupidAnimationControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public Task ChangeCupidStateAsync(int position, CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_sceneObject.GetAnimation(string.Format(CupidAnimStateId, position)), token);
        }

        public Task SetDefaultAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_sceneObject.GetAnimation("default"), token);
        }

        /// <summary>
        /// Moves the given source node, not the cupid itself, to the target chosen by position and
        /// isUp. For example, position 2 with isUp true targets "arrow_2_up".
        /// </summary>
        public Task MoveToDestinationAsync(AbstractNode source, int position, bool isUp, CancellationToken token)
        {
            return _sceneObject.StartActionAsync(
                                                 new MoveToObjectV3(source, GetDestination(position, isUp))
                                                     {DurationInMilliseconds = FlyArrowToIcon}
                                                    .WithInterpolateFunction(
                                                                             Vector2D
                                                                                .LinearInterpolation), token);
        }

        public AbstractNode GetFlyHolder(int position) =>
            _sceneObject.FindById<AbstractNode>(string.Format(FlyFromHolderId, position));

        private AbstractNode GetDestination(int position, bool isUp) =>
            _sceneObject.FindById<AbstractNode>(string.Format(isUp ? UpStateId : DownStateId, position));
    }
}
