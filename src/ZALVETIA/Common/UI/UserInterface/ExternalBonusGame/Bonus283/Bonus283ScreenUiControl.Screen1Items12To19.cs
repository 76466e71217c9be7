/*
 * Each public one-line method forwards one fixed event name to the StateMachine of one element on
 * screen 1, so callers can switch that element's look without knowing any event strings. Events
 * come in three families. An item's own field takes prize_0 to prize_3. Its prize_1 and prize_2
 * sub-elements take screen_0 to screen_4. Its prize_3 sub-element takes type_0 to type_4. The
 * methods keep no state, impose no call order and each touch exactly one field, so any resulting
 * state lives only inside that element's StateMachine.
 */
using ContentSystem;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Migration.V3;
using Monosyne.Scene.Common;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
    public partial class Bonus283ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
    {
        /// <summary>
        /// Method names mirror the field with its underscores removed, so
        /// _screen_1WheelItem_12prize_1 becomes Screen1WheelItem12prize1. The numeric suffix maps
        /// straight into the event: Screen3 sends "screen_3". The event is a string literal that
        /// the compiler cannot check, so if the event names the element's state machine expects
        /// ever change, these literals must change with them.
        /// </summary>
        public void Screen1WheelItem12prize1_Screen0() { _screen_1WheelItem_12prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem12prize1_Screen1() { _screen_1WheelItem_12prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem12prize1_Screen2() { _screen_1WheelItem_12prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem12prize1_Screen3() { _screen_1WheelItem_12prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem12prize1_Screen4() { _screen_1WheelItem_12prize_1.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// prize_2 takes the same five screen events as prize_1 but through its own StateMachine.
        /// Calling Screen1WheelItem12prize2_Screen4 therefore leaves item 12's prize_1 element
        /// wherever it was.
        /// </summary>
        public void Screen1WheelItem12prize2_Screen0() { _screen_1WheelItem_12prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem12prize2_Screen1() { _screen_1WheelItem_12prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem12prize2_Screen2() { _screen_1WheelItem_12prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem12prize2_Screen3() { _screen_1WheelItem_12prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem12prize2_Screen4() { _screen_1WheelItem_12prize_2.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// The third prize sub-element is driven by type_N events rather than screen_N, from type_0
        /// to type_4. Each method is bound to one element and one string, so these methods give no
        /// way to send a screen event to this element.
        /// </summary>
        public void Screen1WheelItem12prize3_Type0() { _screen_1WheelItem_12prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen1WheelItem12prize3_Type1() { _screen_1WheelItem_12prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen1WheelItem12prize3_Type2() { _screen_1WheelItem_12prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen1WheelItem12prize3_Type3() { _screen_1WheelItem_12prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen1WheelItem12prize3_Type4() { _screen_1WheelItem_12prize_3.StateMachine.SendEvent("type_4"); }

        /// <summary>
        /// These methods address the item's own state machine rather than a sub-element, and there
        /// are only four events, prize_0 through prize_3, against five in the sub-element groups.
        /// For example, Screen1WheelItem13_Prize2 sends "prize_2" to _screen_1WheelItem_13.
        /// </summary>
        public void Screen1WheelItem13_Prize0() { _screen_1WheelItem_13.StateMachine.SendEvent("prize_0"); }
        public void Screen1WheelItem13_Prize1() { _screen_1WheelItem_13.StateMachine.SendEvent("prize_1"); }
        public void Screen1WheelItem13_Prize2() { _screen_1WheelItem_13.StateMachine.SendEvent("prize_2"); }
        public void Screen1WheelItem13_Prize3() { _screen_1WheelItem_13.StateMachine.SendEvent("prize_3"); }

        /// <summary>
        /// The methods return void, so nothing about the transition an event causes comes back to
        /// the caller. Any outcome has to be read from the element's StateMachine itself.
        /// </summary>
        public void Screen1WheelItem13prize1_Screen0() { _screen_1WheelItem_13prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem13prize1_Screen1() { _screen_1WheelItem_13prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem13prize1_Screen2() { _screen_1WheelItem_13prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem13prize1_Screen3() { _screen_1WheelItem_13prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem13prize1_Screen4() { _screen_1WheelItem_13prize_1.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Nothing here checks the fields. Each body dereferences the field and then its
        /// StateMachine directly, so both must be in place before any of these methods is called.
        /// </summary>
        public void Screen1WheelItem13prize2_Screen0() { _screen_1WheelItem_13prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem13prize2_Screen1() { _screen_1WheelItem_13prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem13prize2_Screen2() { _screen_1WheelItem_13prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem13prize2_Screen3() { _screen_1WheelItem_13prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem13prize2_Screen4() { _screen_1WheelItem_13prize_2.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Type4 is the highest type event. The index in the method name and in the string match in
        /// every method, so "type_2" is sent only by a method ending in Type2.
        /// </summary>
        public void Screen1WheelItem13prize3_Type0() { _screen_1WheelItem_13prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen1WheelItem13prize3_Type1() { _screen_1WheelItem_13prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen1WheelItem13prize3_Type2() { _screen_1WheelItem_13prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen1WheelItem13prize3_Type3() { _screen_1WheelItem_13prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen1WheelItem13prize3_Type4() { _screen_1WheelItem_13prize_3.StateMachine.SendEvent("type_4"); }

        /// <summary>
        /// A prize index is chosen by picking which of these four methods to call. No method here
        /// takes the index as a number, so a caller holding an int has to branch to the matching
        /// name.
        /// </summary>
        public void Screen1WheelItem14_Prize0() { _screen_1WheelItem_14.StateMachine.SendEvent("prize_0"); }
        public void Screen1WheelItem14_Prize1() { _screen_1WheelItem_14.StateMachine.SendEvent("prize_1"); }
        public void Screen1WheelItem14_Prize2() { _screen_1WheelItem_14.StateMachine.SendEvent("prize_2"); }
        public void Screen1WheelItem14_Prize3() { _screen_1WheelItem_14.StateMachine.SendEvent("prize_3"); }

        /// <summary>
        /// Item 14's prize_1 group repeats the screen_0 to screen_4 pattern. The screen number
        /// travels only inside the event string, since SendEvent is given that single argument.
        /// </summary>
        public void Screen1WheelItem14prize1_Screen0() { _screen_1WheelItem_14prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem14prize1_Screen1() { _screen_1WheelItem_14prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem14prize1_Screen2() { _screen_1WheelItem_14prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem14prize1_Screen3() { _screen_1WheelItem_14prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem14prize1_Screen4() { _screen_1WheelItem_14prize_1.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// This code has no guard against sending the same event twice in a row. What a repeated
        /// event does is up to the state machine.
        /// </summary>
        public void Screen1WheelItem14prize2_Screen0() { _screen_1WheelItem_14prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem14prize2_Screen1() { _screen_1WheelItem_14prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem14prize2_Screen2() { _screen_1WheelItem_14prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem14prize2_Screen3() { _screen_1WheelItem_14prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem14prize2_Screen4() { _screen_1WheelItem_14prize_2.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Screen1WheelItem14prize3_Type1 sends "type_1" to _screen_1WheelItem_14prize_3 and to no
        /// other element.
        /// </summary>
        public void Screen1WheelItem14prize3_Type0() { _screen_1WheelItem_14prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen1WheelItem14prize3_Type1() { _screen_1WheelItem_14prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen1WheelItem14prize3_Type2() { _screen_1WheelItem_14prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen1WheelItem14prize3_Type3() { _screen_1WheelItem_14prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen1WheelItem14prize3_Type4() { _screen_1WheelItem_14prize_3.StateMachine.SendEvent("type_4"); }

        /// <summary>
        /// The item number appears twice in each body, once in the method name and once in the
        /// field name. When a block is copied for another item, both must change, or the new method
        /// will drive the old item's element.
        /// </summary>
        public void Screen1WheelItem15_Prize0() { _screen_1WheelItem_15.StateMachine.SendEvent("prize_0"); }
        public void Screen1WheelItem15_Prize1() { _screen_1WheelItem_15.StateMachine.SendEvent("prize_1"); }
        public void Screen1WheelItem15_Prize2() { _screen_1WheelItem_15.StateMachine.SendEvent("prize_2"); }
        public void Screen1WheelItem15_Prize3() { _screen_1WheelItem_15.StateMachine.SendEvent("prize_3"); }

        /// <summary>
        /// Across items, the methods differ only in the field they address. The event strings sent
        /// for item 15 are identical to those sent for items 13 and 14.
        /// </summary>
        public void Screen1WheelItem15prize1_Screen0() { _screen_1WheelItem_15prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem15prize1_Screen1() { _screen_1WheelItem_15prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem15prize1_Screen2() { _screen_1WheelItem_15prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem15prize1_Screen3() { _screen_1WheelItem_15prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem15prize1_Screen4() { _screen_1WheelItem_15prize_1.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// A caller that wants prize_1 and prize_2 of item 15 on the same screen must make two
        /// calls, one per sub-element, because no method here sends to both.
        /// </summary>
        public void Screen1WheelItem15prize2_Screen0() { _screen_1WheelItem_15prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem15prize2_Screen1() { _screen_1WheelItem_15prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem15prize2_Screen2() { _screen_1WheelItem_15prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem15prize2_Screen3() { _screen_1WheelItem_15prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem15prize2_Screen4() { _screen_1WheelItem_15prize_2.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Item 15's type group uses the same type_0 to type_4 strings on
        /// _screen_1WheelItem_15prize_3.
        /// </summary>
        public void Screen1WheelItem15prize3_Type0() { _screen_1WheelItem_15prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen1WheelItem15prize3_Type1() { _screen_1WheelItem_15prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen1WheelItem15prize3_Type2() { _screen_1WheelItem_15prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen1WheelItem15prize3_Type3() { _screen_1WheelItem_15prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen1WheelItem15prize3_Type4() { _screen_1WheelItem_15prize_3.StateMachine.SendEvent("type_4"); }

        /// <summary>
        /// Item 16's four prize events go to _screen_1WheelItem_16. As with the other items,
        /// prize_0 is the lowest event name used and prize_3 the highest.
        /// </summary>
        public void Screen1WheelItem16_Prize0() { _screen_1WheelItem_16.StateMachine.SendEvent("prize_0"); }
        public void Screen1WheelItem16_Prize1() { _screen_1WheelItem_16.StateMachine.SendEvent("prize_1"); }
        public void Screen1WheelItem16_Prize2() { _screen_1WheelItem_16.StateMachine.SendEvent("prize_2"); }
        public void Screen1WheelItem16_Prize3() { _screen_1WheelItem_16.StateMachine.SendEvent("prize_3"); }

        /// <summary>
        /// Trace: Screen1WheelItem16prize1_Screen0 reads _screen_1WheelItem_16prize_1, takes its
        /// StateMachine and passes "screen_0". No other field or member of this class is read or
        /// written.
        /// </summary>
        public void Screen1WheelItem16prize1_Screen0() { _screen_1WheelItem_16prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem16prize1_Screen1() { _screen_1WheelItem_16prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem16prize1_Screen2() { _screen_1WheelItem_16prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem16prize1_Screen3() { _screen_1WheelItem_16prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem16prize1_Screen4() { _screen_1WheelItem_16prize_1.StateMachine.SendEvent("screen_4"); }

        public void Screen1WheelItem16prize2_Screen0() { _screen_1WheelItem_16prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem16prize2_Screen1() { _screen_1WheelItem_16prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem16prize2_Screen2() { _screen_1WheelItem_16prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem16prize2_Screen3() { _screen_1WheelItem_16prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem16prize2_Screen4() { _screen_1WheelItem_16prize_2.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Of an item's three sub-elements, prize_3 is the only one these methods drive with the
        /// type family.
        /// </summary>
        public void Screen1WheelItem16prize3_Type0() { _screen_1WheelItem_16prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen1WheelItem16prize3_Type1() { _screen_1WheelItem_16prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen1WheelItem16prize3_Type2() { _screen_1WheelItem_16prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen1WheelItem16prize3_Type3() { _screen_1WheelItem_16prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen1WheelItem16prize3_Type4() { _screen_1WheelItem_16prize_3.StateMachine.SendEvent("type_4"); }

        /// <summary>
        /// Calls for different items are independent, so items 16 and 17 can be updated in either
        /// order. Nothing in these methods ties one item's state to another's.
        /// </summary>
        public void Screen1WheelItem17_Prize0() { _screen_1WheelItem_17.StateMachine.SendEvent("prize_0"); }
        public void Screen1WheelItem17_Prize1() { _screen_1WheelItem_17.StateMachine.SendEvent("prize_1"); }
        public void Screen1WheelItem17_Prize2() { _screen_1WheelItem_17.StateMachine.SendEvent("prize_2"); }
        public void Screen1WheelItem17_Prize3() { _screen_1WheelItem_17.StateMachine.SendEvent("prize_3"); }

        public void Screen1WheelItem17prize1_Screen0() { _screen_1WheelItem_17prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem17prize1_Screen1() { _screen_1WheelItem_17prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem17prize1_Screen2() { _screen_1WheelItem_17prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem17prize1_Screen3() { _screen_1WheelItem_17prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem17prize1_Screen4() { _screen_1WheelItem_17prize_1.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Within one item, prize_1 and prize_2 can sit at different screen numbers because they
        /// receive separate events. For example, prize_1 can be sent screen_1 while prize_2 is sent
        /// screen_4.
        /// </summary>
        public void Screen1WheelItem17prize2_Screen0() { _screen_1WheelItem_17prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem17prize2_Screen1() { _screen_1WheelItem_17prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem17prize2_Screen2() { _screen_1WheelItem_17prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem17prize2_Screen3() { _screen_1WheelItem_17prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem17prize2_Screen4() { _screen_1WheelItem_17prize_2.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// For item 17 the type family again runs from type_0 to type_4, and each call reaches only
        /// _screen_1WheelItem_17prize_3.
        /// </summary>
        public void Screen1WheelItem17prize3_Type0() { _screen_1WheelItem_17prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen1WheelItem17prize3_Type1() { _screen_1WheelItem_17prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen1WheelItem17prize3_Type2() { _screen_1WheelItem_17prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen1WheelItem17prize3_Type3() { _screen_1WheelItem_17prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen1WheelItem17prize3_Type4() { _screen_1WheelItem_17prize_3.StateMachine.SendEvent("type_4"); }

        /// <summary>
        /// These methods keep the state machine and its event strings out of the caller's view. A
        /// caller needs only this instance and the chosen method name.
        /// </summary>
        public void Screen1WheelItem18_Prize0() { _screen_1WheelItem_18.StateMachine.SendEvent("prize_0"); }
        public void Screen1WheelItem18_Prize1() { _screen_1WheelItem_18.StateMachine.SendEvent("prize_1"); }
        public void Screen1WheelItem18_Prize2() { _screen_1WheelItem_18.StateMachine.SendEvent("prize_2"); }
        public void Screen1WheelItem18_Prize3() { _screen_1WheelItem_18.StateMachine.SendEvent("prize_3"); }

        public void Screen1WheelItem18prize1_Screen0() { _screen_1WheelItem_18prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem18prize1_Screen1() { _screen_1WheelItem_18prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem18prize1_Screen2() { _screen_1WheelItem_18prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem18prize1_Screen3() { _screen_1WheelItem_18prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem18prize1_Screen4() { _screen_1WheelItem_18prize_1.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Screen numbers run from 0 to 4 in every screen group, and no method in this set sends a
        /// screen_5 event.
        /// </summary>
        public void Screen1WheelItem18prize2_Screen0() { _screen_1WheelItem_18prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem18prize2_Screen1() { _screen_1WheelItem_18prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem18prize2_Screen2() { _screen_1WheelItem_18prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem18prize2_Screen3() { _screen_1WheelItem_18prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem18prize2_Screen4() { _screen_1WheelItem_18prize_2.StateMachine.SendEvent("screen_4"); }

        public void Screen1WheelItem18prize3_Type0() { _screen_1WheelItem_18prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen1WheelItem18prize3_Type1() { _screen_1WheelItem_18prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen1WheelItem18prize3_Type2() { _screen_1WheelItem_18prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen1WheelItem18prize3_Type3() { _screen_1WheelItem_18prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen1WheelItem18prize3_Type4() { _screen_1WheelItem_18prize_3.StateMachine.SendEvent("type_4"); }

        /// <summary>
        /// Item 19 has the same four prize events, sent to _screen_1WheelItem_19.
        /// </summary>
        public void Screen1WheelItem19_Prize0() { _screen_1WheelItem_19.StateMachine.SendEvent("prize_0"); }
        public void Screen1WheelItem19_Prize1() { _screen_1WheelItem_19.StateMachine.SendEvent("prize_1"); }
        public void Screen1WheelItem19_Prize2() { _screen_1WheelItem_19.StateMachine.SendEvent("prize_2"); }
        public void Screen1WheelItem19_Prize3() { _screen_1WheelItem_19.StateMachine.SendEvent("prize_3"); }

        public void Screen1WheelItem19prize1_Screen0() { _screen_1WheelItem_19prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem19prize1_Screen1() { _screen_1WheelItem_19prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem19prize1_Screen2() { _screen_1WheelItem_19prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem19prize1_Screen3() { _screen_1WheelItem_19prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem19prize1_Screen4() { _screen_1WheelItem_19prize_1.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Item 19's prize_2 screen events reach only _screen_1WheelItem_19prize_2, so its prize_1
        /// sibling keeps whatever screen it was last sent.
        /// </summary>
        public void Screen1WheelItem19prize2_Screen0() { _screen_1WheelItem_19prize_2.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem19prize2_Screen1() { _screen_1WheelItem_19prize_2.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem19prize2_Screen2() { _screen_1WheelItem_19prize_2.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem19prize2_Screen3() { _screen_1WheelItem_19prize_2.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem19prize2_Screen4() { _screen_1WheelItem_19prize_2.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Screen1WheelItem19prize3_Type3 sends "type_3" to _screen_1WheelItem_19prize_3, following
        /// the same pattern as every other type method.
        /// </summary>
        public void Screen1WheelItem19prize3_Type0() { _screen_1WheelItem_19prize_3.StateMachine.SendEvent("type_0"); }
        public void Screen1WheelItem19prize3_Type1() { _screen_1WheelItem_19prize_3.StateMachine.SendEvent("type_1"); }
        public void Screen1WheelItem19prize3_Type2() { _screen_1WheelItem_19prize_3.StateMachine.SendEvent("type_2"); }
        public void Screen1WheelItem19prize3_Type3() { _screen_1WheelItem_19prize_3.StateMachine.SendEvent("type_3"); }
        public void Screen1WheelItem19prize3_Type4() { _screen_1WheelItem_19prize_3.StateMachine.SendEvent("type_4"); }

        /// <summary>
        /// Item 20 uses the same four-event prize pattern on _screen_1WheelItem_20, with only the
        /// number in the names changed.
        /// </summary>
        public void Screen1WheelItem20_Prize0() { _screen_1WheelItem_20.StateMachine.SendEvent("prize_0"); }
        public void Screen1WheelItem20_Prize1() { _screen_1WheelItem_20.StateMachine.SendEvent("prize_1"); }
        public void Screen1WheelItem20_Prize2() { _screen_1WheelItem_20.StateMachine.SendEvent("prize_2"); }
        public void Screen1WheelItem20_Prize3() { _screen_1WheelItem_20.StateMachine.SendEvent("prize_3"); }

        /// <summary>
        /// Item 20's prize_1 sub-element gets the full set of screen events, screen_0 to screen_4.
        /// </summary>
        public void Screen1WheelItem20prize1_Screen0() { _screen_1WheelItem_20prize_1.StateMachine.SendEvent("screen_0"); }
        public void Screen1WheelItem20prize1_Screen1() { _screen_1WheelItem_20prize_1.StateMachine.SendEvent("screen_1"); }
        public void Screen1WheelItem20prize1_Screen2() { _screen_1WheelItem_20prize_1.StateMachine.SendEvent("screen_2"); }
        public void Screen1WheelItem20prize1_Screen3() { _screen_1WheelItem_20prize_1.StateMachine.SendEvent("screen_3"); }
        public void Screen1WheelItem20prize1_Screen4() { _screen_1WheelItem_20prize_1.StateMachine.SendEvent("screen_4"); }

        /// <summary>
        /// Screen1WheelItem20prize2_Screen0 sends "screen_0" to _screen_1WheelItem_20prize_2, the
        /// same event Screen1WheelItem20prize1_Screen0 sends to its own element.
        /// </summary>
        public void Screen1WheelItem20prize2_Screen0() { _screen_1WheelItem_20prize_2.StateMachine.SendEvent("screen_0"); }
    }
}
