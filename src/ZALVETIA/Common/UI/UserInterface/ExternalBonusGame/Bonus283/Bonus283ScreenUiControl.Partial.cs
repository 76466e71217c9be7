/*
 * Gives the Bonus283 screen one public, argument-free method per named state of a scene element,
 * so callers switch an element by calling a method instead of building an event string. Each
 * method reads one field of the partial class, takes that component's StateMachine and passes it a
 * constant event name. Nothing is returned and no state is kept here. Wheel items 20 to 23 share
 * one pattern of wrappers, and the pointer, the win popup and two sounds get their own sets. The
 * methods do not call each other or enforce a call order; any order rules belong to the state
 * machines that receive the events.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.ExternalBonusGame;

using ReelsEngine;
using ReelsEngine.Common;
using ZALVETIA.Common.UI.UserInterface;
using ZALVETIA.Common.UI.UserInterface.Buttons;
using ZALVETIA.Common.UI.UserInterface.Hints;
using ZALVETIA.Common.UI;
using XLog;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using MessageBus = Monosyne.Utils.MessageBus;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface;
using Monosyne.Content;
using Slots.Common.Scene.Fsm;
using Monosyne.Scene.V3.Fsm;
using Monosyne.Scene.V3.Fsm.Actions;
using Monosyne.Scene.V3.Fsm.Event;
using Monosyne.Scene.V3.Fsm.State;
using Monosyne.Scene.V3.Fsm.Timer;
using Monosyne.Scene.V3.Fsm.Trigger;
using Monosyne.Scene.V3.Fsm.Variable;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.StagesBase;
using Monosyne.Scene.V3.Outlets.Transforms;
using Monosyne.Scene.V3.Outlets.Layout;
using Monosyne.Scene.V3.Outlets.Debug;
using Monosyne.Scene.V3.Outlets.Graphic;
using Monosyne.Scene.V3.Outlets.Util;
namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
public partial class Bonus283ScreenUiControl
{
    #region Graphic methods
    /// <summary>
    /// Like every wrapper below, this turns its method suffix into a fixed lowercase,
    /// underscore-separated literal, here Screen4 becoming "screen_4". That literal is the only
    /// link to the event defined on the component's state machine, so a rename on either side has
    /// to be made on both.
    /// </summary>
    public void Screen0WheelItem20prize1_Screen4()
    {
        _screen_0WheelItem_20prize_1.StateMachine.SendEvent("screen_4");
    }

    /// <summary>
    /// Prize_2 children take five screen events numbered 0 to 4, the same range the prize_1
    /// children use. No null check is made, so _screen_0WheelItem_20prize_2 and its StateMachine
    /// must be assigned before this runs, or the call throws a NullReferenceException.
    /// </summary>
    public void Screen0WheelItem20prize2_Screen0()
    {
        _screen_0WheelItem_20prize_2.StateMachine.SendEvent("screen_0");
    }

    public void Screen0WheelItem20prize2_Screen1()
    {
        _screen_0WheelItem_20prize_2.StateMachine.SendEvent("screen_1");
    }

    public void Screen0WheelItem20prize2_Screen2()
    {
        _screen_0WheelItem_20prize_2.StateMachine.SendEvent("screen_2");
    }

    public void Screen0WheelItem20prize2_Screen3()
    {
        _screen_0WheelItem_20prize_2.StateMachine.SendEvent("screen_3");
    }

    public void Screen0WheelItem20prize2_Screen4()
    {
        _screen_0WheelItem_20prize_2.StateMachine.SendEvent("screen_4");
    }

    /// <summary>
    /// Prize_3 children are driven by type events instead of screen events, again numbered 0 to 4.
    /// For example, Screen0WheelItem20prize3_Type2 sends only "type_2" and touches no other
    /// component.
    /// </summary>
    public void Screen0WheelItem20prize3_Type0()
    {
        _screen_0WheelItem_20prize_3.StateMachine.SendEvent("type_0");
    }

    public void Screen0WheelItem20prize3_Type1()
    {
        _screen_0WheelItem_20prize_3.StateMachine.SendEvent("type_1");
    }

    public void Screen0WheelItem20prize3_Type2()
    {
        _screen_0WheelItem_20prize_3.StateMachine.SendEvent("type_2");
    }

    public void Screen0WheelItem20prize3_Type3()
    {
        _screen_0WheelItem_20prize_3.StateMachine.SendEvent("type_3");
    }

    public void Screen0WheelItem20prize3_Type4()
    {
        _screen_0WheelItem_20prize_3.StateMachine.SendEvent("type_4");
    }

    /// <summary>
    /// The wheel item itself is switched with prize events 0 to 3, apart from its prize_1, prize_2
    /// and prize_3 children. Sending a prize event here sends nothing to those children, so a
    /// caller that needs to set both the item and a child must call both wrappers.
    /// </summary>
    public void Screen0WheelItem21_Prize0()
    {
        _screen_0WheelItem_21.StateMachine.SendEvent("prize_0");
    }

    public void Screen0WheelItem21_Prize1()
    {
        _screen_0WheelItem_21.StateMachine.SendEvent("prize_1");
    }

    public void Screen0WheelItem21_Prize2()
    {
        _screen_0WheelItem_21.StateMachine.SendEvent("prize_2");
    }

    public void Screen0WheelItem21_Prize3()
    {
        _screen_0WheelItem_21.StateMachine.SendEvent("prize_3");
    }

    /// <summary>
    /// Item 21 repeats item 20's layout exactly: prize events on the item, screen events on prize_1
    /// and prize_2, and type events on prize_3.
    /// </summary>
    public void Screen0WheelItem21prize1_Screen0()
    {
        _screen_0WheelItem_21prize_1.StateMachine.SendEvent("screen_0");
    }

    public void Screen0WheelItem21prize1_Screen1()
    {
        _screen_0WheelItem_21prize_1.StateMachine.SendEvent("screen_1");
    }

    public void Screen0WheelItem21prize1_Screen2()
    {
        _screen_0WheelItem_21prize_1.StateMachine.SendEvent("screen_2");
    }

    public void Screen0WheelItem21prize1_Screen3()
    {
        _screen_0WheelItem_21prize_1.StateMachine.SendEvent("screen_3");
    }

    public void Screen0WheelItem21prize1_Screen4()
    {
        _screen_0WheelItem_21prize_1.StateMachine.SendEvent("screen_4");
    }

    /// <summary>
    /// Screen events for prize_2 are sent through a different field than those for prize_1. A call
    /// here therefore delivers nothing to the prize_1 child's state machine.
    /// </summary>
    public void Screen0WheelItem21prize2_Screen0()
    {
        _screen_0WheelItem_21prize_2.StateMachine.SendEvent("screen_0");
    }

    public void Screen0WheelItem21prize2_Screen1()
    {
        _screen_0WheelItem_21prize_2.StateMachine.SendEvent("screen_1");
    }

    public void Screen0WheelItem21prize2_Screen2()
    {
        _screen_0WheelItem_21prize_2.StateMachine.SendEvent("screen_2");
    }

    public void Screen0WheelItem21prize2_Screen3()
    {
        _screen_0WheelItem_21prize_2.StateMachine.SendEvent("screen_3");
    }

    public void Screen0WheelItem21prize2_Screen4()
    {
        _screen_0WheelItem_21prize_2.StateMachine.SendEvent("screen_4");
    }

    /// <summary>
    /// The string, not the method name, is what reaches the state machine. Renaming this method
    /// only affects its callers, while editing "type_1" changes which event the component receives.
    /// </summary>
    public void Screen0WheelItem21prize3_Type0()
    {
        _screen_0WheelItem_21prize_3.StateMachine.SendEvent("type_0");
    }

    public void Screen0WheelItem21prize3_Type1()
    {
        _screen_0WheelItem_21prize_3.StateMachine.SendEvent("type_1");
    }

    public void Screen0WheelItem21prize3_Type2()
    {
        _screen_0WheelItem_21prize_3.StateMachine.SendEvent("type_2");
    }

    public void Screen0WheelItem21prize3_Type3()
    {
        _screen_0WheelItem_21prize_3.StateMachine.SendEvent("type_3");
    }

    public void Screen0WheelItem21prize3_Type4()
    {
        _screen_0WheelItem_21prize_3.StateMachine.SendEvent("type_4");
    }

    /// <summary>
    /// Item 22 follows the same pattern. Traced through, Screen0WheelItem22_Prize3 sends "prize_3"
    /// to _screen_0WheelItem_22, with the index 3 from the name carried straight into the string.
    /// </summary>
    public void Screen0WheelItem22_Prize0()
    {
        _screen_0WheelItem_22.StateMachine.SendEvent("prize_0");
    }

    public void Screen0WheelItem22_Prize1()
    {
        _screen_0WheelItem_22.StateMachine.SendEvent("prize_1");
    }

    public void Screen0WheelItem22_Prize2()
    {
        _screen_0WheelItem_22.StateMachine.SendEvent("prize_2");
    }

    public void Screen0WheelItem22_Prize3()
    {
        _screen_0WheelItem_22.StateMachine.SendEvent("prize_3");
    }

    public void Screen0WheelItem22prize1_Screen0()
    {
        _screen_0WheelItem_22prize_1.StateMachine.SendEvent("screen_0");
    }

    public void Screen0WheelItem22prize1_Screen1()
    {
        _screen_0WheelItem_22prize_1.StateMachine.SendEvent("screen_1");
    }

    public void Screen0WheelItem22prize1_Screen2()
    {
        _screen_0WheelItem_22prize_1.StateMachine.SendEvent("screen_2");
    }

    public void Screen0WheelItem22prize1_Screen3()
    {
        _screen_0WheelItem_22prize_1.StateMachine.SendEvent("screen_3");
    }

    public void Screen0WheelItem22prize1_Screen4()
    {
        _screen_0WheelItem_22prize_1.StateMachine.SendEvent("screen_4");
    }

    public void Screen0WheelItem22prize2_Screen0()
    {
        _screen_0WheelItem_22prize_2.StateMachine.SendEvent("screen_0");
    }

    public void Screen0WheelItem22prize2_Screen1()
    {
        _screen_0WheelItem_22prize_2.StateMachine.SendEvent("screen_1");
    }

    public void Screen0WheelItem22prize2_Screen2()
    {
        _screen_0WheelItem_22prize_2.StateMachine.SendEvent("screen_2");
    }

    public void Screen0WheelItem22prize2_Screen3()
    {
        _screen_0WheelItem_22prize_2.StateMachine.SendEvent("screen_3");
    }

    public void Screen0WheelItem22prize2_Screen4()
    {
        _screen_0WheelItem_22prize_2.StateMachine.SendEvent("screen_4");
    }

    /// <summary>
    /// Calling two type wrappers in a row sends two events to the same state machine. This code
    /// neither cancels the first nor checks the current state, so the outcome rests on how that
    /// machine handles the second event.
    /// </summary>
    public void Screen0WheelItem22prize3_Type0()
    {
        _screen_0WheelItem_22prize_3.StateMachine.SendEvent("type_0");
    }

    public void Screen0WheelItem22prize3_Type1()
    {
        _screen_0WheelItem_22prize_3.StateMachine.SendEvent("type_1");
    }

    public void Screen0WheelItem22prize3_Type2()
    {
        _screen_0WheelItem_22prize_3.StateMachine.SendEvent("type_2");
    }

    public void Screen0WheelItem22prize3_Type3()
    {
        _screen_0WheelItem_22prize_3.StateMachine.SendEvent("type_3");
    }

    public void Screen0WheelItem22prize3_Type4()
    {
        _screen_0WheelItem_22prize_3.StateMachine.SendEvent("type_4");
    }

    /// <summary>
    /// Item 23 is the last wheel item in this region and mirrors items 21 and 22 event for event.
    /// </summary>
    public void Screen0WheelItem23_Prize0()
    {
        _screen_0WheelItem_23.StateMachine.SendEvent("prize_0");
    }

    public void Screen0WheelItem23_Prize1()
    {
        _screen_0WheelItem_23.StateMachine.SendEvent("prize_1");
    }

    public void Screen0WheelItem23_Prize2()
    {
        _screen_0WheelItem_23.StateMachine.SendEvent("prize_2");
    }

    public void Screen0WheelItem23_Prize3()
    {
        _screen_0WheelItem_23.StateMachine.SendEvent("prize_3");
    }

    public void Screen0WheelItem23prize1_Screen0()
    {
        _screen_0WheelItem_23prize_1.StateMachine.SendEvent("screen_0");
    }

    public void Screen0WheelItem23prize1_Screen1()
    {
        _screen_0WheelItem_23prize_1.StateMachine.SendEvent("screen_1");
    }

    public void Screen0WheelItem23prize1_Screen2()
    {
        _screen_0WheelItem_23prize_1.StateMachine.SendEvent("screen_2");
    }

    public void Screen0WheelItem23prize1_Screen3()
    {
        _screen_0WheelItem_23prize_1.StateMachine.SendEvent("screen_3");
    }

    public void Screen0WheelItem23prize1_Screen4()
    {
        _screen_0WheelItem_23prize_1.StateMachine.SendEvent("screen_4");
    }

    public void Screen0WheelItem23prize2_Screen0()
    {
        _screen_0WheelItem_23prize_2.StateMachine.SendEvent("screen_0");
    }

    public void Screen0WheelItem23prize2_Screen1()
    {
        _screen_0WheelItem_23prize_2.StateMachine.SendEvent("screen_1");
    }

    public void Screen0WheelItem23prize2_Screen2()
    {
        _screen_0WheelItem_23prize_2.StateMachine.SendEvent("screen_2");
    }

    public void Screen0WheelItem23prize2_Screen3()
    {
        _screen_0WheelItem_23prize_2.StateMachine.SendEvent("screen_3");
    }

    public void Screen0WheelItem23prize2_Screen4()
    {
        _screen_0WheelItem_23prize_2.StateMachine.SendEvent("screen_4");
    }

    /// <summary>
    /// The type range 0 to 4 here matches the other prize_3 children, so a type index valid for one
    /// wheel item has a wrapper for every item from 21 to 23.
    /// </summary>
    public void Screen0WheelItem23prize3_Type0()
    {
        _screen_0WheelItem_23prize_3.StateMachine.SendEvent("type_0");
    }

    public void Screen0WheelItem23prize3_Type1()
    {
        _screen_0WheelItem_23prize_3.StateMachine.SendEvent("type_1");
    }

    public void Screen0WheelItem23prize3_Type2()
    {
        _screen_0WheelItem_23prize_3.StateMachine.SendEvent("type_2");
    }

    public void Screen0WheelItem23prize3_Type3()
    {
        _screen_0WheelItem_23prize_3.StateMachine.SendEvent("type_3");
    }

    public void Screen0WheelItem23prize3_Type4()
    {
        _screen_0WheelItem_23prize_3.StateMachine.SendEvent("type_4");
    }

    /// <summary>
    /// The pointer has four state indices, 0 to 3, each with a base, an anticipation and a win
    /// event. All pointer wrappers send to the single _screen_0Pointer component, so they share one
    /// state machine.
    /// </summary>
    public void Screen0Pointer_State0()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_0");
    }

    public void Screen0Pointer_State0Anticipation()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_0_anticipation");
    }

    public void Screen0Pointer_State0Win()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_0_win");
    }

    /// <summary>
    /// In this set, appear events exist for states 1, 2 and 3 but not for state 0. A caller
    /// targeting state 0 has only the base, anticipation and win wrappers available here.
    /// </summary>
    public void Screen0Pointer_State1Appear()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_1_appear");
    }

    public void Screen0Pointer_State1()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_1");
    }

    public void Screen0Pointer_State1Anticipation()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_1_anticipation");
    }

    public void Screen0Pointer_State1Win()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_1_win");
    }

    public void Screen0Pointer_State2Appear()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_2_appear");
    }

    public void Screen0Pointer_State2()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_2");
    }

    public void Screen0Pointer_State2Anticipation()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_2_anticipation");
    }

    public void Screen0Pointer_State2Win()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_2_win");
    }

    /// <summary>
    /// State 3 is the highest pointer index with wrappers. Reaching it takes the same four calls as
    /// states 1 and 2, just with the index 3 in each string.
    /// </summary>
    public void Screen0Pointer_State3Appear()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_3_appear");
    }

    public void Screen0Pointer_State3()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_3");
    }

    public void Screen0Pointer_State3Anticipation()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_3_anticipation");
    }

    public void Screen0Pointer_State3Win()
    {
        _screen_0Pointer.StateMachine.SendEvent("state_3_win");
    }

    /// <summary>
    /// The win popup accepts "empty" plus states 0 to 4, five indices against the pointer's four.
    /// Its wrappers send only to _winAnimationPopup, so nothing here changes the pointer when the
    /// popup is switched.
    /// </summary>
    public void WinAnimationPopup_Empty()
    {
        _winAnimationPopup.StateMachine.SendEvent("empty");
    }

    public void WinAnimationPopup_State0()
    {
        _winAnimationPopup.StateMachine.SendEvent("state_0");
    }

    public void WinAnimationPopup_State1()
    {
        _winAnimationPopup.StateMachine.SendEvent("state_1");
    }

    public void WinAnimationPopup_State2()
    {
        _winAnimationPopup.StateMachine.SendEvent("state_2");
    }

    public void WinAnimationPopup_State3()
    {
        _winAnimationPopup.StateMachine.SendEvent("state_3");
    }

    /// <summary>
    /// "state_4" is the highest popup index, and the wheel items' screen and type ranges also stop
    /// at 4.
    /// </summary>
    public void WinAnimationPopup_State4()
    {
        _winAnimationPopup.StateMachine.SendEvent("state_4");
    }

    /// <summary>
    /// Each sound component takes only an off/on pair. Calling an On wrapper twice delivers "on"
    /// twice, because nothing here guards against repeats or reads the current state.
    /// </summary>
    public void BackgroundSound_Off()
    {
        _backgroundSound.StateMachine.SendEvent("off");
    }

    public void BackgroundSound_On()
    {
        _backgroundSound.StateMachine.SendEvent("on");
    }

    /// <summary>
    /// The wheel spin sound has its own state machine, separate from _backgroundSound. Switching
    /// one through these wrappers sends no event to the other.
    /// </summary>
    public void WheelSpinSound_Off()
    {
        _wheelSpinSound.StateMachine.SendEvent("off");
    }

    public void WheelSpinSound_On()
    {
        _wheelSpinSound.StateMachine.SendEvent("on");
    }

    #endregion
}
}
