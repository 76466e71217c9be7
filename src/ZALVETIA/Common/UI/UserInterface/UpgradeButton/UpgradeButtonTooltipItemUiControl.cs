/*
 * A single tooltip entry driven by three nested state machines: item states for intro, outro,
 * static and empty, enable states for enabled and disabled, and stars for rarity. InitializeData
 * fills the entry with an icon, a badge, a number and a rarity event. The public methods each send
 * one event to one of the machines. The async intro and outro return a task from posting the
 * event; the other variants just send it.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.UpgradeButton
{
    [NotUniquePerMoment(10), SceneResource("UpgradeButton/Tooltip/item.object")]
    public class UpgradeButtonTooltipItemUiControl : LayoutElementUiControl
    {
        protected ControlNode _itemStates;
        protected ControlNode _itemEnableStates;
        protected ControlNode _starts;
        protected ContainerNode _bennefitHolder;
        protected ContainerNode _specialItemHolder;
        protected BitmapTextNode _potMinAmount;
        /// <summary>
        /// Maps rareness 1 to 5 to the method sending the matching star event. It is built in
        /// OnInitialize, so InitializeData depends on that having run.
        /// </summary>
        private Dictionary<int, System.Action> _rarenessStates;

        public UpgradeButtonTooltipItemUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _rarenessStates = new Dictionary<int, System.Action>
            {
                {1, Starts_1rarity},
                {2, Starts_2rarity},
                {3, Starts_3rarity},
                {4, Starts_4rarity},
                {5, Starts_5rarity}
            };
        }

        /// <summary>
        /// The icon and badge are added as children on every call, so calling twice adds more nodes
        /// rather than replacing them. A rareness outside 1 to 5, such as 0 or 6, sends no star
        /// event and leaves the stars state unchanged.
        /// </summary>
        public void InitializeData(ControlNode icon, ControlNode badgeIcon, int cardsCount, int rareness)
        {
            _bennefitHolder.AddChild(icon);
            _specialItemHolder.AddChild(badgeIcon);
            _potMinAmount.TextRenderer.Number = cardsCount;
            if (_rarenessStates.ContainsKey(rareness))
            {
                _rarenessStates[rareness]();
            }
        }

        public void SetDisableState()
        {
            ItemEnableStates_Disabled();
        }
        
        public void SetEnabledState()
        {
            ItemEnableStates_Enabled();
        }

        /// <summary>
        /// Returns the task from posting the event. UpgradeButtonTooltipContentUiControl starts it
        /// without awaiting.
        /// </summary>
        public Task IntroAsync(CancellationToken token)
        {
            return _itemStates.PostStateMachineEventAsync(States.Intro, token);
        }
        
        public Task OutroAsync(CancellationToken token)
        {
            return _itemStates.PostStateMachineEventAsync(States.Outro, token);
        }

        public void SetEmptyState()
        {
            ItemStates_Empty();
        }

        /// <summary>
        /// Sends the event directly, with no task or token.
        /// </summary>
        public void ItemStates_Intro()
        {
            _itemStates.StateMachine.SendEvent(States.Intro);
        }

        public void ItemStates_Outro()
        {
            _itemStates.StateMachine.SendEvent(States.Outro);
        }

        public void ItemStates_Static()
        {
            _itemStates.StateMachine.SendEvent(States.Static);
        }

        public void ItemStates_Empty()
        {
            _itemStates.StateMachine.SendEvent(States.Empty);
        }

        public void ItemEnableStates_Enabled()
        {
            _itemEnableStates.StateMachine.SendEvent(States.Enabled);
        }

        public void ItemEnableStates_Disabled()
        {
            _itemEnableStates.StateMachine.SendEvent(States.Disabled);
        }

        public void Starts_Default()
        {
            _starts.StateMachine.SendEvent(States.Default);
        }

        public void Starts_1rarity()
        {
            _starts.StateMachine.SendEvent(States.N1rarity);
        }

        public void Starts_2rarity()
        {
            _starts.StateMachine.SendEvent(States.N2rarity);
        }

        public void Starts_3rarity()
        {
            _starts.StateMachine.SendEvent(States.N3rarity);
        }

        public void Starts_4rarity()
        {
            _starts.StateMachine.SendEvent(States.N4rarity);
        }

        public void Starts_5rarity()
        {
            _starts.StateMachine.SendEvent(States.N5rarity);
        }

        /// <summary>
        /// Event names for the three machines, grouped as item states, enable states, and stars.
        /// </summary>
        public static class States
        {
            public const string Intro = "intro";
            public const string Outro = "outro";
            public const string Static = "static";
            public const string Empty = "empty";

            public const string Enabled = "enabled";
            public const string Disabled = "disabled";
            
            public const string Default = "default";
            public const string N1rarity = "1rarity";
            public const string N2rarity = "2rarity";
            public const string N3rarity = "3rarity";
            public const string N4rarity = "4rarity";
            public const string N5rarity = "5rarity";
        }

        /// <summary>
        /// Each lookup searches inside a node found just before it, so the order is required.
        /// Enable states sit under item states. Stars and both holders sit under enable states. The
        /// count text sits under stars.
        /// </summary>
        protected override void InitializeComponents()
        {
            _itemStates = _sceneObject.FindById<ControlNode>("itemStates");
            _itemEnableStates = _itemStates.FindById<ControlNode>("itemEnableStates");
            _starts = _itemEnableStates.FindById<ControlNode>("starts");
            _bennefitHolder = _itemEnableStates.FindById<ContainerNode>("bennefitHolder");
            _specialItemHolder = _itemEnableStates.FindById<ContainerNode>("specialItemHolder");
            _potMinAmount = _starts.FindById<BitmapTextNode>("potMinAmount");

            base.InitializeComponents();
        }
    }
}
