/*
 * Loads the Good Fortune UI control into a scene container and builds the action that plays it
 * once. LoadAsync finds the holder by id and creates the control inside it. GetAnimationActions
 * then yields show, hide and an unload step, so the control is disposed after each play and must
 * be loaded again before the next. If loading was cancelled, _animation stays null and an empty
 * action is returned instead.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot269.Fortune
{
    internal class Slot269GoodFortuneController : ISlot269GoodFortuneController
    {
        private const string HolderId = "good_fortune_holder";

        private readonly IStageHolder _stage;
        private readonly ISlotSceneProvider _scene;
        private readonly SlotUiControlFactory _factory;

        private Slot269GoodFortuneUiControl _animation;
        private ContainerNode _holder;

        public Slot269GoodFortuneController(ISlotSceneProvider scene, SlotUiControlFactory factory, IStageHolder stage)
        {
            _scene = scene;
            _stage = stage;
            _factory = factory;
        }

        public async Task LoadAsync(CancellationToken token)
        {
            _holder = _scene.SlotScene.FindById<ContainerNode>(HolderId);

            try
            {
                _animation = await _factory.CreateAndInitializeAsync<Slot269GoodFortuneUiControl>(_holder, token);
            }
            catch (System.OperationCanceledException) { }
        }

        public void Unload()
        {
            // Disposes every child of the holder, not only the control created here.
            _holder?.RemoveAllChildren(ComponentRemoveMode.Dispose);
            _animation = null;
        }

        public AbstractIntervalAction GetAnimationActions()
        {
            return _animation == null
                ? new EmptyIntervalAction(0f)
                : new SequenceInterval(
                    _animation.GetShowAction(),
                    _animation.GetHideAction(),
                    new Monosyne.Actions.FuncIntervalAction(Unload, true));
        }
    }
}
