/*
 * Defines two popup types. BaseSlotPopup loads its scene through the resource factory while it is
 * being built, scales the scene for iPad, and releases what it owns through the game's
 * DisposeCollector, keyed by the popup itself. JackpotPopupWithMultiplierV3 finds its win text in
 * InitializeComponents, stores a multiplied win through SetData, and plays the state event that a
 * subclass picks. _sceneNode and _winText stay null until InitializeComponents has run, so Show
 * and SetData depend on it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Math;
using Monosyne.Scene.V3;
using Slots.Common.Exceptions;
using Slots.Common.Machines;
using XLog;
using ContentSystem.Scenes;
using GameComponent = Monosyne.Components.GameComponent;

namespace TelmeRia.Slot.Components.PopupsComponents
{
    [System.Obsolete("Use Popup V3 Layout instead of this")]
    public class BaseSlotPopup : IDisposable, ISlotPopup, IDisposableOwner
    {
        /// <summary>
        /// Static and named after BaseSlotPopup, so every subclass logs through this one logger;
        /// the constructor adds the runtime type name to the message.
        /// </summary>
        protected static Logger Log = LogManager.Default.GetLogger(nameof(BaseSlotPopup));

        private readonly Game _game;
        protected readonly IResourceFactory _popupResourceFactory;

        private readonly SceneVersion _sceneVersion;

        public TaskCompletionSource<bool> ShowCompletionSource { get; }
        public GameComponent SceneObject { get; private set; }

        public BaseSlotPopup(Game game, IResourceFactory resourceFactory, string scenePath, SceneVersion sceneVersion)
        {
            Log.Info("Created " + GetType().Name);
            _game = game;
            _popupResourceFactory = resourceFactory;
            _sceneVersion = sceneVersion;
            ShowCompletionSource = new TaskCompletionSource<bool>();

            // Loading in the constructor means a failed load throws and no popup object is
            // returned.
            LoadScene(scenePath);
        }

        private void LoadScene(string scenePath)
        {
            // Passes this popup as the IDisposableOwner for the load.
            SceneObject = TelmeRia.Shared.Utils.Load(_popupResourceFactory, scenePath, this, _sceneVersion);
            if (SceneObject == null)
            {
                // A missing scene is a hard error instead of a null popup.
                throw new ResourceException($"Resource '{scenePath}' couldn't be loaded");
            }
            // Applied once, right after a successful load, to the root transform of the scene.
            TelmeRia.Shared.Utils.AddIpadScale(SceneObject.GetTransformModel());
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Calling with false does nothing; only the disposing path releases owned objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes everything registered through AddOwnership for this popup.
                _game.DisposeCollector.DisposeAndRemove(this);
            }
        }

        public T AddOwnership<T>(T obj) where T : IDisposable
        {
            // The object is disposed together with this popup.
            return _game.DisposeCollector.Add(this, obj);
        }

        /// <summary>
        /// Takes obj out of this popup's entry in the collector and returns it.
        /// </summary>
        public T RemoveOwnership<T>(T obj) where T : IDisposable
        {
            return _game.DisposeCollector.Remove(this, obj);
        }
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public abstract class JackpotPopupWithMultiplierV3 : PopupV3Layout<Monosyne.Unit>
    {
        public long WinAmount { get; protected set; }
        public int JackpotId { get; protected set; }
        public int JackpotMultiplier { get; protected set; }

        protected ControlNode _sceneNode;
        protected AbstractTextRendererNode _winText;

        public JackpotPopupWithMultiplierV3(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Names the state machine event that Show posts.
        /// </summary>
        protected abstract string GetShowState();

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The cast throws if the layout's scene object is not a ControlNode.
            _sceneNode = (ControlNode) _sceneObject;
            // Scene must hold a "totalwin" text node, or setting the text fails.
            _winText = _sceneNode.FindById<AbstractTextRendererNode>("totalwin");
        }

        public virtual void Show()
        {
            // Posts the event without waiting for the state to finish.
            _sceneNode.PostStateMachineEvent(GetShowState());
        }

        /// <summary>
        /// Virtual, so subclasses can change how the amount is shown.
        /// </summary>
        protected virtual void SetWinAmountText(long winAmount)
        {
            _winText.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }

        public void SetData(long winAmount, int jackpotId, int multiplier)
        {
            // Stores the multiplied amount, such as 1,000 × 3 = 3,000; a large product can
            // overflow long.
            WinAmount = winAmount * multiplier;
            // The text is set before JackpotId and JackpotMultiplier change, so an override of
            // SetWinAmountText still sees their previous values.
            SetWinAmountText(WinAmount);
            JackpotId = jackpotId;
            JackpotMultiplier = multiplier;
        }
    }
}
