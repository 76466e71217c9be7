/*
 * Forwards fixed, named events to the state machines of the wheel objects for items 12 to 20 on
 * screen 0 of the Bonus283 popup, with one public method per pair of target field and event. Every
 * method has no parameters and returns nothing, and its body is a single StateMachine.SendEvent
 * call with a string literal. For items 13 to 19, the main _screen_0WheelItem_N object takes
 * prize_0 to prize_3, the prize_1 and prize_2 sub-objects take screen_0 to screen_4, and the
 * prize_3 sub-object takes type_0 to type_4. The methods share only these fields, keep no state of
 * their own and impose no call order. Whether an event is accepted and what it does is left to
 * each object's state machine.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Scene.V3.Content;
using Monosyne.Scene.V3.Extensions;
using Monosyne.Scene.V3.Transform;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
    public partial class Bonus283ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
    {
        /// <summary>
        /// Passes the literal prize_2 to the state machine of item 12's main wheel object. Because
        /// nothing is returned, the caller gets no sign of whether the event caused a transition.
        /// For item 12 the main object's wrappers here are prize_2 and prize_3 only, while items 13
        /// to 20 each have all four, prize_0 to prize_3.
        /// </summary>
        public void Screen0WheelItem12_Prize2()
        {
            _screen_0WheelItem_12.StateMachine.SendEvent("prize_2");
        }

        /// <summary>
        /// Only the event string differs from the prize_2 wrapper above. The string is the sole
        /// link to the state machine's event, so it must be spelled exactly as that machine
        /// expects, and the compiler cannot check it.
        /// </summary>
        public void Screen0WheelItem12_Prize3()
        {
            _screen_0WheelItem_12.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Targets a separate object, _screen_0WheelItem_12prize_1, which has its own state machine
        /// and takes screen_ events rather than prize_ events. Nothing here also notifies
        /// _screen_0WheelItem_12, so if both must change together, the caller sends both events.
        /// </summary>
        public void Screen0WheelItem12prize1_Screen0()
        {
            _screen_0WheelItem_12prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem12prize1_Screen1()
        {
            _screen_0WheelItem_12prize_1.StateMachine.SendEvent("screen_1");
        }

        /// <summary>
        /// Each name maps directly to a target and an event. Screen0WheelItem12prize1_Screen2
        /// splits into the field suffix 12prize_1 and the event screen_2. The same rule holds for
        /// every wrapper in this class, so a caller can pick a method from an item number, a
        /// sub-object and an index.
        /// </summary>
        public void Screen0WheelItem12prize1_Screen2()
        {
            _screen_0WheelItem_12prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem12prize1_Screen3()
        {
            _screen_0WheelItem_12prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem12prize1_Screen4()
        {
            _screen_0WheelItem_12prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 12's second sub-object takes the same five screen_ events as prize_1 but through
        /// its own state machine, so putting prize_1 on screen_3 says nothing about where prize_2
        /// is.
        /// </summary>
        public void Screen0WheelItem12prize2_Screen0()
        {
            _screen_0WheelItem_12prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem12prize2_Screen1()
        {
            _screen_0WheelItem_12prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem12prize2_Screen2()
        {
            _screen_0WheelItem_12prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem12prize2_Screen3()
        {
            _screen_0WheelItem_12prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem12prize2_Screen4()
        {
            _screen_0WheelItem_12prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// The prize_3 sub-object uses another family of events: its wrappers send type_0 to type_4
        /// instead of screen_ names. Copying a screen_ wrapper for this field would send a name
        /// from the wrong family.
        /// </summary>
        public void Screen0WheelItem12prize3_Type0()
        {
            _screen_0WheelItem_12prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem12prize3_Type1()
        {
            _screen_0WheelItem_12prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem12prize3_Type2()
        {
            _screen_0WheelItem_12prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem12prize3_Type3()
        {
            _screen_0WheelItem_12prize_3.StateMachine.SendEvent("type_3");
        }

        /// <summary>
        /// This is the highest index in the type_ family. For every prize_3 sub-object, items 12 to
        /// 19, the wrappers run from type_0 to type_4.
        /// </summary>
        public void Screen0WheelItem12prize3_Type4()
        {
            _screen_0WheelItem_12prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Starts item 13, the first item whose main object has all four prize_ wrappers. Items 13
        /// to 19 each repeat the same layout: prize_0 to prize_3 for the main object, screen_0 to
        /// screen_4 for prize_1 and prize_2, then type_0 to type_4 for prize_3.
        /// </summary>
        public void Screen0WheelItem13_Prize0()
        {
            _screen_0WheelItem_13.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem13_Prize1()
        {
            _screen_0WheelItem_13.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem13_Prize2()
        {
            _screen_0WheelItem_13.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem13_Prize3()
        {
            _screen_0WheelItem_13.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// The field suffix 13prize_1 pairs item 13 with its first sub-object. Writing
        /// _screen_0WheelItem_13 instead would send a screen_ event to the main object, whose
        /// wrappers only use prize_ events.
        /// </summary>
        public void Screen0WheelItem13prize1_Screen0()
        {
            _screen_0WheelItem_13prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem13prize1_Screen1()
        {
            _screen_0WheelItem_13prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem13prize1_Screen2()
        {
            _screen_0WheelItem_13prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem13prize1_Screen3()
        {
            _screen_0WheelItem_13prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem13prize1_Screen4()
        {
            _screen_0WheelItem_13prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Indices start at 0. A caller that wants item 13's second sub-object on its fourth screen
        /// index calls Screen0WheelItem13prize2_Screen3, not Screen4.
        /// </summary>
        public void Screen0WheelItem13prize2_Screen0()
        {
            _screen_0WheelItem_13prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem13prize2_Screen1()
        {
            _screen_0WheelItem_13prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem13prize2_Screen2()
        {
            _screen_0WheelItem_13prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem13prize2_Screen3()
        {
            _screen_0WheelItem_13prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem13prize2_Screen4()
        {
            _screen_0WheelItem_13prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Choosing a type takes one call that sends one event. No wrapper here sends anything to
        /// the sub-object before the new type, so any reset of the previous type is up to its state
        /// machine.
        /// </summary>
        public void Screen0WheelItem13prize3_Type0()
        {
            _screen_0WheelItem_13prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem13prize3_Type1()
        {
            _screen_0WheelItem_13prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem13prize3_Type2()
        {
            _screen_0WheelItem_13prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem13prize3_Type3()
        {
            _screen_0WheelItem_13prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem13prize3_Type4()
        {
            _screen_0WheelItem_13prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Item 14 repeats item 13's layout on its own four fields. These methods share no state
        /// between items, so driving item 14 through them leaves item 13's objects alone.
        /// </summary>
        public void Screen0WheelItem14_Prize0()
        {
            _screen_0WheelItem_14.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem14_Prize1()
        {
            _screen_0WheelItem_14.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem14_Prize2()
        {
            _screen_0WheelItem_14.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem14_Prize3()
        {
            _screen_0WheelItem_14.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Same mapping as for items 12 and 13. Method suffix _Screen0 with field
        /// _screen_0WheelItem_14prize_1 gives the event screen_0 on item 14's first sub-object.
        /// </summary>
        public void Screen0WheelItem14prize1_Screen0()
        {
            _screen_0WheelItem_14prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem14prize1_Screen1()
        {
            _screen_0WheelItem_14prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem14prize1_Screen2()
        {
            _screen_0WheelItem_14prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem14prize1_Screen3()
        {
            _screen_0WheelItem_14prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem14prize1_Screen4()
        {
            _screen_0WheelItem_14prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 14's prize_2 sub-object has its own state machine. Calls to the prize_1 wrappers
        /// above do not reach it through this code.
        /// </summary>
        public void Screen0WheelItem14prize2_Screen0()
        {
            _screen_0WheelItem_14prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem14prize2_Screen1()
        {
            _screen_0WheelItem_14prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem14prize2_Screen2()
        {
            _screen_0WheelItem_14prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem14prize2_Screen3()
        {
            _screen_0WheelItem_14prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem14prize2_Screen4()
        {
            _screen_0WheelItem_14prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 14's type_ wrappers follow the same 0 to 4 range as the other items. A value
        /// outside that range has no wrapper here, so it would need both a new method and an event
        /// the machine accepts.
        /// </summary>
        public void Screen0WheelItem14prize3_Type0()
        {
            _screen_0WheelItem_14prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem14prize3_Type1()
        {
            _screen_0WheelItem_14prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem14prize3_Type2()
        {
            _screen_0WheelItem_14prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem14prize3_Type3()
        {
            _screen_0WheelItem_14prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem14prize3_Type4()
        {
            _screen_0WheelItem_14prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Starts item 15. Calling Screen0WheelItem15_Prize0, for example, sends prize_0 to
        /// _screen_0WheelItem_15 and touches none of the three prize_ sub-objects of the same item.
        /// </summary>
        public void Screen0WheelItem15_Prize0()
        {
            _screen_0WheelItem_15.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem15_Prize1()
        {
            _screen_0WheelItem_15.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem15_Prize2()
        {
            _screen_0WheelItem_15.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem15_Prize3()
        {
            _screen_0WheelItem_15.StateMachine.SendEvent("prize_3");
        }

        public void Screen0WheelItem15prize1_Screen0()
        {
            _screen_0WheelItem_15prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem15prize1_Screen1()
        {
            _screen_0WheelItem_15prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem15prize1_Screen2()
        {
            _screen_0WheelItem_15prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem15prize1_Screen3()
        {
            _screen_0WheelItem_15prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem15prize1_Screen4()
        {
            _screen_0WheelItem_15prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Example: Screen0WheelItem15prize2_Screen4 sends screen_4 to
        /// _screen_0WheelItem_15prize_2. That is the fifth and last screen index, counted from
        /// screen_0.
        /// </summary>
        public void Screen0WheelItem15prize2_Screen0()
        {
            _screen_0WheelItem_15prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem15prize2_Screen1()
        {
            _screen_0WheelItem_15prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem15prize2_Screen2()
        {
            _screen_0WheelItem_15prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem15prize2_Screen3()
        {
            _screen_0WheelItem_15prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem15prize2_Screen4()
        {
            _screen_0WheelItem_15prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 15's prize_3 sub-object takes type_0 to type_4. As with the other items, these
        /// calls send nothing to the prize_1 or prize_2 sub-objects.
        /// </summary>
        public void Screen0WheelItem15prize3_Type0()
        {
            _screen_0WheelItem_15prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem15prize3_Type1()
        {
            _screen_0WheelItem_15prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem15prize3_Type2()
        {
            _screen_0WheelItem_15prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem15prize3_Type3()
        {
            _screen_0WheelItem_15prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem15prize3_Type4()
        {
            _screen_0WheelItem_15prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Starts item 16, laid out like items 13 to 15. Any change to an event name has to be made
        /// in the string literal of each affected wrapper, since there is no shared constant for
        /// these names.
        /// </summary>
        public void Screen0WheelItem16_Prize0()
        {
            _screen_0WheelItem_16.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem16_Prize1()
        {
            _screen_0WheelItem_16.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem16_Prize2()
        {
            _screen_0WheelItem_16.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem16_Prize3()
        {
            _screen_0WheelItem_16.StateMachine.SendEvent("prize_3");
        }

        public void Screen0WheelItem16prize1_Screen0()
        {
            _screen_0WheelItem_16prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem16prize1_Screen1()
        {
            _screen_0WheelItem_16prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem16prize1_Screen2()
        {
            _screen_0WheelItem_16prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem16prize1_Screen3()
        {
            _screen_0WheelItem_16prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem16prize1_Screen4()
        {
            _screen_0WheelItem_16prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 16's second sub-object. Mixing up prize_1 and prize_2 in a field name would send
        /// the event to the other sub-object with no error, because both take the same screen_
        /// events.
        /// </summary>
        public void Screen0WheelItem16prize2_Screen0()
        {
            _screen_0WheelItem_16prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem16prize2_Screen1()
        {
            _screen_0WheelItem_16prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem16prize2_Screen2()
        {
            _screen_0WheelItem_16prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem16prize2_Screen3()
        {
            _screen_0WheelItem_16prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem16prize2_Screen4()
        {
            _screen_0WheelItem_16prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 16's type_ wrappers are the only entry points here to _screen_0WheelItem_16prize_3,
        /// so its state can be changed only by the five type_ events through these methods.
        /// </summary>
        public void Screen0WheelItem16prize3_Type0()
        {
            _screen_0WheelItem_16prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem16prize3_Type1()
        {
            _screen_0WheelItem_16prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem16prize3_Type2()
        {
            _screen_0WheelItem_16prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem16prize3_Type3()
        {
            _screen_0WheelItem_16prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem16prize3_Type4()
        {
            _screen_0WheelItem_16prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Starts item 17. Because the names are generated from the item number,
        /// Screen0WheelItem17_Prize1 reaches _screen_0WheelItem_17, not item 1 or item 7.
        /// </summary>
        public void Screen0WheelItem17_Prize0()
        {
            _screen_0WheelItem_17.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem17_Prize1()
        {
            _screen_0WheelItem_17.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem17_Prize2()
        {
            _screen_0WheelItem_17.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem17_Prize3()
        {
            _screen_0WheelItem_17.StateMachine.SendEvent("prize_3");
        }

        public void Screen0WheelItem17prize1_Screen0()
        {
            _screen_0WheelItem_17prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem17prize1_Screen1()
        {
            _screen_0WheelItem_17prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem17prize1_Screen2()
        {
            _screen_0WheelItem_17prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem17prize1_Screen3()
        {
            _screen_0WheelItem_17prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem17prize1_Screen4()
        {
            _screen_0WheelItem_17prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 17's prize_2 screens follow the usual five-index range. Each call leaves the
        /// prize_1 sub-object's screen as it was.
        /// </summary>
        public void Screen0WheelItem17prize2_Screen0()
        {
            _screen_0WheelItem_17prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem17prize2_Screen1()
        {
            _screen_0WheelItem_17prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem17prize2_Screen2()
        {
            _screen_0WheelItem_17prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem17prize2_Screen3()
        {
            _screen_0WheelItem_17prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem17prize2_Screen4()
        {
            _screen_0WheelItem_17prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 17's type_ family. Sending type_2 twice is two separate SendEvent calls; whether
        /// the second one changes anything depends on the state machine, not on this method.
        /// </summary>
        public void Screen0WheelItem17prize3_Type0()
        {
            _screen_0WheelItem_17prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem17prize3_Type1()
        {
            _screen_0WheelItem_17prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem17prize3_Type2()
        {
            _screen_0WheelItem_17prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem17prize3_Type3()
        {
            _screen_0WheelItem_17prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem17prize3_Type4()
        {
            _screen_0WheelItem_17prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Starts item 18, with the same four main prize_ events as items 13 to 17.
        /// </summary>
        public void Screen0WheelItem18_Prize0()
        {
            _screen_0WheelItem_18.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem18_Prize1()
        {
            _screen_0WheelItem_18.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem18_Prize2()
        {
            _screen_0WheelItem_18.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem18_Prize3()
        {
            _screen_0WheelItem_18.StateMachine.SendEvent("prize_3");
        }

        public void Screen0WheelItem18prize1_Screen0()
        {
            _screen_0WheelItem_18prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem18prize1_Screen1()
        {
            _screen_0WheelItem_18prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem18prize1_Screen2()
        {
            _screen_0WheelItem_18prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem18prize1_Screen3()
        {
            _screen_0WheelItem_18prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem18prize1_Screen4()
        {
            _screen_0WheelItem_18prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 18's prize_2 wrappers. The field names differ from the prize_1 ones above only in
        /// the last digit, so check that digit when adding or editing a wrapper.
        /// </summary>
        public void Screen0WheelItem18prize2_Screen0()
        {
            _screen_0WheelItem_18prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem18prize2_Screen1()
        {
            _screen_0WheelItem_18prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem18prize2_Screen2()
        {
            _screen_0WheelItem_18prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem18prize2_Screen3()
        {
            _screen_0WheelItem_18prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem18prize2_Screen4()
        {
            _screen_0WheelItem_18prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 18's prize_3 sub-object takes type_0 to type_4, like every other prize_3 object in
        /// this class.
        /// </summary>
        public void Screen0WheelItem18prize3_Type0()
        {
            _screen_0WheelItem_18prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem18prize3_Type1()
        {
            _screen_0WheelItem_18prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem18prize3_Type2()
        {
            _screen_0WheelItem_18prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem18prize3_Type3()
        {
            _screen_0WheelItem_18prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem18prize3_Type4()
        {
            _screen_0WheelItem_18prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Starts item 19, the last item with the full layout: four prize_ events, two sets of five
        /// screen_ events, and five type_ events.
        /// </summary>
        public void Screen0WheelItem19_Prize0()
        {
            _screen_0WheelItem_19.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem19_Prize1()
        {
            _screen_0WheelItem_19.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem19_Prize2()
        {
            _screen_0WheelItem_19.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem19_Prize3()
        {
            _screen_0WheelItem_19.StateMachine.SendEvent("prize_3");
        }

        public void Screen0WheelItem19prize1_Screen0()
        {
            _screen_0WheelItem_19prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem19prize1_Screen1()
        {
            _screen_0WheelItem_19prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem19prize1_Screen2()
        {
            _screen_0WheelItem_19prize_1.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem19prize1_Screen3()
        {
            _screen_0WheelItem_19prize_1.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem19prize1_Screen4()
        {
            _screen_0WheelItem_19prize_1.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Example: to show index 1 on item 19's second sub-object, call
        /// Screen0WheelItem19prize2_Screen1, which sends screen_1 to _screen_0WheelItem_19prize_2.
        /// </summary>
        public void Screen0WheelItem19prize2_Screen0()
        {
            _screen_0WheelItem_19prize_2.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem19prize2_Screen1()
        {
            _screen_0WheelItem_19prize_2.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem19prize2_Screen2()
        {
            _screen_0WheelItem_19prize_2.StateMachine.SendEvent("screen_2");
        }

        public void Screen0WheelItem19prize2_Screen3()
        {
            _screen_0WheelItem_19prize_2.StateMachine.SendEvent("screen_3");
        }

        public void Screen0WheelItem19prize2_Screen4()
        {
            _screen_0WheelItem_19prize_2.StateMachine.SendEvent("screen_4");
        }

        /// <summary>
        /// Item 19's type_ wrappers, the last prize_3 sub-object handled in this class.
        /// </summary>
        public void Screen0WheelItem19prize3_Type0()
        {
            _screen_0WheelItem_19prize_3.StateMachine.SendEvent("type_0");
        }

        public void Screen0WheelItem19prize3_Type1()
        {
            _screen_0WheelItem_19prize_3.StateMachine.SendEvent("type_1");
        }

        public void Screen0WheelItem19prize3_Type2()
        {
            _screen_0WheelItem_19prize_3.StateMachine.SendEvent("type_2");
        }

        public void Screen0WheelItem19prize3_Type3()
        {
            _screen_0WheelItem_19prize_3.StateMachine.SendEvent("type_3");
        }

        public void Screen0WheelItem19prize3_Type4()
        {
            _screen_0WheelItem_19prize_3.StateMachine.SendEvent("type_4");
        }

        /// <summary>
        /// Starts item 20. Its main object gets the same prize_0 to prize_3 events as items 13 to
        /// 19, through _screen_0WheelItem_20.
        /// </summary>
        public void Screen0WheelItem20_Prize0()
        {
            _screen_0WheelItem_20.StateMachine.SendEvent("prize_0");
        }

        public void Screen0WheelItem20_Prize1()
        {
            _screen_0WheelItem_20.StateMachine.SendEvent("prize_1");
        }

        public void Screen0WheelItem20_Prize2()
        {
            _screen_0WheelItem_20.StateMachine.SendEvent("prize_2");
        }

        public void Screen0WheelItem20_Prize3()
        {
            _screen_0WheelItem_20.StateMachine.SendEvent("prize_3");
        }

        /// <summary>
        /// Item 20's first sub-object takes screen_ events. Here its wrappers run from screen_0 to
        /// screen_3.
        /// </summary>
        public void Screen0WheelItem20prize1_Screen0()
        {
            _screen_0WheelItem_20prize_1.StateMachine.SendEvent("screen_0");
        }

        public void Screen0WheelItem20prize1_Screen1()
        {
            _screen_0WheelItem_20prize_1.StateMachine.SendEvent("screen_1");
        }

        public void Screen0WheelItem20prize1_Screen2()
        {
            _screen_0WheelItem_20prize_1.StateMachine.SendEvent("screen_2");
        }

        /// <summary>
        /// This is the last wrapper of this class: item 20's first sub-object on screen_3.
        /// Together, the item 20 wrappers here cover the main object's prize_ events and prize_1's
        /// screen_0 to screen_3.
        /// </summary>
        public void Screen0WheelItem20prize1_Screen3()
        {
            _screen_0WheelItem_20prize_1.StateMachine.SendEvent("screen_3");
        }
    }
}
