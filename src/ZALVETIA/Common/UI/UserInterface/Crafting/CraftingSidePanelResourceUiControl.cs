/*
 * Displays one resource entry in a crafting side panel: a count label, an optional image node, and
 * intro and outro animations driven by two state machines. SetData writes the count, attaches the
 * image and stores the rarity, new and special flags, and the two animation methods read those
 * flags to decide which events to post. InitializeComponents resolves the scene nodes that every
 * other method uses, so it has to run before SetData, the animation methods or any of the
 * single-event methods. Events for the image, number, badge and new-item parts go to one state
 * machine, and rarity events go to a second one.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    [NotUniquePerMoment(25)]
    [SceneResource("Crafting/SidePanel/resourceItem@.object", SceneAspect.Landscape)]
    public class CraftingSidePanelResourceUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Event names posted to the two state machines. The string values are sent as they are, so
        /// changing a value changes which event the machine receives.
        /// </summary>
        public static class States
        {
            public const string NewItemEmpty = "newItemEmpty";
            public const string NewItemIntro = "newItemIntro";
            public const string NewItemOutro = "newItemOutro";
            public const string NewItemStatic = "newItemStatic";
            public const string NumberEmpty = "numberEmpty";
            public const string NumberIntro = "numberIntro";
            public const string NumberOutro = "numberOutro";
            public const string NumberStatic = "numberStatic";
            public const string ImageEmpty = "imageEmpty";
            public const string ImageIntro = "imageIntro";
            public const string ImageOutro = "imageOutro";
            public const string ImageStatic = "imageStatic";
            public const string BadgeEmpty = "badgeEmpty";
            public const string BadgeIntro = "badgeIntro";
            public const string BadgeOutro = "badgeOutro";
            public const string BadgeStatic = "badgeStatic";
            /// <summary>
            /// Rarity events are sent to _resourceItemRarityStates, and all the others to
            /// _resourceStates. The Static rarity events have no lookup table, so only the
            /// ResourceItemRarityStates_StaticRarityN methods send them.
            /// </summary>
            public const string IntroRarity1 = "introRarity1";
            public const string IntroRarity2 = "introRarity2";
            public const string IntroRarity3 = "introRarity3";
            public const string IntroRarity4 = "introRarity4";
            public const string IntroRarity5 = "introRarity5";
            public const string StaticRarity1 = "staticRarity1";
            public const string StaticRarity2 = "staticRarity2";
            public const string StaticRarity3 = "staticRarity3";
            public const string StaticRarity4 = "staticRarity4";
            public const string StaticRarity5 = "staticRarity5";
            public const string OutroRarity1 = "outroRarity1";
            public const string OutroRarity2 = "outroRarity2";
            public const string OutroRarity3 = "outroRarity3";
            public const string OutroRarity4 = "outroRarity4";
            public const string OutroRarity5 = "outroRarity5";
        }

        /// <summary>
        /// Set by SetData. It decides whether the badge events are included in the intro and outro.
        /// </summary>
        private bool _isSpecial = false;
        /// <summary>
        /// Set by SetData. It decides whether the new-item events are included in the intro and
        /// outro.
        /// </summary>
        private bool _isNew = false;

        /// <summary>
        /// These node references are null until InitializeComponents assigns them.
        /// </summary>
        protected BoundsLayoutElementNode _resourceItem;
        protected ControlNode _resourceStates;
        protected ControlNode _resourceItemRarityStates;
        protected RenderStatesNode _imageResourceContainer;
        protected BitmapTextNode _resourceNumberTxt;

        /// <summary>
        /// Maps rarity 1 to 5 onto its intro event. A rarity outside this range falls back to
        /// IntroRarity1 in PlayIntroAnimationAsync.
        /// </summary>
        private readonly Dictionary<int, string> _rarityIntroStates = new Dictionary<int, string>
        {
            { 1, States.IntroRarity1 },
            { 2, States.IntroRarity2 },
            { 3, States.IntroRarity3 },
            { 4, States.IntroRarity4 },
            { 5, States.IntroRarity5 }
        };

        /// <summary>
        /// Outro counterpart of _rarityIntroStates. An unmapped rarity falls back to OutroRarity1.
        /// </summary>
        private readonly Dictionary<int, string> _rarityOutroStates = new Dictionary<int, string>
        {
            { 1, States.OutroRarity1 },
            { 2, States.OutroRarity2 },
            { 3, States.OutroRarity3 },
            { 4, States.OutroRarity4 },
            { 5, States.OutroRarity5 }
        };

        /// <summary>
        /// Starts at 1, so an animation played before SetData uses the rarity-1 events.
        /// </summary>
        private int _rarity = 1;

        public CraftingSidePanelResourceUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Fills the label and attaches the image right away, but it only stores rarity and the
        /// flags. Nothing plays until PlayIntroAnimationAsync or PlayOutroAnimationAsync is called.
        /// For example, count 12 sets the text to "12".
        /// </summary>
        public void SetData(int count, int rarity, bool isNew, bool isSpecial, AbstractNode imgNode = null)
        {
            _resourceNumberTxt.TextLineRenderer.Text = count.ToString();
            // Runs on every call. This method does not remove an image added by an earlier call.
            _imageResourceContainer.AddChild(imgNode);

            // The rarity is stored without checking its range. The animation methods handle
            // unmapped values by falling back to rarity 1.
            _rarity = rarity;
            _isNew = isNew;
            _isSpecial = isSpecial;
        }

        /// <summary>
        /// Starts every animation part at once and returns a task that completes once all of them
        /// have. Parts that are switched off are represented by already-completed tasks. For
        /// example, rarity 3 with isSpecial true and isNew false posts BadgeIntro, ImageIntro and
        /// NumberIntro to _resourceStates and IntroRarity3 to the rarity machine. Rarity 7 would
        /// post IntroRarity1 instead.
        /// </summary>
        public Task PlayIntroAnimationAsync(CancellationToken disposeToken)
        {
            var rarityState = States.IntroRarity1;
            // A lookup followed by the indexer means an unknown rarity never throws and simply
            // keeps the default event.
            if (_rarityIntroStates.ContainsKey(_rarity))
            {
                rarityState = _rarityIntroStates[_rarity];
            }

            // The badge and new-item posts are created here, so they are sent before the image,
            // number and rarity posts in the WhenAll arguments below.
            var badgeTask = _isSpecial ? _resourceStates.PostStateMachineEventAsync(States.BadgeIntro, disposeToken) : Task.CompletedTask;
            var newTask = _isNew ? _resourceStates.PostStateMachineEventAsync(States.NewItemIntro, disposeToken) : Task.CompletedTask;

            // Task.WhenAll waits for every posted task. If any of them faults or is cancelled
            // through disposeToken, the combined task ends faulted or cancelled after all have
            // finished.
            return Task.WhenAll(
                _resourceStates.PostStateMachineEventAsync(States.ImageIntro, disposeToken),
                _resourceStates.PostStateMachineEventAsync(States.NumberIntro, disposeToken),
                badgeTask,
                newTask,
                _resourceItemRarityStates.PostStateMachineEventAsync(rarityState, disposeToken));
        }

        /// <summary>
        /// Mirrors PlayIntroAnimationAsync using the outro events. It reads the same stored flags
        /// and rarity, so the outro plays the same set of parts as the intro.
        /// </summary>
        public Task PlayOutroAnimationAsync(CancellationToken disposeToken)
        {
            // Same fallback as the intro: a rarity outside 1 to 5 posts OutroRarity1.
            var rarityState = States.OutroRarity1;
            if (_rarityOutroStates.ContainsKey(_rarity))
            {
                rarityState = _rarityOutroStates[_rarity];
            }

            // Posted before the image, number and rarity outros, just as in the intro.
            var badgeTask = _isSpecial ? _resourceStates.PostStateMachineEventAsync(States.BadgeOutro, disposeToken) : Task.CompletedTask;
            var newTask = _isNew ? _resourceStates.PostStateMachineEventAsync(States.NewItemOutro, disposeToken) : Task.CompletedTask;

            // Completes only when every outro part has finished.
            return Task.WhenAll(
                _resourceStates.PostStateMachineEventAsync(States.ImageOutro, disposeToken),
                _resourceStates.PostStateMachineEventAsync(States.NumberOutro, disposeToken),
                badgeTask,
                newTask,
                _resourceItemRarityStates.PostStateMachineEventAsync(rarityState, disposeToken));
        }

        /// <summary>
        /// Each ResourceStates_ method sends one event straight to _resourceStates' state machine.
        /// It returns nothing to await, takes no cancellation token and ignores the stored new and
        /// special flags.
        /// </summary>
        public void ResourceStates_NewItemEmpty()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.NewItemEmpty);
        }

        public void ResourceStates_NewItemIntro()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.NewItemIntro);
        }

        public void ResourceStates_NewItemOutro()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.NewItemOutro);
        }

        public void ResourceStates_NewItemStatic()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.NewItemStatic);
        }

        public void ResourceStates_NumberEmpty()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.NumberEmpty);
        }

        public void ResourceStates_NumberIntro()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.NumberIntro);
        }

        public void ResourceStates_NumberOutro()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.NumberOutro);
        }

        public void ResourceStates_NumberStatic()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.NumberStatic);
        }

        public void ResourceStates_ImageEmpty()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.ImageEmpty);
        }

        public void ResourceStates_ImageIntro()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.ImageIntro);
        }

        public void ResourceStates_ImageOutro()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.ImageOutro);
        }

        public void ResourceStates_ImageStatic()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.ImageStatic);
        }

        /// <summary>
        /// The badge methods send their event whether or not SetData marked the item as special.
        /// </summary>
        public void ResourceStates_BadgeEmpty()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.BadgeEmpty);
        }

        public void ResourceStates_BadgeIntro()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.BadgeIntro);
        }

        public void ResourceStates_BadgeOutro()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.BadgeOutro);
        }

        public void ResourceStates_BadgeStatic()
        {
            BaseStateExtension.SendEvent(this._resourceStates.StateMachine, States.BadgeStatic);
        }

        /// <summary>
        /// Each ResourceItemRarityStates_ method sends one rarity event straight to the rarity
        /// state machine. It bypasses the stored rarity and the fallback lookup, so any of the
        /// fifteen rarity events can be sent.
        /// </summary>
        public void ResourceItemRarityStates_IntroRarity1()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.IntroRarity1);
        }

        public void ResourceItemRarityStates_IntroRarity2()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.IntroRarity2);
        }

        public void ResourceItemRarityStates_IntroRarity3()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.IntroRarity3);
        }

        public void ResourceItemRarityStates_IntroRarity4()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.IntroRarity4);
        }

        public void ResourceItemRarityStates_IntroRarity5()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.IntroRarity5);
        }

        /// <summary>
        /// These static rarity events are sent only from these methods; neither animation method
        /// posts them.
        /// </summary>
        public void ResourceItemRarityStates_StaticRarity1()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.StaticRarity1);
        }

        public void ResourceItemRarityStates_StaticRarity2()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.StaticRarity2);
        }

        public void ResourceItemRarityStates_StaticRarity3()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.StaticRarity3);
        }

        public void ResourceItemRarityStates_StaticRarity4()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.StaticRarity4);
        }

        public void ResourceItemRarityStates_StaticRarity5()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.StaticRarity5);
        }

        public void ResourceItemRarityStates_OutroRarity1()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.OutroRarity1);
        }

        public void ResourceItemRarityStates_OutroRarity2()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.OutroRarity2);
        }

        public void ResourceItemRarityStates_OutroRarity3()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.OutroRarity3);
        }

        public void ResourceItemRarityStates_OutroRarity4()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.OutroRarity4);
        }

        public void ResourceItemRarityStates_OutroRarity5()
        {
            BaseStateExtension.SendEvent(this._resourceItemRarityStates.StateMachine, States.OutroRarity5);
        }

        /// <summary>
        /// The lookups have to run in this order. resourceStates and resourceItemRarityStates are
        /// searched for inside resourceItem, and the image container and count text are searched
        /// for inside resourceStates. All the fields are assigned before base.InitializeComponents
        /// runs.
        /// </summary>
        protected override void InitializeComponents()
        {
            _resourceItem = _sceneObject.FindById<BoundsLayoutElementNode>("resourceItem");
            _resourceStates = _resourceItem.FindById<ControlNode>("resourceStates");
            _resourceItemRarityStates = _resourceItem.FindById<ControlNode>("resourceItemRarityStates");
            _imageResourceContainer = _resourceStates.FindById<RenderStatesNode>("imageResourceContainer");
            _resourceNumberTxt = _resourceStates.FindById<BitmapTextNode>("resourceNumberTxt");
            base.InitializeComponents();
        }
    }
}
