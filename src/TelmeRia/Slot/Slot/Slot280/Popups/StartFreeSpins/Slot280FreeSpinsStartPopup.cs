/*
 * Defines the slot 280 start-free-spins popup and a super variant. The base popup fills every
 * freespin_text node with the spin count, sends freespins to its page and maps the four free-spins
 * modes to game_N events on the mode node. The super subclass overrides only SetMode, mapping the
 * same modes to super_N. The super controller overrides CreatePopupAsync so that its base
 * controller works with that subclass. This layout derives from the plain popup layout rather than
 * the auto-closing one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Monosyne;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Controllers;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.Popups.StartFreeSpins
{
    [SceneResource("game280/slot/popups/start_freespins/scene.object")]
    public class Slot280StartFreeSpinsPopup : PopupV3Layout<Unit>
    {
        protected ControlNode _page;
        protected ButtonNode _start_button;
        protected ControlNode _mode;
        /// <summary>
        /// Holds every freespin_text node under page, so one count can be written to several text
        /// nodes.
        /// </summary>
        protected IReadOnlyCollection<BitmapTextNode> _pagefreespin_text;

        public Slot280StartFreeSpinsPopup(ContainerNode node) : base(node) { }
        
        /// <summary>
        /// The same event names as the retrigger popup's States, sent to the page, start button and
        /// mode state machines.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Freespins = "freespins";
            public const string FreespinsAdd = "freespins_add";
            public const string Up = "up";
            public const string Game1 = "game_1";
            public const string Game2 = "game_2";
            public const string Game3 = "game_3";
            public const string Game4 = "game_4";
            public const string Super1 = "super_1";
            public const string Super2 = "super_2";
            public const string Super3 = "super_3";
            public const string Super4 = "super_4";
        }
        
        public void SetPopupShowState()
        {
            // Sends freespins, where the retrigger popup sends freespins_add.
            Page_Freespins();
        }
        
        /// <summary>
        /// Virtual so the super subclass can swap the game_N events for super_N; any mode outside
        /// the four free-spins modes sends nothing.
        /// </summary>
        public virtual void SetMode(Slot280GameMode mode)
        {
            switch (mode)
            {
                case Slot280GameMode.FreeSpinsMode1:
                    Mode_Game1();
                    break;
                case Slot280GameMode.FreeSpinsMode2:
                    Mode_Game2();
                    break;
                case Slot280GameMode.FreeSpinsMode3:
                    Mode_Game3();
                    break;
                case Slot280GameMode.FreeSpinsMode4:
                    Mode_Game4();
                    break;
            }
        }

        public void SetFreeSpinCount(int count)
        {
            // The same count string is written to each collected node; an empty collection leaves
            // nothing to write.
            _pagefreespin_text.ForEach(x => x.TextRenderer.Text = count.ToString());
        }
        
        public void Page_Default() =>
            _page.StateMachine.SendEvent(States.Default);
        
        public void Page_Freespins() =>
            _page.StateMachine.SendEvent(States.Freespins);
        
        public void Page_FreespinsAdd() =>
            _page.StateMachine.SendEvent(States.FreespinsAdd);

        public void StartButton_Up() =>
            _start_button.StateMachine.SendEvent(States.Up);

        public void Mode_Game1() =>
            _mode.StateMachine.SendEvent(States.Game1);

        public void Mode_Game2() =>
            _mode.StateMachine.SendEvent(States.Game2);

        public void Mode_Game3() =>
            _mode.StateMachine.SendEvent(States.Game3);

        public void Mode_Game4() =>
            _mode.StateMachine.SendEvent(States.Game4);

        public void Mode_Super1() =>
            _mode.StateMachine.SendEvent(States.Super1);

        public void Mode_Super2() =>
            _mode.StateMachine.SendEvent(States.Super2);

        public void Mode_Super3() =>
            _mode.StateMachine.SendEvent(States.Super3);

        public void Mode_Super4() =>
            _mode.StateMachine.SendEvent(States.Super4);

        protected override void InitializeComponents()
        {
            _page = _sceneObject.FindById<ControlNode>("page");
            _start_button = _page.FindById<ButtonNode>("start_button");
            _mode = _page.FindById<ControlNode>("mode");
            // Collected with FindAllById after _page is set, since the lookups run beneath the
            // page node.
            _pagefreespin_text = _page.FindAllById<BitmapTextNode>("freespin_text");
            
            // The fields are set before the base initialization runs.
            base.InitializeComponents();
        }
    }

    /// <summary>
    /// Shares the parent's layout and nodes, and only the mode events differ: FreeSpinsMode2, for
    /// example, sends super_2 here and game_2 in the parent.
    /// </summary>
    public class Slot280StartSuperFreeSpinsPopup : Slot280StartFreeSpinsPopup
    {
        public Slot280StartSuperFreeSpinsPopup(ContainerNode node) : base(node) { }

        public override void SetMode(Slot280GameMode mode)
        {
            switch (mode)
            {
                case Slot280GameMode.FreeSpinsMode1:
                    Mode_Super1();
                    break;
                case Slot280GameMode.FreeSpinsMode2:
                    Mode_Super2();
                    break;
                case Slot280GameMode.FreeSpinsMode3:
                    Mode_Super3();
                    break;
                case Slot280GameMode.FreeSpinsMode4:
                    Mode_Super4();
                    break;
            }
        }
    }
    
    internal class Slot280SuperFreeSpinsStartPopupController : Slot280FreeSpinsStartPopupController
    {
        public Slot280SuperFreeSpinsStartPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, Slot280StartFreeSpinDto freeSpinDto) : base(slotUiControlFactory, stageHolder, freeSpinDto) { }

        /// <summary>
        /// The created object is a Slot280StartSuperFreeSpinsPopup returned as the base type, so
        /// any SetMode call on it reaches the override above through virtual dispatch.
        /// </summary>
        protected override async Task<Slot280StartFreeSpinsPopup> CreatePopupAsync(CancellationToken token) =>
            await _slotUiControlFactory.CreateAndInitializeAsync<Slot280StartSuperFreeSpinsPopup>(token);
    }
}
