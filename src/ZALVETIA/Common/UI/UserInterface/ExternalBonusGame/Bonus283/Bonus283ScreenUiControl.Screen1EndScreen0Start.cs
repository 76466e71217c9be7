/*
 * Exposes one public method per event that the popup's child elements accept, each forwarding a
 * fixed event name to that element's StateMachine through SendEvent. The elements form families:
 * _screen_0 and its wheel, the _screen_1Pointer, and numbered wheel items whose own machine takes
 * prize_ events while their prize_1, prize_2 and prize_3 children take screen_ or type_ events. No
 * method reads, stores or returns anything. The only shared state is the element fields of the
 * class, which must be assigned before any of these methods runs. Callers choose the order; any
 * sequencing rule lives in the element state machines, not in these wrappers.
 */
using Monosyne.Fsm;

using Slots.Common.StagesBase;

using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
    public partial class Bonus283ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen, IBackgroundSound
    {
        /// <summary>
        /// Method names follow the field name with underscores dropped, plus the event in
        /// PascalCase: Screen1WheelItem20prize2_Screen1 targets _screen_1WheelItem_20prize_2 with
        /// event screen_1. Nothing links the literal to the state machine's event list at compile
        /// time, so renaming an event in the layout means changing the matching string here by
        /// hand.
        /// </summary>
        public void Screen1WheelItem20prize2_Screen1()
        {
            _screen_1WheelItem_20prize_2.StateMachine.SendEvent("screen_1");
        }

        /// <summary>
        /// Like every method here, this one does not look at the element's current state before
        /// sending; whether screen_2 is accepted from the state the machine is in is decided by
        /// that machine, not by this class.
        /// </summary>
        public void Screen1WheelItem20prize2_Screen2()
        {
            _screen_1WheelItem_20prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen1WheelItem20prize2_Screen3()
        {
            _screen_1WheelItem_20prize_2.StateMachine.SendEvent("screen_3");
        }

        /// <summary>
        /// The prize_1 and prize_2 children use the same screen_N names that Screen0_Screen0
        /// through Screen0_Screen4 send to _screen_0. A caller switching to screen 4 therefore
        /// sends screen_4 to each element separately, one method call per element.
        /// </summary>
        public void Screen1WheelItem20prize2_Screen4()
        {
            _screen_1WheelItem_20prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// The prize_3 children take type_ events instead of screen_ events.
        /// Screen1WheelItem20prize3_Type0 sends type_0 to _screen_1WheelItem_20prize_3, and the
        /// five Type methods cover type_0 through type_4.
        /// </summary>
        public void Screen1WheelItem20prize3_Type0()
        {
            _screen_1WheelItem_20prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen1WheelItem20prize3_Type1()
        {
            _screen_1WheelItem_20prize_3.StateMachine.SendEvent("type_1");
        }

        /// <summary>
        /// There is no overload taking an index, so a caller holding a runtime type value must pick
        /// the method itself. For example, a value of 2 maps to Screen1WheelItem20prize3_Type2 and
        /// the literal type_2.
        /// </summary>
        public void Screen1WheelItem20prize3_Type2()
        {
            _screen_1WheelItem_20prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen1WheelItem20prize3_Type3()
        {
            _screen_1WheelItem_20prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen1WheelItem20prize3_Type4()
        {
            // type_4 is the highest type event for this child in these methods; a value above 4
            // has no method to call.
            _screen_1WheelItem_20prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Item-level events go to the wheel item element itself, not to a child:
        /// Screen1WheelItem21_Prize0 sends prize_0 to _screen_1WheelItem_21, and four methods cover
        /// prize_0 to prize_3.
        /// </summary>
        public void Screen1WheelItem21_Prize0()
        {
            _screen_1WheelItem_21.StateMachine.SendEvent("prize_0");
        }

        /// <summary>
        /// prize_1 here is an event name on the item's own machine. It is distinct from the
        /// _screen_1WheelItem_21prize_1 field, whose machine receives screen_ events through the
        /// methods further down.
        /// </summary>
        public void Screen1WheelItem21_Prize1()
        {
            _screen_1WheelItem_21.StateMachine.SendEvent("prize_1");
        }

        public void Screen1WheelItem21_Prize2()
        {
            _screen_1WheelItem_21.StateMachine.SendEvent("prize_2");
        }

        /// <summary>
        /// Sending prize_3 to the item touches only _screen_1WheelItem_21; the
        /// _screen_1WheelItem_21prize_3 child gets its type_ event only through a separate call
        /// such as Screen1WheelItem21prize3_Type1.
        /// </summary>
        public void Screen1WheelItem21_Prize3()
        {
            _screen_1WheelItem_21.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Screen events for the prize_1 child of item 21 begin here:
        /// Screen1WheelItem21prize1_Screen0 sends screen_0 to _screen_1WheelItem_21prize_1.
        /// </summary>
        public void Screen1WheelItem21prize1_Screen0()
        {
            _screen_1WheelItem_21prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen1WheelItem21prize1_Screen1()
        {
            _screen_1WheelItem_21prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen1WheelItem21prize1_Screen2()
        {
            _screen_1WheelItem_21prize_1.StateMachine.SendEvent("screen_2");
        }

        /// <summary>
        /// screen_3 reaches only this one child; the prize_2 child of the same item needs its own
        /// Screen1WheelItem21prize2_Screen3 call to show the same screen.
        /// </summary>
        public void Screen1WheelItem21prize1_Screen3()
        {
            _screen_1WheelItem_21prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen1WheelItem21prize1_Screen4()
        {
            _screen_1WheelItem_21prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// The prize_2 child of item 21 has its own five screen methods, screen_0 to screen_4,
        /// parallel to those of the prize_1 child above.
        /// </summary>
        public void Screen1WheelItem21prize2_Screen0()
        {
            _screen_1WheelItem_21prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen1WheelItem21prize2_Screen1()
        {
            _screen_1WheelItem_21prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen1WheelItem21prize2_Screen2()
        {
            _screen_1WheelItem_21prize_2.StateMachine.SendEvent("screen_2");
        }

        /// <summary>
        /// Each call is a single SendEvent, so sending screen_3 twice in a row simply delivers the
        /// event twice; any handling of a repeated event is up to the element's state machine.
        /// </summary>
        public void Screen1WheelItem21prize2_Screen3()
        {
            _screen_1WheelItem_21prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen1WheelItem21prize2_Screen4()
        {
            _screen_1WheelItem_21prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Type events for _screen_1WheelItem_21prize_3, type_0 to type_4, follow the same naming
        /// as item 20's prize_3 child.
        /// </summary>
        public void Screen1WheelItem21prize3_Type0()
        {
            _screen_1WheelItem_21prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen1WheelItem21prize3_Type1()
        {
            _screen_1WheelItem_21prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen1WheelItem21prize3_Type2()
        {
            _screen_1WheelItem_21prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen1WheelItem21prize3_Type3()
        {
            _screen_1WheelItem_21prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen1WheelItem21prize3_Type4()
        {
            _screen_1WheelItem_21prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// The block for _screen_1WheelItem_22 repeats the nineteen methods of item 21: four prize
        /// events on the item, five screen events on each of its prize_1 and prize_2 children, and
        /// five type events on its prize_3 child.
        /// </summary>
        public void Screen1WheelItem22_Prize0()
        {
            _screen_1WheelItem_22.StateMachine.SendEvent("prize_0");
        }

        public void Screen1WheelItem22_Prize1()
        {
            _screen_1WheelItem_22.StateMachine.SendEvent("prize_1");
        }

        public void Screen1WheelItem22_Prize2()
        {
            _screen_1WheelItem_22.StateMachine.SendEvent("prize_2");
        }

        public void Screen1WheelItem22_Prize3()
        {
            _screen_1WheelItem_22.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Screen1WheelItem22prize1_Screen0 sends screen_0 to _screen_1WheelItem_22prize_1; only
        /// the digits in the field name and method name change from the item 21 block.
        /// </summary>
        public void Screen1WheelItem22prize1_Screen0()
        {
            _screen_1WheelItem_22prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen1WheelItem22prize1_Screen1()
        {
            _screen_1WheelItem_22prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen1WheelItem22prize1_Screen2()
        {
            _screen_1WheelItem_22prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen1WheelItem22prize1_Screen3()
        {
            _screen_1WheelItem_22prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen1WheelItem22prize1_Screen4()
        {
            _screen_1WheelItem_22prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// The prize_2 child of item 22 takes the same screen_0 to screen_4 literals as every other
        /// prize_2 child in this class.
        /// </summary>
        public void Screen1WheelItem22prize2_Screen0()
        {
            _screen_1WheelItem_22prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen1WheelItem22prize2_Screen1()
        {
            _screen_1WheelItem_22prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen1WheelItem22prize2_Screen2()
        {
            _screen_1WheelItem_22prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen1WheelItem22prize2_Screen3()
        {
            _screen_1WheelItem_22prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen1WheelItem22prize2_Screen4()
        {
            _screen_1WheelItem_22prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Type methods for _screen_1WheelItem_22prize_3; a caller setting one type across items 20
        /// to 23 on screen_1 makes four separate calls, one per prize_3 child.
        /// </summary>
        public void Screen1WheelItem22prize3_Type0()
        {
            _screen_1WheelItem_22prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen1WheelItem22prize3_Type1()
        {
            _screen_1WheelItem_22prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen1WheelItem22prize3_Type2()
        {
            _screen_1WheelItem_22prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen1WheelItem22prize3_Type3()
        {
            _screen_1WheelItem_22prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen1WheelItem22prize3_Type4()
        {
            _screen_1WheelItem_22prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Item 23 is the highest-numbered screen_1 wheel item in these methods, and its block
        /// again has nineteen methods in the same order: prize, then prize_1 screens, prize_2
        /// screens, prize_3 types.
        /// </summary>
        public void Screen1WheelItem23_Prize0()
        {
            _screen_1WheelItem_23.StateMachine.SendEvent("prize_0");
        }

        public void Screen1WheelItem23_Prize1()
        {
            _screen_1WheelItem_23.StateMachine.SendEvent("prize_1");
        }

        public void Screen1WheelItem23_Prize2()
        {
            _screen_1WheelItem_23.StateMachine.SendEvent("prize_2");
        }

        public void Screen1WheelItem23_Prize3()
        {
            _screen_1WheelItem_23.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Screen1WheelItem23prize1_Screen0 sends screen_0 to _screen_1WheelItem_23prize_1.
        /// </summary>
        public void Screen1WheelItem23prize1_Screen0()
        {
            _screen_1WheelItem_23prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen1WheelItem23prize1_Screen1()
        {
            _screen_1WheelItem_23prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen1WheelItem23prize1_Screen2()
        {
            _screen_1WheelItem_23prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen1WheelItem23prize1_Screen3()
        {
            _screen_1WheelItem_23prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen1WheelItem23prize1_Screen4()
        {
            _screen_1WheelItem_23prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Screen events for _screen_1WheelItem_23prize_2 begin here, screen_0 to screen_4.
        /// </summary>
        public void Screen1WheelItem23prize2_Screen0()
        {
            _screen_1WheelItem_23prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen1WheelItem23prize2_Screen1()
        {
            _screen_1WheelItem_23prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen1WheelItem23prize2_Screen2()
        {
            _screen_1WheelItem_23prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen1WheelItem23prize2_Screen3()
        {
            _screen_1WheelItem_23prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen1WheelItem23prize2_Screen4()
        {
            _screen_1WheelItem_23prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Type events for _screen_1WheelItem_23prize_3, type_0 to type_4.
        /// </summary>
        public void Screen1WheelItem23prize3_Type0()
        {
            _screen_1WheelItem_23prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen1WheelItem23prize3_Type1()
        {
            _screen_1WheelItem_23prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen1WheelItem23prize3_Type2()
        {
            _screen_1WheelItem_23prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen1WheelItem23prize3_Type3()
        {
            _screen_1WheelItem_23prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen1WheelItem23prize3_Type4()
        {
            _screen_1WheelItem_23prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Pointer events are grouped by state index. state_0 has three methods (plain,
        /// anticipation, win), while states 1 to 3 each add an _appear event, giving fifteen
        /// methods that all target _screen_1Pointer.
        /// </summary>
        public void Screen1Pointer_State0()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_0");
        }

        /// <summary>
        /// The PascalCase suffix becomes the snake_case literal: State0Anticipation sends
        /// state_0_anticipation. The machine sees only the literal, so the method name can be
        /// changed freely while the string cannot.
        /// </summary>
        public void Screen1Pointer_State0Anticipation()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_0_anticipation");
        }

        public void Screen1Pointer_State0Win()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_0_win");
        }

        /// <summary>
        /// Each appear method is declared before the plain state method of the same index, but
        /// nothing here enforces that order. A caller may send state_1 without first sending
        /// state_1_appear; what happens then depends on the pointer's machine.
        /// </summary>
        public void Screen1Pointer_State1Appear()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_1_appear");
        }

        public void Screen1Pointer_State1()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_1");
        }

        public void Screen1Pointer_State1Anticipation()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_1_anticipation");
        }

        /// <summary>
        /// state_1_win is sent to the same _screen_1Pointer element as every other pointer event,
        /// so only the literal tells the pointer which index and phase is meant.
        /// </summary>
        public void Screen1Pointer_State1Win()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_1_win");
        }

        public void Screen1Pointer_State2Appear()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_2_appear");
        }

        public void Screen1Pointer_State2()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_2");
        }

        public void Screen1Pointer_State2Anticipation()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_2_anticipation");
        }

        public void Screen1Pointer_State2Win()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_2_win");
        }

        /// <summary>
        /// State 3 completes the pattern with state_3_appear, state_3, state_3_anticipation and
        /// state_3_win, in the same order as states 1 and 2.
        /// </summary>
        public void Screen1Pointer_State3Appear()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_3_appear");
        }

        public void Screen1Pointer_State3()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_3");
        }

        public void Screen1Pointer_State3Anticipation()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_3_anticipation");
        }

        public void Screen1Pointer_State3Win()
        {
            _screen_1Pointer.StateMachine.SendEvent("state_3_win");
        }

        /// <summary>
        /// Screen0_ methods target _screen_0 itself, with screen_0 to screen_4; for example,
        /// Screen0_Screen3 sends screen_3.
        /// </summary>
        public void Screen0_Screen0()
        {
            _screen_0.StateMachine.SendEvent("screen_0");
        }

        public void Screen0_Screen1()
        {
            _screen_0.StateMachine.SendEvent("screen_1");
        }

        public void Screen0_Screen2()
        {
            _screen_0.StateMachine.SendEvent("screen_2");
        }

        public void Screen0_Screen3()
        {
            _screen_0.StateMachine.SendEvent("screen_3");
        }

        public void Screen0_Screen4()
        {
            _screen_0.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// _screen_0Wheel takes three event names that carry no index: static, win and default.
        /// </summary>
        public void Screen0Wheel_Static()
        {
            _screen_0Wheel.StateMachine.SendEvent("static");
        }

        public void Screen0Wheel_Win()
        {
            _screen_0Wheel.StateMachine.SendEvent("win");
        }

        /// <summary>
        /// default is declared last, but nothing in these methods ties it to win or static; each
        /// method sends only its own event, and any return to a resting state must come from the
        /// caller or the machine.
        /// </summary>
        public void Screen0Wheel_Default()
        {
            _screen_0Wheel.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// screen_0 wheel items are numbered 0 to 3 in their field names, where the screen_1 items
        /// use 20 to 23. Screen0WheelItem0_Prize0 sends prize_0 to _screen_0WheelItem_0.
        /// </summary>
        public void Screen0WheelItem0_Prize0()
        {
            _screen_0WheelItem_0.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem0_Prize1()
        {
            _screen_0WheelItem_0.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem0_Prize2()
        {
            _screen_0WheelItem_0.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem0_Prize3()
        {
            _screen_0WheelItem_0.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// The screen_0 item children mirror the screen_1 ones: Screen0WheelItem0prize1_Screen0
        /// sends screen_0 to _screen_0WheelItem_0prize_1.
        /// </summary>
        public void Screen0WheelItem0prize1_Screen0()
        {
            _screen_0WheelItem_0prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem0prize1_Screen1()
        {
            _screen_0WheelItem_0prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem0prize1_Screen2()
        {
            _screen_0WheelItem_0prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem0prize1_Screen3()
        {
            _screen_0WheelItem_0prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem0prize1_Screen4()
        {
            _screen_0WheelItem_0prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Screen events for _screen_0WheelItem_0prize_2, screen_0 to screen_4.
        /// </summary>
        public void Screen0WheelItem0prize2_Screen0()
        {
            _screen_0WheelItem_0prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem0prize2_Screen1()
        {
            _screen_0WheelItem_0prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem0prize2_Screen2()
        {
            _screen_0WheelItem_0prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem0prize2_Screen3()
        {
            _screen_0WheelItem_0prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem0prize2_Screen4()
        {
            _screen_0WheelItem_0prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Type events for _screen_0WheelItem_0prize_3, type_0 to type_4.
        /// </summary>
        public void Screen0WheelItem0prize3_Type0()
        {
            _screen_0WheelItem_0prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem0prize3_Type1()
        {
            _screen_0WheelItem_0prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem0prize3_Type2()
        {
            _screen_0WheelItem_0prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem0prize3_Type3()
        {
            _screen_0WheelItem_0prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem0prize3_Type4()
        {
            _screen_0WheelItem_0prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Item 1 on screen_0 repeats the nineteen-method layout; Screen0WheelItem1_Prize0 sends
        /// prize_0 to _screen_0WheelItem_1.
        /// </summary>
        public void Screen0WheelItem1_Prize0()
        {
            _screen_0WheelItem_1.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem1_Prize1()
        {
            _screen_0WheelItem_1.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem1_Prize2()
        {
            _screen_0WheelItem_1.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem1_Prize3()
        {
            _screen_0WheelItem_1.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Screen events for _screen_0WheelItem_1prize_1.
        /// </summary>
        public void Screen0WheelItem1prize1_Screen0()
        {
            _screen_0WheelItem_1prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem1prize1_Screen1()
        {
            _screen_0WheelItem_1prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem1prize1_Screen2()
        {
            _screen_0WheelItem_1prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem1prize1_Screen3()
        {
            _screen_0WheelItem_1prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem1prize1_Screen4()
        {
            _screen_0WheelItem_1prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Screen events for _screen_0WheelItem_1prize_2.
        /// </summary>
        public void Screen0WheelItem1prize2_Screen0()
        {
            _screen_0WheelItem_1prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem1prize2_Screen1()
        {
            _screen_0WheelItem_1prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem1prize2_Screen2()
        {
            _screen_0WheelItem_1prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem1prize2_Screen3()
        {
            _screen_0WheelItem_1prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem1prize2_Screen4()
        {
            _screen_0WheelItem_1prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Type events for _screen_0WheelItem_1prize_3.
        /// </summary>
        public void Screen0WheelItem1prize3_Type0()
        {
            _screen_0WheelItem_1prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem1prize3_Type1()
        {
            _screen_0WheelItem_1prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem1prize3_Type2()
        {
            _screen_0WheelItem_1prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem1prize3_Type3()
        {
            _screen_0WheelItem_1prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem1prize3_Type4()
        {
            _screen_0WheelItem_1prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Item 2 on screen_0 starts with its four prize events on _screen_0WheelItem_2.
        /// </summary>
        public void Screen0WheelItem2_Prize0()
        {
            _screen_0WheelItem_2.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem2_Prize1()
        {
            _screen_0WheelItem_2.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem2_Prize2()
        {
            _screen_0WheelItem_2.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem2_Prize3()
        {
            _screen_0WheelItem_2.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Screen events for _screen_0WheelItem_2prize_1.
        /// </summary>
        public void Screen0WheelItem2prize1_Screen0()
        {
            _screen_0WheelItem_2prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem2prize1_Screen1()
        {
            _screen_0WheelItem_2prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem2prize1_Screen2()
        {
            _screen_0WheelItem_2prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem2prize1_Screen3()
        {
            _screen_0WheelItem_2prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem2prize1_Screen4()
        {
            _screen_0WheelItem_2prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Screen events for _screen_0WheelItem_2prize_2.
        /// </summary>
        public void Screen0WheelItem2prize2_Screen0()
        {
            _screen_0WheelItem_2prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem2prize2_Screen1()
        {
            _screen_0WheelItem_2prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem2prize2_Screen2()
        {
            _screen_0WheelItem_2prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem2prize2_Screen3()
        {
            _screen_0WheelItem_2prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem2prize2_Screen4()
        {
            _screen_0WheelItem_2prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Type events for _screen_0WheelItem_2prize_3.
        /// </summary>
        public void Screen0WheelItem2prize3_Type0()
        {
            _screen_0WheelItem_2prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem2prize3_Type1()
        {
            _screen_0WheelItem_2prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem2prize3_Type2()
        {
            _screen_0WheelItem_2prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem2prize3_Type3()
        {
            _screen_0WheelItem_2prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem2prize3_Type4()
        {
            _screen_0WheelItem_2prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Item 3 on screen_0 starts with its four prize events on _screen_0WheelItem_3.
        /// </summary>
        public void Screen0WheelItem3_Prize0()
        {
            _screen_0WheelItem_3.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem3_Prize1()
        {
            _screen_0WheelItem_3.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem3_Prize2()
        {
            _screen_0WheelItem_3.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem3_Prize3()
        {
            _screen_0WheelItem_3.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Screen events for _screen_0WheelItem_3prize_1.
        /// </summary>
        public void Screen0WheelItem3prize1_Screen0()
        {
            _screen_0WheelItem_3prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem3prize1_Screen1()
        {
            _screen_0WheelItem_3prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem3prize1_Screen2()
        {
            _screen_0WheelItem_3prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem3prize1_Screen3()
        {
            _screen_0WheelItem_3prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem3prize1_Screen4()
        {
            _screen_0WheelItem_3prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Screen events for _screen_0WheelItem_3prize_2.
        /// </summary>
        public void Screen0WheelItem3prize2_Screen0()
        {
            _screen_0WheelItem_3prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem3prize2_Screen1()
        {
            _screen_0WheelItem_3prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem3prize2_Screen2()
        {
            _screen_0WheelItem_3prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem3prize2_Screen3()
        {
            _screen_0WheelItem_3prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem3prize2_Screen4()
        {
            _screen_0WheelItem_3prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Sends type_0 to _screen_0WheelItem_3prize_3, the screen_0 counterpart of
        /// Screen1WheelItem23prize3_Type0; the two target different fields, so one does not affect
        /// the other.
        /// </summary>
        public void Screen0WheelItem3prize3_Type0()
        {
            _screen_0WheelItem_3prize_3.StateMachine.SendEvent("type_0");
        }
    }
}
