/*
 * Plays the wild-multiplier sequence on the Slot138 board. For each icon the helper reports, a
 * particle flies from that cell to a fly point, and then an explosion node shows the product of
 * the icons' multipliers at an explosion point. Load attaches the multiplier scene to the slot
 * scene, and Initialize must come after it, because it looks up particles, the explosion node and
 * world positions in both scenes. Run holds the caller's awaiter with AddRef until every queued
 * action has finished. In free spins the explosion then returns to its default state. Otherwise it
 * is moved under the footer's win holder, flies there and is put back under its original parent.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Utils.Async;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Utils;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Core;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Tools;
using JetBrains.Annotations;
using ReelsEngine.V2ToV3Migration;
using Vector2D = Monosyne.Vector2D;

namespace TelmeRia.Slot.Slot.Slot138
{
    internal class Slot138FlyWildMultiplierComponent : SlotComponent, IRunnerComponent
    {
        private const string ExplodeState = "explode";

        /// <summary>
        /// Subtracted from each icon's drawable index to turn it into that icon's multiplier
        /// factor.
        /// </summary>
        private const int WildMultiplierCorrection = 1;

        private readonly Slot138ExplodeAnimationHelper _explodeAnimationHelper;
        private ActionLauncher _actionLauncher;
        private AbstractNode _multiplierScene;
        private ControlNode _particlesDestinationPoint;
        /// <summary>
        /// Run takes _particles[i] for the i-th icon, so there must be at least as many fly_N nodes
        /// as icons found.
        /// </summary>
        private ControlNode[] _particles;
        private ControlNode _explosion;
        private BitmapTextNode _explosionTextNode;

        /// <summary>
        /// These three values are read once in Initialize. GetWorldIconPosition maps a reel and
        /// line to a world point from the holder position and symbol size.
        /// </summary>
        private Vector2D _explodingPosition;
        private Vector2D _iconsHolderPosition;
        private Vector2D _symbolSize;

        public Slot138FlyWildMultiplierComponent([NotNull] Slot138ExplodeAnimationHelper explodeAnimationHelper)
        {
            _explodeAnimationHelper = explodeAnimationHelper;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);

            LoadMultiplierScene();
        }

        public override void Initialize()
        {
            base.Initialize();

            // The launcher runs on the game's frame pulse with the machine's cancellation source,
            // and Deinitialize disposes it.
            _actionLauncher = new ActionLauncher(MachineEnvironment.GameScene.Game.FramePulse, MachineEnvironment.CancellationTokenSource);

            _particlesDestinationPoint = MachineEnvironment.SlotScene.FindById<ControlNode>("fly_point");
            // Matches fly_0, fly_1 and so on under the multiplier scene, starting at index 0, so
            // Load must already have added that scene.
            _particles = TelmeRia.Shared.Utils.FindAllByPattern<ControlNode>(_multiplierScene, "fly_{0}", 0).ToArray();

            _explosion = _multiplierScene.FindById<ControlNode>("explosion");
            _explosionTextNode = _explosion.FindById<BitmapTextNode>("multiplayer_txt");

            _explodingPosition = MachineEnvironment.SlotScene.FindById<ControlNode>("explosion_point").TransformModel.WorldTransform.Position;
            _iconsHolderPosition = MachineEnvironment.SlotScene.FindById<ControlNode>("icons_holder").TransformModel.WorldTransform.Position;

            _symbolSize = MachineEnvironment.ReelEngine.ReelConfig.SymbolSize;
        }
        /// <summary>
        /// This method is async void, so the caller learns that the sequence has ended only through
        /// the awaiter. When there are no icons or cancellation was requested, the method returns
        /// before AddRef and the awaiter is never held.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            IList<IconIndex> icons = _explodeAnimationHelper.GetIcons();
            if (!icons.Any() || MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            awaiter.AddRef();

            List<AbstractIntervalAction> flyActions = new List<AbstractIntervalAction>();
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

            for (int i = 0; i < icons.Count; i++)
            {
                int index = i;
                flyActions.Add(GetFlyParticleAction(_particles[index], icons[index]));
            }

            // All particle flights run together, and the 100 ms pause starts only after the
            // longest one ends.
            actions.Add(new ParallelInterval(flyActions));
            actions.Add(new EmptyIntervalAction(100));
            // The text is built when this step runs. For example, icons with drawable indices 3
            // and 4 show "x6".
            actions.Add(new FuncIntervalAction(() => _explosionTextNode.TextRenderer.Text = $"x{GetMultiplierValue(icons)}"));
            // Converts the world explosion point into the parent's local space on every run. This
            // also resets the position left over from a previous footer flight.
            actions.Add(new FuncIntervalAction(() => _explosion.TransformModel.Position = _explosion.Parent.CalculateWorldToLocal(_explodingPosition)));
            actions.Add(_explosion.PostStateMachineEventAndWait(ExplodeState));

            if (MachineEnvironment.SlotState.IsFreespins)
            {
                actions.Add(new EmptyIntervalAction(300));
                actions.Add(_explosion.PostStateMachineEventAndWait("default"));
            }
            else
            {
                ContainerNode footerWinHolder = MachineEnvironment.Footer.SlotFooter.WinHolder;

                // The parent and draw order are captured before any action runs, so the last step
                // can restore them after the node has been reparented.
                AbstractNode originalHolder = _explosion.Parent;
                int originalDrawOrder = _explosion.DrawOrder;

                actions.Add(new FuncIntervalAction(() =>
                {
                    // The world position is read before reparenting and then reapplied in the win
                    // holder's local space, so the node keeps its place on screen while it changes
                    // parents.
                    Vector2D position = _explosion.TransformModel.WorldTransform.Position;
                    _explosion.DrawOrder = 10;

                    originalHolder.RemoveChild(_explosion);
                    footerWinHolder.AddChild(_explosion);

                    _explosion.TransformModel.Position = footerWinHolder.CalculateWorldToLocal(position);
                }));

                // The fly state is started without waiting, while MoveToObjectV3 carries the node
                // to the win holder over that state's duration.
                List<AbstractIntervalAction> winActions = new List<AbstractIntervalAction>
                {
                    new FuncIntervalAction(() => _explosion.PostStateMachineEventAsync("fly")),
                    new MoveToObjectV3(_explosion, footerWinHolder) { DurationInMilliseconds = _explosion.FindStateDuration("fly") }
                        .WithInterpolateFunction(Vector2D.LinearInterpolation)
                };

                actions.Add(new ParallelInterval(winActions));
                // Restores the parent and draw order. The local position is not restored here,
                // because the next Run sets it again.
                actions.Add(new FuncIntervalAction(() =>
                {
                    footerWinHolder.RemoveChild(_explosion);
                    originalHolder.AddChild(_explosion);
                    _explosion.DrawOrder = originalDrawOrder;
                }));
            }

            await _actionLauncher.StartActionsAsync(actions);
            // Release runs only after every queued action has completed, which balances the AddRef
            // above.
            awaiter.Release();
        }

        /// <summary>
        /// Starts at 1 and multiplies by (DrawableIndex - 1) for each icon, so an empty collection
        /// gives 1. For indices 3 and 4 the result is 1 × 2 × 3 = 6.
        /// </summary>
        private int GetMultiplierValue([NotNull] ICollection<IconIndex> icons)
        {
            int multiplierValue = 1;
            foreach (IconIndex icon in icons)
            {
                multiplierValue *= icon.DrawableIndex - WildMultiplierCorrection;
            }

            return multiplierValue;
        }

        /// <summary>
        /// Places the particle at the icon's cell centre and posts "show". It then moves the
        /// particle in a straight line to the fly point over that state's duration.
        /// </summary>
        private AbstractIntervalAction GetFlyParticleAction(ControlNode particle, IconIndex iconIndex)
        {
            return new SeriesAction(
                new FuncIntervalAction(() => particle.TransformModel.Position = particle.Parent.CalculateWorldToLocal(GetWorldIconPosition(iconIndex))),
                new FuncIntervalAction(() => particle.PostStateMachineEvent("show")),
                new MoveToObjectV3(particle, _particlesDestinationPoint) { DurationInMilliseconds = particle.FindStateDuration("show") }
                    .WithInterpolateFunction(Vector2D.LinearInterpolation)
            );
        }

        private void LoadMultiplierScene()
        {
            // The loaded scene is added to the slot scene here, and Dispose releases it.
            _multiplierScene = MachineEnvironment.ResourceFactory.Load<AbstractNode>("slot/multiplayer.object");
            MachineEnvironment.SlotScene.AddChild(_multiplierScene);
        }

        private Vector2D GetWorldIconPosition(IconIndex iconIndex) =>
            _iconsHolderPosition + new Vector2D(iconIndex.Reel * _symbolSize.X, iconIndex.Line * _symbolSize.Y) + Vector2D.Divide(_symbolSize, 2f);

        public override void Deinitialize()
        {
            // The null check covers a component that was never initialized.
            _actionLauncher?.Dispose();
            base.Deinitialize();
        }

        public override void Dispose()
        {
            _multiplierScene?.Dispose();
            _multiplierScene = null;
            base.Dispose();
        }
    }
}
