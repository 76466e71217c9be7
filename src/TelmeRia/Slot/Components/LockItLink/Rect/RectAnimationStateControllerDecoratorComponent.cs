/*
 * Wraps another state controller for rectangular lock-it-link stacks and keeps one animation
 * controller per stack: _current for the latest update and _previous for the one before. After
 * each UpdateAsync, the Build*Action methods compose interval actions from these two collections.
 * Disappear covers old controllers overlapping new stacks, appear covers controllers not carried
 * over, and idle, win and restore cover current stacks. Stacks at least MinBonusSize in both
 * dimensions count as bonus stacks; they are left out of win and restore and are returned by
 * GetData instead. Bundles of dropped controllers return to the resource manager's pool.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Components.CommonInterfaces;
using TelmeRia.Slot.Components.LockItLink.Config;
using TelmeRia.Slot.Components.ReelsEffects;
using Math = System.Math;
using Monosyne;
using Monosyne.Actions.Ease;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    internal class RectAnimationStateControllerDecoratorComponent : SlotComponent, IStateController<RectLockItLinkStackItem>, 
        IBonusLockItLinkAnimator<Size>, ILockItLinkAnimator, IMinigameDataProvider<IRectStackItemAnimationController>
    {
        private readonly RectBoundleResourceManager _resourceManager;
        private readonly IRectStackItemAnimationControllerFactory _controllerFactory;
        private readonly IStateController<RectLockItLinkStackItem> _stateController;
        private readonly IRectLockItLinkConfig _config;
        private readonly RectAnimationControllerCollection _previous;
        private readonly RectAnimationControllerCollection _current;
        private readonly IEqualityComparer<RectLockItLinkStackItem> _comparer;
        private readonly IReelsEffect _winEffect;
		private AbstractNode _hideSound;
		private AbstractNode _winSound;


		public IList<RectLockItLinkStackItem> CurrentSet => _stateController.CurrentSet;
        public IList<RectLockItLinkStackItem> PreviousSet => _stateController.PreviousSet;
        public Size BonusCondition { get; }

        public RectAnimationStateControllerDecoratorComponent(
            RectBoundleResourceManager resourceManager,
            IRectStackItemAnimationControllerFactory controllerFactory,
            IStateController<RectLockItLinkStackItem> stateController,
            IEqualityComparer<RectLockItLinkStackItem> comparer,
            IReelsEffect winEffect,
            IRectLockItLinkConfig config)
        {
            _resourceManager = resourceManager;
            _controllerFactory = controllerFactory;
            _stateController = stateController;
            _comparer = comparer;
            _winEffect = winEffect;
            _config = config;
            // Read once from config at construction; later config changes are not seen.
            BonusCondition = _config.MinBonusSize;
            _previous = new RectAnimationControllerCollection(_comparer);
            _current = new RectAnimationControllerCollection(_comparer);
        }

		/// <summary>
		/// The hide and win sound nodes are looked up by id after base initialization; the
		/// disappear and win actions play them.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			var soundsScene = MachineEnvironment.SoundsScene;
			_hideSound = soundsScene.FindById<AbstractNode>("lockitlink_hide");
			_winSound = soundsScene.FindById<AbstractNode>("lockitlink_win");
		}

        public bool IsActive
        {
            get => _stateController.IsActive;
            set => _stateController.IsActive = value;
        }

        public async Task UpdateAsync(IList<RectLockItLinkStackItem> items, CancellationToken token)
        {
            // The inner controller is updated first; CurrentSet and PreviousSet expose its sets.
            await _stateController.UpdateAsync(items, token);

            // Bundles are released only for controllers from two updates ago whose stack matches
            // none of the last set. Controllers dropped by this update stay in _previous, where
            // BuildDisappearAction still uses them until the next update.
            var prevSimilar = _previous.FindSimilar(_current);
            var currSimilar = _current.FindSimilar(items);

            ReleaseExcept(prevSimilar);
            _previous.Clear();
            _previous.AddRange(_current);

            // Except also de-duplicates items by the comparer, so equal items share one new
            // controller. Creation runs concurrently, and the results keep item order. Example:
            // _current {A,B}, items {B',C} with B' equal to B: a controller is created for C, and
            // _current becomes {C,B}.
            var currNewControllers = await Task.WhenAll(items.Except(currSimilar.Select(i => i.Stack), _comparer)
                .Select(i => _controllerFactory.CreateAsync(i, token)).ToList());
            _current.Clear();
            _current.AddRange(currNewControllers.Concat(currSimilar));
        }

        private void ReleaseExcept(IEnumerable<IRectStackItemAnimationController> similarItems)
        {
            // ToList snapshots the controllers to release, because _previous is modified inside
            // the loop.
            foreach (var idleController in _previous.Except(similarItems).ToList())
            {
                _resourceManager.Release(idleController.Boundle);
                _previous.Remove(idleController);
            }
        }

        public AbstractIntervalAction BuildDisappearAction()
        {
            // Passing true skips previous controllers whose stack equals a current one, so
            // carried-over stacks do not disappear; the hide sound plays only when something does
            // disappear.
            var intersected = _previous.FindIntersectionsWith(_current, true);
            if (intersected.Count == 0)
                return new EmptyIntervalAction(0);
            var actions = intersected.Select(i => i.GetDisappearAction()).ToList();
			actions.Add(new PlaySoundAction(_hideSound.ToSoundWrapper()));
            return new ParallelInterval(actions);
        }

        public AbstractIntervalAction BuildAppearAction()
        {
            // Controllers reused from the previous set are excluded, so only newly created ones
            // appear.
            var newStacks = _current.Except(_previous).ToList();
            if (newStacks.Count == 0)
                return new EmptyIntervalAction(0);
            return new ParallelInterval(newStacks.Select(i => i.GetAppearAction()).ToArray());
        }

        public AbstractIntervalAction BuildIdleAction() => 
            new ParallelInterval(_current.Select(i => i.GetIdleAction()).ToArray());

        public AbstractIntervalAction BuildWinAction()
        {
            if (_current.Count == 0)
                return new EmptyIntervalAction(0);
            // Can be empty when every current stack is bonus size, which is handled below.
            var all = GetNoBonusControllers(_current);
            var actions = new List<AbstractIntervalAction>();
            foreach (var controller in all)
            {
                var action = controller.GetWinAction();
                // The first GetWinAction result is used only for its duration; a second one is
                // played. Example: a 1500 ms win with a 500 ms overlay starts the effect at 1000
                // ms, and an overlay longer than the win gives a delay of 0.
                var effectDelay = Math.Max(0, action.DurationInMilliseconds - _config.WinEffectOverlayDuration);
                actions.Add(new ParallelInterval(
                    GetWinSound(controller),
                    controller.GetWinAction(),
                    new SequenceInterval(
                        new EmptyIntervalAction(effectDelay),
                        _winEffect.GetEffectAction())));
            }

            if (actions.Count == 0)
                return new EmptyIntervalAction(0);
            // The stacks' wins play one after another, in GetNoBonusControllers order.
            return new SequenceInterval(actions);
        }

        /// <summary>
        /// Overridable so the win sound can depend on the controller.
        /// </summary>
        protected virtual AbstractIntervalAction GetWinSound(IRectStackItemAnimationController controller) => new PlaySoundAction(_winSound.ToSoundWrapper());

        public AbstractIntervalAction BuildRestoreAction() => new ParallelInterval(GetNoBonusControllers(_current)
            .Select(i => i.GetRestoreAction()).ToList());

        /// <summary>
        /// Orders stacks with fewer positions first, then by X, then by Y.
        /// </summary>
        private IList<IRectStackItemAnimationController> GetNoBonusControllers(RectAnimationControllerCollection collection) =>
            collection
                .Where(i => !IsBonusSize(i.Stack.Bounds.Size())) //bonus animations are different in each machine
                .OrderBy(i => i.Stack.Positions.Count)
                .ThenBy(i => i.Stack.Bounds.X)
                .ThenBy(i => i.Stack.Bounds.Y)
                .ToList();

        /// <summary>
        /// Every bundle held by either collection goes back to the pool before both are cleared.
        /// </summary>
        public void Reset()
        {
            _stateController.Reset();
            foreach (var item in _previous.Concat(_current))
                _resourceManager.Release(item.Boundle);
            _previous.Clear();
            _current.Clear();
        }

        /// <summary>
        /// Returns only bonus-size stacks, with fewer positions first and then by X.
        /// </summary>
        public IList<IRectStackItemAnimationController> GetData() => 
            _current.Where(i => IsBonusSize(i.Stack.Bounds.Size())).OrderBy(i => i.Stack.Positions.Count).ThenBy(i => i.Stack.Bounds.Position().X).ToList();

        /// <summary>
        /// Both dimensions must reach the minimum: with a 3x3 minimum, 3x4 is bonus and 4x2 is not.
        /// </summary>
        private bool IsBonusSize(Size size) => 
            size.Width >= BonusCondition.Width && size.Height >= BonusCondition.Height;
    }
}
