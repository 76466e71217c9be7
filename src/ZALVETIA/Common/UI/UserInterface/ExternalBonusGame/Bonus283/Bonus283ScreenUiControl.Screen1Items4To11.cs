/*
 * Gives the bonus screen one parameterless public method per state-machine event for a set of
 * screen-1 wheel item elements, so callers can trigger a named event without knowing the event
 * string. Each method reads one field's StateMachine and passes it a fixed string literal through
 * SendEvent. Nothing is returned, and the methods keep no state of their own. The per-element
 * state lives in the machines, so in this code a call on one field does not touch any other field.
 * The order of calls is left entirely to the caller.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
    public partial class Bonus283ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>,
        IExternalBonusGameScreen
    {
        /// <summary>
        /// Both type events here go to the same field, _screen_1WheelItem_3prize_3, so only the
        /// literal differs. The suffix TypeN maps to the literal type_N. Renaming a method leaves
        /// its event unchanged, while editing the literal changes which event the machine receives.
        /// </summary>
        public void Screen1WheelItem3prize3_Type3() => _screen_1WheelItem_3prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem3prize3_Type4() => _screen_1WheelItem_3prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// Prize events go to the item's own field rather than to one of its prize sub-fields:
        /// PrizeN sends prize_N for N from 0 to 3, so item 4 has four of them. Every method here is
        /// a one-line expression body returning void, so the call itself does not tell the caller
        /// whether the machine acted on the event.
        /// </summary>
        public void Screen1WheelItem4_Prize0() => _screen_1WheelItem_4.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem4_Prize1() => _screen_1WheelItem_4.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem4_Prize2() => _screen_1WheelItem_4.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem4_Prize3() => _screen_1WheelItem_4.StateMachine.SendEvent("prize_3");
        /// <summary>
        /// The prize_1 sub-field takes screen events, mapping ScreenN to screen_N for N from 0 to
        /// 4. For example, Screen1WheelItem4prize1_Screen2 reads
        /// _screen_1WheelItem_4prize_1.StateMachine and sends screen_2. No null check is made, so
        /// the field and its StateMachine must be set before any of these are called.
        /// </summary>
        public void Screen1WheelItem4prize1_Screen0() => _screen_1WheelItem_4prize_1.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem4prize1_Screen1() => _screen_1WheelItem_4prize_1.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem4prize1_Screen2() => _screen_1WheelItem_4prize_1.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem4prize1_Screen3() => _screen_1WheelItem_4prize_1.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem4prize1_Screen4() => _screen_1WheelItem_4prize_1.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// The prize_2 sub-field gets the same five screen events as prize_1 but on its own field.
        /// Screen1WheelItem4prize2_Screen0 and Screen1WheelItem4prize1_Screen0 therefore send the
        /// same string to two different machines.
        /// </summary>
        public void Screen1WheelItem4prize2_Screen0() => _screen_1WheelItem_4prize_2.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem4prize2_Screen1() => _screen_1WheelItem_4prize_2.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem4prize2_Screen2() => _screen_1WheelItem_4prize_2.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem4prize2_Screen3() => _screen_1WheelItem_4prize_2.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem4prize2_Screen4() => _screen_1WheelItem_4prize_2.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// The prize_3 sub-field takes type events instead of screen events, mapping TypeN to
        /// type_N for N from 0 to 4. Methods on prize_3 sub-fields are the only ones here whose
        /// literal starts with type_.
        /// </summary>
        public void Screen1WheelItem4prize3_Type0() => _screen_1WheelItem_4prize_3.StateMachine.SendEvent("type_0");
        public void Screen1WheelItem4prize3_Type1() => _screen_1WheelItem_4prize_3.StateMachine.SendEvent("type_1");
        public void Screen1WheelItem4prize3_Type2() => _screen_1WheelItem_4prize_3.StateMachine.SendEvent("type_2");
        public void Screen1WheelItem4prize3_Type3() => _screen_1WheelItem_4prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem4prize3_Type4() => _screen_1WheelItem_4prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// Item 5 repeats item 4's layout: four prize events on the item field, five screen events
        /// on each of prize_1 and prize_2, and five type events on prize_3, nineteen methods per
        /// item in all. The literals carry no item number, so a copied block keeps them unchanged
        /// and only the digits in the field and method names change.
        /// </summary>
        public void Screen1WheelItem5_Prize0() => _screen_1WheelItem_5.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem5_Prize1() => _screen_1WheelItem_5.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem5_Prize2() => _screen_1WheelItem_5.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem5_Prize3() => _screen_1WheelItem_5.StateMachine.SendEvent("prize_3");
        /// <summary>
        /// Screen1WheelItem5prize1_Screen4 sends screen_4, the highest screen index that any method
        /// here sends. Screen indices run 0 to 4 for every prize_1 and prize_2 element.
        /// </summary>
        public void Screen1WheelItem5prize1_Screen0() => _screen_1WheelItem_5prize_1.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem5prize1_Screen1() => _screen_1WheelItem_5prize_1.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem5prize1_Screen2() => _screen_1WheelItem_5prize_1.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem5prize1_Screen3() => _screen_1WheelItem_5prize_1.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem5prize1_Screen4() => _screen_1WheelItem_5prize_1.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// Calling the same method twice sends its event twice, because nothing here guards against
        /// repeats. Whether a repeated event changes anything depends on the machine held by
        /// _screen_1WheelItem_5prize_2, not on this code.
        /// </summary>
        public void Screen1WheelItem5prize2_Screen0() => _screen_1WheelItem_5prize_2.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem5prize2_Screen1() => _screen_1WheelItem_5prize_2.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem5prize2_Screen2() => _screen_1WheelItem_5prize_2.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem5prize2_Screen3() => _screen_1WheelItem_5prize_2.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem5prize2_Screen4() => _screen_1WheelItem_5prize_2.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// Trace: Screen1WheelItem5prize3_Type1 reads _screen_1WheelItem_5prize_3, takes its
        /// StateMachine and passes type_1, where the 1 matches the Type1 suffix.
        /// </summary>
        public void Screen1WheelItem5prize3_Type0() => _screen_1WheelItem_5prize_3.StateMachine.SendEvent("type_0");
        public void Screen1WheelItem5prize3_Type1() => _screen_1WheelItem_5prize_3.StateMachine.SendEvent("type_1");
        public void Screen1WheelItem5prize3_Type2() => _screen_1WheelItem_5prize_3.StateMachine.SendEvent("type_2");
        public void Screen1WheelItem5prize3_Type3() => _screen_1WheelItem_5prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem5prize3_Type4() => _screen_1WheelItem_5prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// For item 6 the prize events mirror those of items 4 and 5. Screen1WheelItem6_Prize0
        /// sends prize_0 to _screen_1WheelItem_6, not to any of its prize_N sub-fields.
        /// </summary>
        public void Screen1WheelItem6_Prize0() => _screen_1WheelItem_6.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem6_Prize1() => _screen_1WheelItem_6.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem6_Prize2() => _screen_1WheelItem_6.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem6_Prize3() => _screen_1WheelItem_6.StateMachine.SendEvent("prize_3");
        /// <summary>
        /// When copying these lines, the compiler checks only that the named field exists, not that
        /// the digit in the field matches the digit in the method name. A mismatched digit would
        /// still compile and would send a valid event string to another item's element.
        /// </summary>
        public void Screen1WheelItem6prize1_Screen0() => _screen_1WheelItem_6prize_1.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem6prize1_Screen1() => _screen_1WheelItem_6prize_1.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem6prize1_Screen2() => _screen_1WheelItem_6prize_1.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem6prize1_Screen3() => _screen_1WheelItem_6prize_1.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem6prize1_Screen4() => _screen_1WheelItem_6prize_1.StateMachine.SendEvent("screen_4");
        public void Screen1WheelItem6prize2_Screen0() => _screen_1WheelItem_6prize_2.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem6prize2_Screen1() => _screen_1WheelItem_6prize_2.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem6prize2_Screen2() => _screen_1WheelItem_6prize_2.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem6prize2_Screen3() => _screen_1WheelItem_6prize_2.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem6prize2_Screen4() => _screen_1WheelItem_6prize_2.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// Type events on item 6's prize_3 element. The five methods differ only in the literal,
        /// from type_0 to type_4.
        /// </summary>
        public void Screen1WheelItem6prize3_Type0() => _screen_1WheelItem_6prize_3.StateMachine.SendEvent("type_0");
        public void Screen1WheelItem6prize3_Type1() => _screen_1WheelItem_6prize_3.StateMachine.SendEvent("type_1");
        public void Screen1WheelItem6prize3_Type2() => _screen_1WheelItem_6prize_3.StateMachine.SendEvent("type_2");
        public void Screen1WheelItem6prize3_Type3() => _screen_1WheelItem_6prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem6prize3_Type4() => _screen_1WheelItem_6prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// The item 7 block sends the same prize_0 to prize_3 strings as every other item, so the
        /// field, not the string, decides which element reacts.
        /// </summary>
        public void Screen1WheelItem7_Prize0() => _screen_1WheelItem_7.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem7_Prize1() => _screen_1WheelItem_7.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem7_Prize2() => _screen_1WheelItem_7.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem7_Prize3() => _screen_1WheelItem_7.StateMachine.SendEvent("prize_3");
        public void Screen1WheelItem7prize1_Screen0() => _screen_1WheelItem_7prize_1.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem7prize1_Screen1() => _screen_1WheelItem_7prize_1.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem7prize1_Screen2() => _screen_1WheelItem_7prize_1.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem7prize1_Screen3() => _screen_1WheelItem_7prize_1.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem7prize1_Screen4() => _screen_1WheelItem_7prize_1.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// Screen1WheelItem7prize2_Screen3 sends screen_3 to _screen_1WheelItem_7prize_2 only. Item
        /// 7's prize_1 element is not touched by this call.
        /// </summary>
        public void Screen1WheelItem7prize2_Screen0() => _screen_1WheelItem_7prize_2.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem7prize2_Screen1() => _screen_1WheelItem_7prize_2.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem7prize2_Screen2() => _screen_1WheelItem_7prize_2.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem7prize2_Screen3() => _screen_1WheelItem_7prize_2.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem7prize2_Screen4() => _screen_1WheelItem_7prize_2.StateMachine.SendEvent("screen_4");
        public void Screen1WheelItem7prize3_Type0() => _screen_1WheelItem_7prize_3.StateMachine.SendEvent("type_0");
        public void Screen1WheelItem7prize3_Type1() => _screen_1WheelItem_7prize_3.StateMachine.SendEvent("type_1");
        public void Screen1WheelItem7prize3_Type2() => _screen_1WheelItem_7prize_3.StateMachine.SendEvent("type_2");
        public void Screen1WheelItem7prize3_Type3() => _screen_1WheelItem_7prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem7prize3_Type4() => _screen_1WheelItem_7prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// Item 8 follows the same nineteen-method layout. The public methods give callers fixed
        /// entry points, so a caller picks an event by choosing a method name rather than by
        /// building a string.
        /// </summary>
        public void Screen1WheelItem8_Prize0() => _screen_1WheelItem_8.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem8_Prize1() => _screen_1WheelItem_8.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem8_Prize2() => _screen_1WheelItem_8.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem8_Prize3() => _screen_1WheelItem_8.StateMachine.SendEvent("prize_3");
        public void Screen1WheelItem8prize1_Screen0() => _screen_1WheelItem_8prize_1.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem8prize1_Screen1() => _screen_1WheelItem_8prize_1.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem8prize1_Screen2() => _screen_1WheelItem_8prize_1.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem8prize1_Screen3() => _screen_1WheelItem_8prize_1.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem8prize1_Screen4() => _screen_1WheelItem_8prize_1.StateMachine.SendEvent("screen_4");
        public void Screen1WheelItem8prize2_Screen0() => _screen_1WheelItem_8prize_2.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem8prize2_Screen1() => _screen_1WheelItem_8prize_2.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem8prize2_Screen2() => _screen_1WheelItem_8prize_2.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem8prize2_Screen3() => _screen_1WheelItem_8prize_2.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem8prize2_Screen4() => _screen_1WheelItem_8prize_2.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// Screen1WheelItem8prize3_Type4 sends type_4, the last type index. Type indices run 0 to 4
        /// for every prize_3 element with a full set of methods here.
        /// </summary>
        public void Screen1WheelItem8prize3_Type0() => _screen_1WheelItem_8prize_3.StateMachine.SendEvent("type_0");
        public void Screen1WheelItem8prize3_Type1() => _screen_1WheelItem_8prize_3.StateMachine.SendEvent("type_1");
        public void Screen1WheelItem8prize3_Type2() => _screen_1WheelItem_8prize_3.StateMachine.SendEvent("type_2");
        public void Screen1WheelItem8prize3_Type3() => _screen_1WheelItem_8prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem8prize3_Type4() => _screen_1WheelItem_8prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// In the item 9 block, the bodies are plain expression-bodied calls with no try or catch.
        /// Any exception raised while reading the field or inside SendEvent reaches the caller
        /// unchanged.
        /// </summary>
        public void Screen1WheelItem9_Prize0() => _screen_1WheelItem_9.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem9_Prize1() => _screen_1WheelItem_9.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem9_Prize2() => _screen_1WheelItem_9.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem9_Prize3() => _screen_1WheelItem_9.StateMachine.SendEvent("prize_3");
        public void Screen1WheelItem9prize1_Screen0() => _screen_1WheelItem_9prize_1.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem9prize1_Screen1() => _screen_1WheelItem_9prize_1.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem9prize1_Screen2() => _screen_1WheelItem_9prize_1.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem9prize1_Screen3() => _screen_1WheelItem_9prize_1.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem9prize1_Screen4() => _screen_1WheelItem_9prize_1.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// Screen events for item 9's prize_2 element, screen_0 to screen_4, sent to
        /// _screen_1WheelItem_9prize_2. They match the prize_1 set just above but target a separate
        /// machine.
        /// </summary>
        public void Screen1WheelItem9prize2_Screen0() => _screen_1WheelItem_9prize_2.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem9prize2_Screen1() => _screen_1WheelItem_9prize_2.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem9prize2_Screen2() => _screen_1WheelItem_9prize_2.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem9prize2_Screen3() => _screen_1WheelItem_9prize_2.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem9prize2_Screen4() => _screen_1WheelItem_9prize_2.StateMachine.SendEvent("screen_4");
        public void Screen1WheelItem9prize3_Type0() => _screen_1WheelItem_9prize_3.StateMachine.SendEvent("type_0");
        public void Screen1WheelItem9prize3_Type1() => _screen_1WheelItem_9prize_3.StateMachine.SendEvent("type_1");
        public void Screen1WheelItem9prize3_Type2() => _screen_1WheelItem_9prize_3.StateMachine.SendEvent("type_2");
        public void Screen1WheelItem9prize3_Type3() => _screen_1WheelItem_9prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem9prize3_Type4() => _screen_1WheelItem_9prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// With two-digit item numbers the field and method names grow, as in _screen_1WheelItem_10
        /// and Screen1WheelItem10_Prize0, but the literals stay the same as for single-digit items.
        /// </summary>
        public void Screen1WheelItem10_Prize0() => _screen_1WheelItem_10.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem10_Prize1() => _screen_1WheelItem_10.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem10_Prize2() => _screen_1WheelItem_10.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem10_Prize3() => _screen_1WheelItem_10.StateMachine.SendEvent("prize_3");
        public void Screen1WheelItem10prize1_Screen0() => _screen_1WheelItem_10prize_1.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem10prize1_Screen1() => _screen_1WheelItem_10prize_1.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem10prize1_Screen2() => _screen_1WheelItem_10prize_1.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem10prize1_Screen3() => _screen_1WheelItem_10prize_1.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem10prize1_Screen4() => _screen_1WheelItem_10prize_1.StateMachine.SendEvent("screen_4");
        public void Screen1WheelItem10prize2_Screen0() => _screen_1WheelItem_10prize_2.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem10prize2_Screen1() => _screen_1WheelItem_10prize_2.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem10prize2_Screen2() => _screen_1WheelItem_10prize_2.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem10prize2_Screen3() => _screen_1WheelItem_10prize_2.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem10prize2_Screen4() => _screen_1WheelItem_10prize_2.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// Trace: Screen1WheelItem10prize3_Type2 reads _screen_1WheelItem_10prize_3 and sends
        /// type_2. The sibling methods on this field differ only in that digit.
        /// </summary>
        public void Screen1WheelItem10prize3_Type0() => _screen_1WheelItem_10prize_3.StateMachine.SendEvent("type_0");
        public void Screen1WheelItem10prize3_Type1() => _screen_1WheelItem_10prize_3.StateMachine.SendEvent("type_1");
        public void Screen1WheelItem10prize3_Type2() => _screen_1WheelItem_10prize_3.StateMachine.SendEvent("type_2");
        public void Screen1WheelItem10prize3_Type3() => _screen_1WheelItem_10prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem10prize3_Type4() => _screen_1WheelItem_10prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// In the item 11 block, Screen1WheelItem11_Prize3 sends prize_3, the highest prize index,
        /// to the item field _screen_1WheelItem_11.
        /// </summary>
        public void Screen1WheelItem11_Prize0() => _screen_1WheelItem_11.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem11_Prize1() => _screen_1WheelItem_11.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem11_Prize2() => _screen_1WheelItem_11.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem11_Prize3() => _screen_1WheelItem_11.StateMachine.SendEvent("prize_3");
        public void Screen1WheelItem11prize1_Screen0() => _screen_1WheelItem_11prize_1.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem11prize1_Screen1() => _screen_1WheelItem_11prize_1.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem11prize1_Screen2() => _screen_1WheelItem_11prize_1.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem11prize1_Screen3() => _screen_1WheelItem_11prize_1.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem11prize1_Screen4() => _screen_1WheelItem_11prize_1.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// As in every full item block, the five prize_2 screen methods follow the prize_1 ones
        /// directly, so both sub-fields expose the same screen_0 to screen_4 set.
        /// </summary>
        public void Screen1WheelItem11prize2_Screen0() => _screen_1WheelItem_11prize_2.StateMachine.SendEvent("screen_0");
        public void Screen1WheelItem11prize2_Screen1() => _screen_1WheelItem_11prize_2.StateMachine.SendEvent("screen_1");
        public void Screen1WheelItem11prize2_Screen2() => _screen_1WheelItem_11prize_2.StateMachine.SendEvent("screen_2");
        public void Screen1WheelItem11prize2_Screen3() => _screen_1WheelItem_11prize_2.StateMachine.SendEvent("screen_3");
        public void Screen1WheelItem11prize2_Screen4() => _screen_1WheelItem_11prize_2.StateMachine.SendEvent("screen_4");
        /// <summary>
        /// Item 11's prize_3 element gets type_0 to type_4. For example,
        /// Screen1WheelItem11prize3_Type0 sends type_0 to _screen_1WheelItem_11prize_3.
        /// </summary>
        public void Screen1WheelItem11prize3_Type0() => _screen_1WheelItem_11prize_3.StateMachine.SendEvent("type_0");
        public void Screen1WheelItem11prize3_Type1() => _screen_1WheelItem_11prize_3.StateMachine.SendEvent("type_1");
        public void Screen1WheelItem11prize3_Type2() => _screen_1WheelItem_11prize_3.StateMachine.SendEvent("type_2");
        public void Screen1WheelItem11prize3_Type3() => _screen_1WheelItem_11prize_3.StateMachine.SendEvent("type_3");
        public void Screen1WheelItem11prize3_Type4() => _screen_1WheelItem_11prize_3.StateMachine.SendEvent("type_4");
        /// <summary>
        /// Item 12's four prize events, prize_0 to prize_3 on _screen_1WheelItem_12, end the list.
        /// As with the other items, the item field itself receives only prize events, never screen
        /// or type events.
        /// </summary>
        public void Screen1WheelItem12_Prize0() => _screen_1WheelItem_12.StateMachine.SendEvent("prize_0");
        public void Screen1WheelItem12_Prize1() => _screen_1WheelItem_12.StateMachine.SendEvent("prize_1");
        public void Screen1WheelItem12_Prize2() => _screen_1WheelItem_12.StateMachine.SendEvent("prize_2");
        public void Screen1WheelItem12_Prize3() => _screen_1WheelItem_12.StateMachine.SendEvent("prize_3");
    }
}
