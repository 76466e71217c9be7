/*
 * Drives a panel of jackpot counters, four by default. Initialize finds the "jackpot" container.
 * For each index it locates the matching jackpot node and collects that item's optional win
 * animations. It then builds a rolling-digit counting line from a hidden sample text node. An
 * ActionActivator runs on the game's frame pulse and is paused whenever the game scene goes
 * inactive, through the handler attached in Subscribe. Subclasses get JackpotItems,
 * ActionActivator, PopupController and JackpotHolder to animate the counters. Initialize must run
 * before any of these fields are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.ShiftedCounter;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot137.Jackpot
{
    internal abstract class Slot137BaseJackpotComponent : ListenerSlotComponent
    {
        /// <summary>
        /// Number of BitmapTextNode cells created for each jackpot's counting line; with the
        /// default four jackpots, 200 such nodes are added to the scene.
        /// </summary>
        private const int JackpotDigitsBufferSize = 50; 
        
        protected readonly IJackpotConfig JackpotConfig; 
        
        /// <summary>
        /// Initialize creates exactly this many items and looks up a node for each index from 0 to
        /// count minus 1, so the scene must hold a node for every index.
        /// </summary>
        protected virtual int JackpotsCount  { get { return 4; } }

        /// <summary>
        /// The item index fills {0}: index 2 gives "any_jackpot_2". The same name plus "_win" or
        /// "_win_darkness" is used to find that item's win animations.
        /// </summary>
        protected virtual string JackpotNamePattern { get { return "any_jackpot_{0}"; } }

        private const string JackpotPanelNode = "jackpot";

        private const string JackpotTextNode = "digital_txt";

        private const string JackpotSymbolTextNode = "symbol_txt";

        private const string JackpotHolderNode = "symbol_holder";

        protected IList<Slot137JackpotPanelItem> JackpotItems; 

        protected ActionActivator ActionActivator;

        protected SlotPopupController PopupController;

        protected ContainerNode JackpotHolder;

        protected long LastTotalBet;
        
        public Slot137BaseJackpotComponent(IJackpotConfig jackpotConfig)
        {
            JackpotConfig = jackpotConfig;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            // Detaches before calling base, the reverse of the order in Subscribe.
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();

            JackpotItems = Enumerable.Range(0, JackpotsCount).Select(x => new Slot137JackpotPanelItem()).ToList();
            // The activator ticks on the game's frame pulse and starts with a zero-length empty
            // action until another action is assigned.
            ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            ActionActivator.Action = new EmptyIntervalAction(0);
            
            // The loop below uses this container without a null check, so the scene must contain
            // the "jackpot" node.
            JackpotHolder = MachineEnvironment.SlotScene.FindById<ContainerNode>(JackpotPanelNode);
            // Each item gets its own empty list, which the AddWinAnimation calls in the loop
            // append to.
            JackpotItems.ForEach(x => x.WinAnimations = new List<Monosyne.Components.GameComponent>());

            // One provider is created and shared by every item's counting line.
            var cellPropsProvider = GetCellPropsProvider();

            for (int i = 0; i < JackpotItems.Count; i++)
            {
                var nodeName = string.Format(JackpotNamePattern, i);
                var node = JackpotHolder.FindById<AbstractNode>(nodeName);
                JackpotItems[i].TextComponent = node.FindById<AbstractTextRendererNode>(JackpotTextNode);
                // Win animations are searched in the whole jackpot container, not inside this
                // item's node; a missing one is simply not added.
                AddWinAnimation(JackpotHolder, JackpotItems[i].WinAnimations, nodeName + "_win");
                AddWinAnimation(JackpotHolder, JackpotItems[i].WinAnimations, nodeName + "_win_darkness");

                // The sample node is a template: its font and bounds are copied into the generated
                // cells, then it is hidden so only the cells show.
                var sample = node.FindById<BitmapTextNode>(JackpotSymbolTextNode);
                var holder = node.FindById<ContainerNode>(JackpotHolderNode);
                JackpotItems[i].CountingLine = GetCountingLine(cellPropsProvider, sample, holder);
                sample.Visible = false;
                // The text component may be absent, hence the check; sample, holder and node are
                // used without one.
                if (JackpotItems[i].TextComponent != null)
                    JackpotItems[i].TextComponent.Visible = false;
            }

            PopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
        }

        protected virtual CellPropsProvider GetCellPropsProvider()
        {
            return new CellPropsProvider().WithDefaultKerning(0.7f).WithCellShift('1', 0.2f);
        }

        /// <summary>
        /// Sizes the line from the holder's and the sample's bounding rects, with the shift
        /// duration taken from the jackpot config.
        /// </summary>
        protected virtual LineCells GetCountingLine(CellPropsProvider cellPropsProvider, BitmapTextNode sample, ContainerNode holder)
        {
            var jackpotCountersTexts = GetCountingLineTextFields(sample, holder);
            return new LineCells(holder.BoundingRect.Size(), sample.BoundingRect.Size(), JackpotConfig.JackpotShiftDuration, jackpotCountersTexts, cellPropsProvider);
        }

        /// <summary>
        /// Every field copies the sample's font and bounds and is added as a child of holder before
        /// it is returned.
        /// </summary>
        protected List<BitmapTextNode> GetCountingLineTextFields(BitmapTextNode sample, ContainerNode holder)
        {
            var result = new List<BitmapTextNode>();
            for (int i = 0; i < JackpotDigitsBufferSize; i++)
            {
                var field = new BitmapTextNode(sample.Game, sample.ContentManager)
                {
                    FontName = sample.FontName,
                    BoundingRect = sample.BoundingRect
                };
                holder.AddChild(field);
                result.Add(field);
            }
            return result;
        }

        protected virtual void AddWinAnimation(AbstractNode holder, List<Monosyne.Components.GameComponent> animations, string name)
        {
            var animationControl = holder.FindById<ControlNode>(name);
            if (animationControl != null)
                animations.Add(animationControl);
        }

        /// <summary>
        /// Pauses the activator while the scene is inactive and resumes it when the scene becomes
        /// active. The null check covers a notification that arrives before Initialize has created
        /// the activator.
        /// </summary>
        protected virtual void OnActiveChanged(Monosyne.Components.GameComponent pulser)
        {
            if (ActionActivator != null)
                ActionActivator.Pause = !pulser.Active;
        }

        public override void Deinitialize()
        {
            // Null-conditional, so deinitializing without a prior Initialize does not fail here.
            ActionActivator?.Stop();
            base.Deinitialize();
        }
    }
}
