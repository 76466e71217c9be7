using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Events;
using Monosyne.Graphics.Effects;
using Monosyne.Models;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Events;
using Slots.Common.Helpers;
using Slots.Common.Machines;

namespace TelmeRia.Shared
{
    /// <summary>
    /// Helpers the slot code calls as Utils: scenes loaded through a resource factory, nodes found
    /// by a numbered name pattern, visibility, and integer powers.
    /// </summary>
    public static class Utils
    {
        public static GameComponent Load(IResourceFactory resourceFactory, string path)
        {
            return resourceFactory.Load<GameComponent>(path);
        }

        /// <summary>
        /// Loads the scene and gives it to the owner, which disposes it with itself. The resource factory serves
        /// the machine's own generation of scene files, so the version only names the one the caller expects.
        /// </summary>
        public static GameComponent Load(IResourceFactory resourceFactory, string path, IDisposableOwner owner,
            ContentSystem.Scenes.SceneVersion sceneVersion)
        {
            var scene = resourceFactory.Load<GameComponent>(path);
            return scene == null ? null : owner.AddOwnership(scene);
        }

        /// <summary>
        /// The nodes named by the pattern with firstIndex, firstIndex + 1, and so on, up to the
        /// first number with no node.
        /// </summary>
        public static List<T> FindAllByPattern<T>(AbstractNode node, string pattern, int firstIndex = 0)
            where T : AbstractNode
        {
            return node.FindAllByPattern<T>(pattern, firstIndex);
        }

        public static List<AbstractNode> FindAllByPattern(AbstractNode node, string pattern, int firstIndex = 0)
        {
            return node.FindAllByPattern(pattern, firstIndex);
        }

        /// <summary>
        /// Count of the items, each taken at most once, in a random order.
        /// </summary>
        public static List<T> Shuffle<T>(IList<T> items, int count)
        {
            return items.Randomize().Take(count).ToList();
        }

        /// <summary>
        /// The cells of a grid of reelCount by lineCount, numbered line by line from startIndex (the cell at reel r,
        /// line l is startIndex + l * reelCount + r), grouped by diagonal from the top-left corner: group k holds
        /// the cells whose reel and line add up to k, by reel.
        /// </summary>
        public static List<List<int>> GenerateMatrixDiagonalStrip(int reelCount, int lineCount, int startIndex)
        {
            var strip = new List<List<int>>();
            for (var diagonal = 0; diagonal < reelCount + lineCount - 1; diagonal++)
            {
                var cells = new List<int>();
                for (var reel = Math.Max(0, diagonal - lineCount + 1); reel <= Math.Min(diagonal, reelCount - 1); reel++)
                {
                    cells.Add(startIndex + (diagonal - reel) * reelCount + reel);
                }

                strip.Add(cells);
            }

            return strip;
        }

        public static void SetVisibility(this GameComponent component, bool visible)
        {
            component.Visible = visible;
        }

        public static bool IsInState(GameComponent component, string stateId)
        {
            return Monosyne.Ext.GameComponentExtensions.IsInState(component, stateId);
        }

        /// <summary>
        /// A popup or node that came back null was cancelled on the way: the caller stops as on a
        /// cancellation.
        /// </summary>
        public static void ThrowCanceledIfNull(object value)
        {
            if (value == null)
                throw new OperationCanceledException();
        }

        /// <summary>The same, called on the value itself.</summary>
        public static void ThrowCanceledIfNull<T>(this T value) where T : class => ThrowCanceledIfNull((object)value);

        /// <summary>
        /// value to the power exponent, in whole numbers; for example the 243 combinations of 3
        /// lines on 5 reels.
        /// </summary>
        public static int Pow(int value, int exponent)
        {
            var result = 1;
            for (var i = 0; i < exponent; i++)
                result *= value;
            return result;
        }

        /// <summary>
        /// The Android build never runs on an iPad, so the iPad layouts are never taken.
        /// </summary>
        public static bool IsIPad => false;

        /// <summary>
        /// The sound player of the component: the component itself or the first player under it.
        /// </summary>
        public static SoundPlayerNode GetSound(GameComponent component)
        {
            return component.GetSound();
        }

        /// <summary>
        /// Null when the component is missing or holds no sound player.
        /// </summary>
        public static ISoundPlayerWrapper GetSoundWrapper(this GameComponent component)
        {
            var sound = component?.GetSound();
            return sound == null ? null : new SoundPlayerNodeWrapper(sound);
        }

        /// <summary>
        /// A missing sound plays nothing.
        /// </summary>
        public static void PlaySound(this ISoundPlayerWrapper sound)
        {
            sound?.Play();
        }

        public static void PlaySound(SoundPlayerNode sound)
        {
            sound?.Play();
        }

        /// <summary>
        /// An action that starts the sound when it runs and ends at once.
        /// </summary>
        public static AbstractIntervalAction GetPlaySoundAnimation(this ISoundPlayerWrapper sound)
        {
            return new FuncIntervalAction(() => PlaySound(sound));
        }

        public static AbstractIntervalAction GetPlaySoundAnimation(SoundPlayerNode sound)
        {
            return new FuncIntervalAction(() => PlaySound(sound));
        }

        /// <summary>
        /// Puts the scene in the middle of the game's design area: the space left beside and above
        /// its size is shared on both sides.
        /// </summary>
        public static void CenterScene(this GameComponent scene, Game game = null)
        {
            var node = (AbstractNode)scene;
            var projection = Game.DefaultProjection;
            node.TransformModel.Position = new Vector2D(
                (projection.Width - node.BoundingRect.Width) / 2f,
                (projection.Height - node.BoundingRect.Height) / 2f);
        }

