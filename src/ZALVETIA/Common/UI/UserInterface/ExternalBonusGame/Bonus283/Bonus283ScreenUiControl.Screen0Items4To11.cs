/*
 * Gives one public, parameterless method per pairing of a wheel-item field with an event name, and
 * each body only reads that field's StateMachine and calls SendEvent with a fixed string literal.
 * Nothing is stored or returned, so what a call changes is decided by the receiving state machine
 * and its current state. The top-level item fields receive "prize_0" to "prize_3". Their prize_1
 * and prize_2 sub-fields receive "screen_0" to "screen_4", and their prize_3 sub-fields receive
 * "type_0" to "type_4". No method here calls another or checks any state, so any ordering between
 * calls is up to the caller.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
    public partial class Bonus283ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
    {
        /// <summary>
        /// Each method in this run targets the sub-field _screen_0WheelItem_3prize_3 and differs
        /// only in the literal. The digit after Type in the name is the digit in the event, so
        /// Type3 sends "type_3". The field must be assigned before a call, because reading
        /// StateMachine through a null field throws a NullReferenceException.
        /// </summary>
        public void Screen0WheelItem3prize3_Type1() { _screen_0WheelItem_3prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem3prize3_Type2() { _screen_0WheelItem_3prize_3.StateMachine.SendEvent("type_2"); }
        /// <summary>
        /// Renaming a method leaves the event untouched, while editing a literal changes the event
        /// that is sent. Keep the two in step so the name still tells what is sent.
        /// </summary>
        public void Screen0WheelItem3prize3_Type3() { _screen_0WheelItem_3prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem3prize3_Type4() { _screen_0WheelItem_3prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// Item 4 opens a 19-method block that repeats for items 4 through 11. The block has four
        /// prize events on the item itself, then five screen events for prize_1, five for prize_2
        /// and five type events for prize_3. For example, Screen0WheelItem4_Prize2 sends "prize_2"
        /// to _screen_0WheelItem_4.StateMachine.
        /// </summary>
        public void Screen0WheelItem4_Prize0() { _screen_0WheelItem_4.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem4_Prize1() { _screen_0WheelItem_4.StateMachine.SendEvent("prize_1"); }
        public void Screen0WheelItem4_Prize2() { _screen_0WheelItem_4.StateMachine.SendEvent("prize_2"); }
        public void Screen0WheelItem4_Prize3() { _screen_0WheelItem_4.StateMachine.SendEvent("prize_3"); }
        /// <summary>
        /// Only _screen_0WheelItem_4prize_1 is addressed here, and these methods send nothing to
        /// _screen_0WheelItem_4 itself. Any link between the item and its sub-field is left to the
        /// objects behind the two fields.
        /// </summary>
        public void Screen0WheelItem4prize1_Screen0() { _screen_0WheelItem_4prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem4prize1_Screen1() { _screen_0WheelItem_4prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem4prize1_Screen2() { _screen_0WheelItem_4prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem4prize1_Screen3() { _screen_0WheelItem_4prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem4prize1_Screen4() { _screen_0WheelItem_4prize_1.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// These are the same five screen literals as the prize_1 run, aimed at the prize_2
        /// sub-field. Screen0WheelItem4prize2_Screen4 sends "screen_4", the top of the screen range
        /// 0 to 4.
        /// </summary>
        public void Screen0WheelItem4prize2_Screen0() { _screen_0WheelItem_4prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem4prize2_Screen1() { _screen_0WheelItem_4prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem4prize2_Screen2() { _screen_0WheelItem_4prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem4prize2_Screen3() { _screen_0WheelItem_4prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem4prize2_Screen4() { _screen_0WheelItem_4prize_2.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Type events for the prize_3 sub-field span "type_0" to "type_4", five values. For item 4
        /// this run starts at Type0, while item 3's run above starts at Type1.
        /// </summary>
        public void Screen0WheelItem4prize3_Type0() { _screen_0WheelItem_4prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen0WheelItem4prize3_Type1() { _screen_0WheelItem_4prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem4prize3_Type2() { _screen_0WheelItem_4prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen0WheelItem4prize3_Type3() { _screen_0WheelItem_4prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem4prize3_Type4() { _screen_0WheelItem_4prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// Item 5 repeats item 4's layout with every field index raised by one, so
        /// Screen0WheelItem5_Prize0 sends "prize_0" to _screen_0WheelItem_5.StateMachine. Prize
        /// events range over 0 to 3, one value fewer than the screen and type ranges.
        /// </summary>
        public void Screen0WheelItem5_Prize0() { _screen_0WheelItem_5.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem5_Prize1() { _screen_0WheelItem_5.StateMachine.SendEvent("prize_1"); }
        public void Screen0WheelItem5_Prize2() { _screen_0WheelItem_5.StateMachine.SendEvent("prize_2"); }
        public void Screen0WheelItem5_Prize3() { _screen_0WheelItem_5.StateMachine.SendEvent("prize_3"); }
        /// <summary>
        /// Each call returns void and discards whatever SendEvent yields, so a caller cannot tell
        /// from these methods whether the state machine acted on the event.
        /// </summary>
        public void Screen0WheelItem5prize1_Screen0() { _screen_0WheelItem_5prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem5prize1_Screen1() { _screen_0WheelItem_5prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem5prize1_Screen2() { _screen_0WheelItem_5prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem5prize1_Screen3() { _screen_0WheelItem_5prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem5prize1_Screen4() { _screen_0WheelItem_5prize_1.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// The digit after WheelItem_ in a field name picks the item, and the digit after prize_
        /// picks the sub-field. So Screen0WheelItem5prize2_Screen2 sends "screen_2" to
        /// _screen_0WheelItem_5prize_2.
        /// </summary>
        public void Screen0WheelItem5prize2_Screen0() { _screen_0WheelItem_5prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem5prize2_Screen1() { _screen_0WheelItem_5prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem5prize2_Screen2() { _screen_0WheelItem_5prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem5prize2_Screen3() { _screen_0WheelItem_5prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem5prize2_Screen4() { _screen_0WheelItem_5prize_2.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// No argument is taken, so choosing a type at run time means the caller picks one of these
        /// five methods. Type0 through Type4 map one to one onto "type_0" through "type_4".
        /// </summary>
        public void Screen0WheelItem5prize3_Type0() { _screen_0WheelItem_5prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen0WheelItem5prize3_Type1() { _screen_0WheelItem_5prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem5prize3_Type2() { _screen_0WheelItem_5prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen0WheelItem5prize3_Type3() { _screen_0WheelItem_5prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem5prize3_Type4() { _screen_0WheelItem_5prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// Item 6 starts the same 19-method pattern. A call such as Screen0WheelItem6_Prize3 reads
        /// _screen_0WheelItem_6 at call time, so reassigning that field sends later calls to the
        /// new object's state machine.
        /// </summary>
        public void Screen0WheelItem6_Prize0() { _screen_0WheelItem_6.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem6_Prize1() { _screen_0WheelItem_6.StateMachine.SendEvent("prize_1"); }
        public void Screen0WheelItem6_Prize2() { _screen_0WheelItem_6.StateMachine.SendEvent("prize_2"); }
        public void Screen0WheelItem6_Prize3() { _screen_0WheelItem_6.StateMachine.SendEvent("prize_3"); }
        /// <summary>
        /// Calls are independent. Sending "screen_1" and then "screen_3" to
        /// _screen_0WheelItem_6prize_1 makes two separate SendEvent calls, and the effect of the
        /// second depends on the state the first left behind.
        /// </summary>
        public void Screen0WheelItem6prize1_Screen0() { _screen_0WheelItem_6prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem6prize1_Screen1() { _screen_0WheelItem_6prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem6prize1_Screen2() { _screen_0WheelItem_6prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem6prize1_Screen3() { _screen_0WheelItem_6prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem6prize1_Screen4() { _screen_0WheelItem_6prize_1.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Nothing here clamps or validates an index, because each index is fixed inside its method
        /// and only 0 to 4 exist for screens.
        /// </summary>
        public void Screen0WheelItem6prize2_Screen0() { _screen_0WheelItem_6prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem6prize2_Screen1() { _screen_0WheelItem_6prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem6prize2_Screen2() { _screen_0WheelItem_6prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem6prize2_Screen3() { _screen_0WheelItem_6prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem6prize2_Screen4() { _screen_0WheelItem_6prize_2.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// The same literal, such as "type_2", goes to a different object for each item, so one
        /// string does not mean one receiver.
        /// </summary>
        public void Screen0WheelItem6prize3_Type0() { _screen_0WheelItem_6prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen0WheelItem6prize3_Type1() { _screen_0WheelItem_6prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem6prize3_Type2() { _screen_0WheelItem_6prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen0WheelItem6prize3_Type3() { _screen_0WheelItem_6prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem6prize3_Type4() { _screen_0WheelItem_6prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// Item 7 keeps the same order as items 4 to 6: prize methods first, then prize_1 screen,
        /// prize_2 screen and prize_3 type methods.
        /// </summary>
        public void Screen0WheelItem7_Prize0() { _screen_0WheelItem_7.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem7_Prize1() { _screen_0WheelItem_7.StateMachine.SendEvent("prize_1"); }
        public void Screen0WheelItem7_Prize2() { _screen_0WheelItem_7.StateMachine.SendEvent("prize_2"); }
        public void Screen0WheelItem7_Prize3() { _screen_0WheelItem_7.StateMachine.SendEvent("prize_3"); }
        /// <summary>
        /// Calling the same method twice sends the same event twice. This code neither suppresses
        /// duplicates nor remembers the last event sent.
        /// </summary>
        public void Screen0WheelItem7prize1_Screen0() { _screen_0WheelItem_7prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem7prize1_Screen1() { _screen_0WheelItem_7prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem7prize1_Screen2() { _screen_0WheelItem_7prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem7prize1_Screen3() { _screen_0WheelItem_7prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem7prize1_Screen4() { _screen_0WheelItem_7prize_1.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Screen0WheelItem7prize2_Screen0 sends "screen_0", the lowest screen index, to
        /// _screen_0WheelItem_7prize_2.
        /// </summary>
        public void Screen0WheelItem7prize2_Screen0() { _screen_0WheelItem_7prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem7prize2_Screen1() { _screen_0WheelItem_7prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem7prize2_Screen2() { _screen_0WheelItem_7prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem7prize2_Screen3() { _screen_0WheelItem_7prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem7prize2_Screen4() { _screen_0WheelItem_7prize_2.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Type methods for item 7's prize_3 sub-field. Each passes only its event name, so no
        /// payload travels with the event.
        /// </summary>
        public void Screen0WheelItem7prize3_Type0() { _screen_0WheelItem_7prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen0WheelItem7prize3_Type1() { _screen_0WheelItem_7prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem7prize3_Type2() { _screen_0WheelItem_7prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen0WheelItem7prize3_Type3() { _screen_0WheelItem_7prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem7prize3_Type4() { _screen_0WheelItem_7prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// Item 8 follows the same layout. The per-item set is written out by hand, so adding an
        /// event to one family means adding a matching method in every item's block.
        /// </summary>
        public void Screen0WheelItem8_Prize0() { _screen_0WheelItem_8.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem8_Prize1() { _screen_0WheelItem_8.StateMachine.SendEvent("prize_1"); }
        public void Screen0WheelItem8_Prize2() { _screen_0WheelItem_8.StateMachine.SendEvent("prize_2"); }
        public void Screen0WheelItem8_Prize3() { _screen_0WheelItem_8.StateMachine.SendEvent("prize_3"); }
        /// <summary>
        /// Screen0WheelItem8prize1_Screen3 sends "screen_3" to _screen_0WheelItem_8prize_1.
        /// </summary>
        public void Screen0WheelItem8prize1_Screen0() { _screen_0WheelItem_8prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem8prize1_Screen1() { _screen_0WheelItem_8prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem8prize1_Screen2() { _screen_0WheelItem_8prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem8prize1_Screen3() { _screen_0WheelItem_8prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem8prize1_Screen4() { _screen_0WheelItem_8prize_1.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// These methods mirror the prize_1 run literal for literal, and only the receiving field
        /// differs. A wrong field name here would send a valid event to the wrong sub-field, and
        /// nothing in these methods would flag it.
        /// </summary>
        public void Screen0WheelItem8prize2_Screen0() { _screen_0WheelItem_8prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem8prize2_Screen1() { _screen_0WheelItem_8prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem8prize2_Screen2() { _screen_0WheelItem_8prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem8prize2_Screen3() { _screen_0WheelItem_8prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem8prize2_Screen4() { _screen_0WheelItem_8prize_2.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// "type_4" is the highest value sent by any Type method in this code.
        /// </summary>
        public void Screen0WheelItem8prize3_Type0() { _screen_0WheelItem_8prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen0WheelItem8prize3_Type1() { _screen_0WheelItem_8prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem8prize3_Type2() { _screen_0WheelItem_8prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen0WheelItem8prize3_Type3() { _screen_0WheelItem_8prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem8prize3_Type4() { _screen_0WheelItem_8prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// Item 9's prize events go to _screen_0WheelItem_9. For example, Screen0WheelItem9_Prize1
        /// sends "prize_1".
        /// </summary>
        public void Screen0WheelItem9_Prize0() { _screen_0WheelItem_9.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem9_Prize1() { _screen_0WheelItem_9.StateMachine.SendEvent("prize_1"); }
        public void Screen0WheelItem9_Prize2() { _screen_0WheelItem_9.StateMachine.SendEvent("prize_2"); }
        public void Screen0WheelItem9_Prize3() { _screen_0WheelItem_9.StateMachine.SendEvent("prize_3"); }
        /// <summary>
        /// Each body is a single statement with no try block. Any exception from the field access
        /// or from SendEvent reaches the caller unchanged.
        /// </summary>
        public void Screen0WheelItem9prize1_Screen0() { _screen_0WheelItem_9prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem9prize1_Screen1() { _screen_0WheelItem_9prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem9prize1_Screen2() { _screen_0WheelItem_9prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem9prize1_Screen3() { _screen_0WheelItem_9prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem9prize1_Screen4() { _screen_0WheelItem_9prize_1.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Screen events for item 9's prize_2 sub-field, with indexes 0 to 4 in ascending order as
        /// in every screen run.
        /// </summary>
        public void Screen0WheelItem9prize2_Screen0() { _screen_0WheelItem_9prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem9prize2_Screen1() { _screen_0WheelItem_9prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem9prize2_Screen2() { _screen_0WheelItem_9prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem9prize2_Screen3() { _screen_0WheelItem_9prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem9prize2_Screen4() { _screen_0WheelItem_9prize_2.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Type events for item 9's prize_3 sub-field. Type0 here sends "type_0" to
        /// _screen_0WheelItem_9prize_3.
        /// </summary>
        public void Screen0WheelItem9prize3_Type0() { _screen_0WheelItem_9prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen0WheelItem9prize3_Type1() { _screen_0WheelItem_9prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem9prize3_Type2() { _screen_0WheelItem_9prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen0WheelItem9prize3_Type3() { _screen_0WheelItem_9prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem9prize3_Type4() { _screen_0WheelItem_9prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// Two-digit items keep their number whole in field names. Screen0WheelItem10_Prize0 reads
        /// _screen_0WheelItem_10, and the sub-fields are _screen_0WheelItem_10prize_1 to
        /// _screen_0WheelItem_10prize_3.
        /// </summary>
        public void Screen0WheelItem10_Prize0() { _screen_0WheelItem_10.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem10_Prize1() { _screen_0WheelItem_10.StateMachine.SendEvent("prize_1"); }
        public void Screen0WheelItem10_Prize2() { _screen_0WheelItem_10.StateMachine.SendEvent("prize_2"); }
        public void Screen0WheelItem10_Prize3() { _screen_0WheelItem_10.StateMachine.SendEvent("prize_3"); }
        /// <summary>
        /// Screen events for _screen_0WheelItem_10prize_1. Screen1 sends "screen_1".
        /// </summary>
        public void Screen0WheelItem10prize1_Screen0() { _screen_0WheelItem_10prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem10prize1_Screen1() { _screen_0WheelItem_10prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem10prize1_Screen2() { _screen_0WheelItem_10prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem10prize1_Screen3() { _screen_0WheelItem_10prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem10prize1_Screen4() { _screen_0WheelItem_10prize_1.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Screen events for _screen_0WheelItem_10prize_2. These use the same literals as the
        /// prize_1 run above, aimed at a different field.
        /// </summary>
        public void Screen0WheelItem10prize2_Screen0() { _screen_0WheelItem_10prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem10prize2_Screen1() { _screen_0WheelItem_10prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem10prize2_Screen2() { _screen_0WheelItem_10prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem10prize2_Screen3() { _screen_0WheelItem_10prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem10prize2_Screen4() { _screen_0WheelItem_10prize_2.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Type events for _screen_0WheelItem_10prize_3, from "type_0" to "type_4".
        /// </summary>
        public void Screen0WheelItem10prize3_Type0() { _screen_0WheelItem_10prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen0WheelItem10prize3_Type1() { _screen_0WheelItem_10prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem10prize3_Type2() { _screen_0WheelItem_10prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen0WheelItem10prize3_Type3() { _screen_0WheelItem_10prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem10prize3_Type4() { _screen_0WheelItem_10prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// Item 11's prize events go to _screen_0WheelItem_11. This is the last item in this code
        /// with the full 19 methods.
        /// </summary>
        public void Screen0WheelItem11_Prize0() { _screen_0WheelItem_11.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem11_Prize1() { _screen_0WheelItem_11.StateMachine.SendEvent("prize_1"); }
        public void Screen0WheelItem11_Prize2() { _screen_0WheelItem_11.StateMachine.SendEvent("prize_2"); }
        public void Screen0WheelItem11_Prize3() { _screen_0WheelItem_11.StateMachine.SendEvent("prize_3"); }
        /// <summary>
        /// Screen events for _screen_0WheelItem_11prize_1. Screen4 sends "screen_4".
        /// </summary>
        public void Screen0WheelItem11prize1_Screen0() { _screen_0WheelItem_11prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem11prize1_Screen1() { _screen_0WheelItem_11prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem11prize1_Screen2() { _screen_0WheelItem_11prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem11prize1_Screen3() { _screen_0WheelItem_11prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem11prize1_Screen4() { _screen_0WheelItem_11prize_1.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Screen events for _screen_0WheelItem_11prize_2. Each method does one field read and one
        /// SendEvent call.
        /// </summary>
        public void Screen0WheelItem11prize2_Screen0() { _screen_0WheelItem_11prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen0WheelItem11prize2_Screen1() { _screen_0WheelItem_11prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen0WheelItem11prize2_Screen2() { _screen_0WheelItem_11prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen0WheelItem11prize2_Screen3() { _screen_0WheelItem_11prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen0WheelItem11prize2_Screen4() { _screen_0WheelItem_11prize_2.StateMachine.SendEvent("screen_4"); }
        /// <summary>
        /// Type events for _screen_0WheelItem_11prize_3, ending with "type_4" on Type4.
        /// </summary>
        public void Screen0WheelItem11prize3_Type0() { _screen_0WheelItem_11prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen0WheelItem11prize3_Type1() { _screen_0WheelItem_11prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen0WheelItem11prize3_Type2() { _screen_0WheelItem_11prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen0WheelItem11prize3_Type3() { _screen_0WheelItem_11prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen0WheelItem11prize3_Type4() { _screen_0WheelItem_11prize_3.StateMachine.SendEvent("type_4"); }
        /// <summary>
        /// The last two methods target item 12 and cover only "prize_0" and "prize_1".
        /// Screen0WheelItem12_Prize1 sends "prize_1" to _screen_0WheelItem_12.StateMachine.
        /// </summary>
        public void Screen0WheelItem12_Prize0() { _screen_0WheelItem_12.StateMachine.SendEvent("prize_0"); }
        public void Screen0WheelItem12_Prize1() { _screen_0WheelItem_12.StateMachine.SendEvent("prize_1"); }
    }
}