        /// <summary>
        /// A scene whose top holds a layout group: its layout places it, not a hand-made position.
        /// </summary>
        public static bool IsLayoutBased(AbstractNode scene)
        {
            return scene.IsLayoutBased() || scene.Children.Any(c => c.IsLayoutBased());
        }

        /// <summary>
        /// Lets the game button id press the control too, through the game controls manager; with
        /// no manager (a device without game controls) the control answers touches only.
        /// </summary>
        public static void AddGameControlHandler(GameComponent control, GameButton buttonId)
        {
            GameControlsProvider.Instance.Manager?.AddGameButtonListener(control, buttonId);
        }

        public static void RemoveGameControlHandler(GameComponent control)
        {
            GameControlsProvider.Instance.Manager?.RemoveGameButtonListener(control);
        }

        public static void RemoveAllGameControlHandlers()
        {
            GameControlsProvider.Instance.Manager?.RemoveAllListeners();
        }

        /// <summary>
        /// A press held for longPressTime milliseconds or more runs longPress, a shorter one press; a cancelled
        /// touch runs neither. The handlers go when the disposable is disposed.
        /// </summary>
        public static void AddBtnPressHandlers(GameComponent button, int longPressTime, Action longPress, Action press,
            IDisposableExt disposable)
        {
            var filter = new BtnPressEventFilter(longPressTime, longPress, press);
            if (button is WidgetNode widget)
            {
                Action<WidgetNode, AbstractTouchEvent> handler = (w, touch) => filter.FilterEvent(w, touch);
                widget.TouchEvent += handler;
                disposable.Disposing += () => widget.TouchEvent -= handler;
            }
            else if (button is SceneObject sceneObject)
            {
                sceneObject.EventFilters.Add(filter);
                disposable.Disposing += () => sceneObject.EventFilters.Remove(filter);
            }
        }

        /// <summary>
        /// An enabled control takes touches; a hidden one stays untouchable, so that no invisible button is pressed.
        /// </summary>
        public static void EnableControl(GameComponent control, bool enable)
        {
            control?.SetIsTouchable(enable && control.Visible);
        }

        /// <summary>
        /// Scales a bitmap text down to fit its box after its text has changed; other components are left as they are.
        /// </summary>
        public static void FixTextScale(GameComponent text)
        {
            (text as BitmapTextNode)?.FixTextScale();
        }

        public static GameComponent Load(IContentManager contentManager, string path)
        {
            return contentManager.Load<GameComponent>(path);
        }

        /// <summary>
        /// The content of a package, under the package's own folder.
        /// </summary>
        public static IContentProvider GetContentProvider(Game game, string packageName)
        {
            return new ContentProvider(game, packageName);
        }

        /// <summary>
        /// Puts what the scene shows in the middle of the design area: its bounds with their own
        /// offset, so content drawn away from the scene's origin is centered too.
        /// </summary>
        public static void CenterSceneFullPosition(this GameComponent scene, Game game = null)
        {
            var node = (AbstractNode)scene;
            var projection = Game.DefaultProjection;
            node.TransformModel.Position = new Vector2D(
                (projection.Width - node.BoundingRect.Width) / 2f - node.BoundingRect.X,
                (projection.Height - node.BoundingRect.Height) / 2f - node.BoundingRect.Y);
        }

        /// <summary>
        /// The move of an object to where the target is, in the scene system of the slot's version (the
        /// object's own system: a V2 scene object or a V3 node).
        /// </summary>
        public static InterpolateIntervalAction<Vector2D> CreateMoveToObject(this GameComponent obj, GameComponent target, ContentSystem.Scenes.SceneVersion sceneVersion)
        {
            return obj.MoveToObject(target);
        }

        /// <summary>
        /// Places the scene in height in the slot's design area, its bounds centered from top to
        /// bottom; its place across is kept.
        /// </summary>
        public static void FixSlotCoordinateSystemPosition(this GameComponent scene)
        {
            var node = (AbstractNode)scene;
            node.TransformModel.Position = new Vector2D(node.TransformModel.Position.X,
                (Game.DefaultProjection.Height - node.BoundingRect.Height) / 2f - node.BoundingRect.Y);
        }

        /// <summary>
        /// On an iPad the scene takes the tablet's scale; the Android build never runs on an iPad
        /// (IsIPad), so the transform is kept as it is.
        /// </summary>
        public static void AddIpadScale(this TransformModel transformModel)
        {
        }

        /// <summary>
        /// Draws the scene with the game's colour-modulate effect, so that the colour set on its nodes tints them.
        /// </summary>
        public static void AddColorModulateEffect(GameComponent scene, Game game)
        {
            scene.GetRenderStates().Effect = game.RenderSupport.EffectFactory.CreateEffect(ColorModulate.IntType);
        }

        /// <summary>
        /// Shows the global overlay through the aggregator for delay milliseconds, so that nothing is
        /// touched while a bonus is being brought up; the task ends when the overlay is taken away.
        /// </summary>
        public static async Task ShowGlobalOverlay(this IEventAggregator eventAggregator, int delay)
        {
            var message = new ShowGlobalOverlayEvent();
            eventAggregator.SendMessage(message);
            await Task.Delay(delay);
            message.Overlay?.Dispose();
        }

        /// <summary>
        /// The slot screen a node (a bonus game's scene) is shown in: its nearest SlotScreen ancestor; null
        /// when it is not in one.
        /// </summary>
        public static AbstractNode FindSlotScreen(AbstractNode node)
        {
            for (var current = node; current != null; current = current.Parent)
            {
                if (current is ZALVETIA.Common.UserInterface.Slot.SlotScreen)
                    return current;
            }
            return null;
        }
    }
}
