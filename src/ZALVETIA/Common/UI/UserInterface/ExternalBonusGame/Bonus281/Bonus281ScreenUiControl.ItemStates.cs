/*
 * Drives the visual states of the bonus screen's numbered items, their arrow companions and four
 * jackpot elements by forwarding fixed event names to each element's state machine. Every method
 * is a one-line wrapper: it reads a field, takes that field's StateMachine and calls SendEvent
 * with a string literal, returning nothing and storing nothing. The method name encodes both
 * target and event: ItemN_X goes to _item_N, ItemNarrow_X to _item_Narrow, JackpotN_X to
 * _jackpot_N. X is rewritten as a lower-case, underscore-separated literal, so ArrowRightDown
 * becomes "arrow_right_down". Nothing in these methods enforces an order between calls, and none
 * of them reads the state they cause.
 */
using Autofac;
using TelmeRia.Core;
using S = System;
using Monosyne.Tools;
using Monosyne.Fsm;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Monosyne.Graphics;
using Monosyne.Common;
using Slots.Common;
using Slots.Common.Configs;
using Slots.Common.Scene.Resources;
using Slots.Common.Contracts.UserInterface;
using Monosyne.ContentSystem;
using ContentSystem.Dependencies;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.SessionHistoryFull;
using Slots.Common.Utils;
using Slots.Common.Extensions;
using Messaging;
using Monosyne.Migration;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus281
{
    public partial class Bonus281ScreenUiControl:
        PopupV3Layout<ExternalBonusGameScreenResult>,
        IExternalBonusGameScreen
    {
        /// <summary>
        /// The _item_3arrow wrappers in this file cover six events: the four diagonals plus
        /// arrow_left and arrow_right. Each later arrow group, _item_4arrow through _item_15arrow,
        /// adds arrow_down and arrow_up to those six, making eight per group.
        /// </summary>
        public void Item3arrow_ArrowLeft()
        {
            // The field is dereferenced without a null check. If _item_3arrow or its StateMachine
            // is still null when this runs, C# throws a NullReferenceException here rather than
            // silently dropping the event.
            _item_3arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item3arrow_ArrowRight()
        {
            _item_3arrow.StateMachine.SendEvent("arrow_right");
        }
        /// <summary>
        /// Diagonal names put the horizontal part first. ArrowRightDown sends "arrow_right_down",
        /// never "arrow_down_right", so a caller must pick the method whose word order matches the
        /// literal it needs.
        /// </summary>
        public void Item3arrow_ArrowRightDown()
        {
            _item_3arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item3arrow_ArrowLeftDown()
        {
            _item_3arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item3arrow_ArrowLeftUp()
        {
            _item_3arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item3arrow_ArrowRightUp()
        {
            _item_3arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// Numbered items from 4 to 15 each get the same five wrappers, sending "up", "win",
        /// "static", "dimmed" and "idle". Apart from the field they target, all twelve groups are
        /// the same, so a change to one event name has to be repeated in every group.
        /// </summary>
        public void Item4_Up()
        {
            // Item and arrow events use different strings. An item receives "up", while its arrow
            // receives "arrow_up", so sending one to the other's state machine is a different
            // event, not a synonym.
            _item_4.StateMachine.SendEvent("up");
        }
        /// <summary>
        /// Only the event name is passed. No amount, index or other payload goes with "win", so any
        /// data the win state shows must come from elsewhere than this call.
        /// </summary>
        public void Item4_Win()
        {
            _item_4.StateMachine.SendEvent("win");
        }
        public void Item4_Static()
        {
            _item_4.StateMachine.SendEvent("static");
        }
        /// <summary>
        /// "dimmed" is one of the three event names that items share with jackpots, alongside
        /// "win"; the items' "up", "static" and "idle" have no jackpot counterpart in this file.
        /// </summary>
        public void Item4_Dimmed()
        {
            _item_4.StateMachine.SendEvent("dimmed");
        }
        public void Item4_Idle()
        {
            _item_4.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// Example of the naming rule: Item4arrow_ArrowDown targets _item_4arrow, not _item_4. Item
        /// and arrow have separate state machines, so this call leaves the _item_4 state untouched.
        /// </summary>
        public void Item4arrow_ArrowDown()
        {
            // The literal here is the only link to the state machine. Renaming the method changes
            // nothing at runtime, while editing "arrow_down" changes which event _item_4arrow
            // receives.
            _item_4arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item4arrow_ArrowUp()
        {
            _item_4arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item4arrow_ArrowLeft()
        {
            _item_4arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item4arrow_ArrowRight()
        {
            _item_4arrow.StateMachine.SendEvent("arrow_right");
        }
        /// <summary>
        /// Each diagonal wrapper sends one combined event such as "arrow_right_down". It does not
        /// send "arrow_right" and then "arrow_down", so the two straight events are never fired as
        /// a side effect.
        /// </summary>
        public void Item4arrow_ArrowRightDown()
        {
            _item_4arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item4arrow_ArrowLeftDown()
        {
            _item_4arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item4arrow_ArrowLeftUp()
        {
            _item_4arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item4arrow_ArrowRightUp()
        {
            _item_4arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// The _item_5 group repeats the _item_4 pattern with the field index shifted by one.
        /// Item5_Up sends "up" only to _item_5.
        /// </summary>
        public void Item5_Up()
        {
            _item_5.StateMachine.SendEvent("up");
        }
        public void Item5_Win()
        {
            _item_5.StateMachine.SendEvent("win");
        }
        public void Item5_Static()
        {
            _item_5.StateMachine.SendEvent("static");
        }
        public void Item5_Dimmed()
        {
            _item_5.StateMachine.SendEvent("dimmed");
        }
        public void Item5_Idle()
        {
            _item_5.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// Item5arrow_ArrowDown follows the same mapping: _item_5arrow receives "arrow_down", and
        /// _item_5 and the other arrows are not touched.
        /// </summary>
        public void Item5arrow_ArrowDown()
        {
            _item_5arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item5arrow_ArrowUp()
        {
            _item_5arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item5arrow_ArrowLeft()
        {
            _item_5arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item5arrow_ArrowRight()
        {
            _item_5arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item5arrow_ArrowRightDown()
        {
            _item_5arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item5arrow_ArrowLeftDown()
        {
            _item_5arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item5arrow_ArrowLeftUp()
        {
            _item_5arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item5arrow_ArrowRightUp()
        {
            _item_5arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// The _item_6 wrappers mirror the other item groups; a call here reaches only the state
        /// machine held in _item_6.
        /// </summary>
        public void Item6_Up()
        {
            _item_6.StateMachine.SendEvent("up");
        }
        public void Item6_Win()
        {
            _item_6.StateMachine.SendEvent("win");
        }
        public void Item6_Static()
        {
            _item_6.StateMachine.SendEvent("static");
        }
        public void Item6_Dimmed()
        {
            _item_6.StateMachine.SendEvent("dimmed");
        }
        public void Item6_Idle()
        {
            _item_6.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// The _item_6arrow group again has all eight arrow events: down, up, left, right and the
        /// four diagonals.
        /// </summary>
        public void Item6arrow_ArrowDown()
        {
            _item_6arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item6arrow_ArrowUp()
        {
            _item_6arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item6arrow_ArrowLeft()
        {
            _item_6arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item6arrow_ArrowRight()
        {
            _item_6arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item6arrow_ArrowRightDown()
        {
            _item_6arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item6arrow_ArrowLeftDown()
        {
            _item_6arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item6arrow_ArrowLeftUp()
        {
            _item_6arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item6arrow_ArrowRightUp()
        {
            _item_6arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// For _item_7, Item7_Win sends "win" and Item7_Dimmed sends "dimmed" to the same state
        /// machine. Nothing here prevents calling both in a row, so the later event simply follows
        /// the earlier one.
        /// </summary>
        public void Item7_Up()
        {
            _item_7.StateMachine.SendEvent("up");
        }
        public void Item7_Win()
        {
            _item_7.StateMachine.SendEvent("win");
        }
        public void Item7_Static()
        {
            _item_7.StateMachine.SendEvent("static");
        }
        public void Item7_Dimmed()
        {
            _item_7.StateMachine.SendEvent("dimmed");
        }
        public void Item7_Idle()
        {
            _item_7.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// Worked example of the naming rule: Item7arrow_ArrowLeftUp resolves to field _item_7arrow
        /// and literal "arrow_left_up".
        /// </summary>
        public void Item7arrow_ArrowDown()
        {
            _item_7arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item7arrow_ArrowUp()
        {
            _item_7arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item7arrow_ArrowLeft()
        {
            _item_7arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item7arrow_ArrowRight()
        {
            _item_7arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item7arrow_ArrowRightDown()
        {
            _item_7arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item7arrow_ArrowLeftDown()
        {
            _item_7arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item7arrow_ArrowLeftUp()
        {
            _item_7arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item7arrow_ArrowRightUp()
        {
            _item_7arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// The _item_8 group sends the same five item events as every other numbered item.
        /// </summary>
        public void Item8_Up()
        {
            _item_8.StateMachine.SendEvent("up");
        }
        public void Item8_Win()
        {
            _item_8.StateMachine.SendEvent("win");
        }
        public void Item8_Static()
        {
            _item_8.StateMachine.SendEvent("static");
        }
        public void Item8_Dimmed()
        {
            _item_8.StateMachine.SendEvent("dimmed");
        }
        public void Item8_Idle()
        {
            _item_8.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// The _item_8arrow wrappers send the same eight arrow events as every other group from 4
        /// to 15.
        /// </summary>
        public void Item8arrow_ArrowDown()
        {
            _item_8arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item8arrow_ArrowUp()
        {
            _item_8arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item8arrow_ArrowLeft()
        {
            _item_8arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item8arrow_ArrowRight()
        {
            _item_8arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item8arrow_ArrowRightDown()
        {
            _item_8arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item8arrow_ArrowLeftDown()
        {
            _item_8arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item8arrow_ArrowLeftUp()
        {
            _item_8arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item8arrow_ArrowRightUp()
        {
            _item_8arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// Item9_Up sends "up" to _item_9. The number in the method name always equals the number
        /// in the field name, which is how a caller picks the target.
        /// </summary>
        public void Item9_Up()
        {
            _item_9.StateMachine.SendEvent("up");
        }
        public void Item9_Win()
        {
            _item_9.StateMachine.SendEvent("win");
        }
        public void Item9_Static()
        {
            _item_9.StateMachine.SendEvent("static");
        }
        public void Item9_Dimmed()
        {
            _item_9.StateMachine.SendEvent("dimmed");
        }
        public void Item9_Idle()
        {
            _item_9.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// The arrow for item 9 is addressed only through the Item9arrow_ wrappers; the Item9_
        /// wrappers never reach _item_9arrow.
        /// </summary>
        public void Item9arrow_ArrowDown()
        {
            _item_9arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item9arrow_ArrowUp()
        {
            _item_9arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item9arrow_ArrowLeft()
        {
            _item_9arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item9arrow_ArrowRight()
        {
            _item_9arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item9arrow_ArrowRightDown()
        {
            _item_9arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item9arrow_ArrowLeftDown()
        {
            _item_9arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item9arrow_ArrowLeftUp()
        {
            _item_9arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item9arrow_ArrowRightUp()
        {
            _item_9arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// From _item_10 on, the index has two digits, but the mapping is unchanged: Item10_Idle
        /// sends "idle" to _item_10.
        /// </summary>
        public void Item10_Up()
        {
            _item_10.StateMachine.SendEvent("up");
        }
        public void Item10_Win()
        {
            _item_10.StateMachine.SendEvent("win");
        }
        public void Item10_Static()
        {
            _item_10.StateMachine.SendEvent("static");
        }
        public void Item10_Dimmed()
        {
            _item_10.StateMachine.SendEvent("dimmed");
        }
        public void Item10_Idle()
        {
            _item_10.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// Item10arrow_ArrowDown goes to _item_10arrow. A call meant for item 1 cannot land here,
        /// because no Item1 or Item1arrow wrapper exists in this file.
        /// </summary>
        public void Item10arrow_ArrowDown()
        {
            _item_10arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item10arrow_ArrowUp()
        {
            _item_10arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item10arrow_ArrowLeft()
        {
            _item_10arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item10arrow_ArrowRight()
        {
            _item_10arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item10arrow_ArrowRightDown()
        {
            _item_10arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item10arrow_ArrowLeftDown()
        {
            _item_10arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item10arrow_ArrowLeftUp()
        {
            _item_10arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item10arrow_ArrowRightUp()
        {
            _item_10arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// The _item_11 wrappers send "up", "win", "static", "dimmed" or "idle", one event per
        /// call.
        /// </summary>
        public void Item11_Up()
        {
            _item_11.StateMachine.SendEvent("up");
        }
        public void Item11_Win()
        {
            _item_11.StateMachine.SendEvent("win");
        }
        public void Item11_Static()
        {
            _item_11.StateMachine.SendEvent("static");
        }
        public void Item11_Dimmed()
        {
            _item_11.StateMachine.SendEvent("dimmed");
        }
        public void Item11_Idle()
        {
            _item_11.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// Each _item_11arrow wrapper sends exactly one of the eight arrow literals and returns
        /// immediately.
        /// </summary>
        public void Item11arrow_ArrowDown()
        {
            _item_11arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item11arrow_ArrowUp()
        {
            _item_11arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item11arrow_ArrowLeft()
        {
            _item_11arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item11arrow_ArrowRight()
        {
            _item_11arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item11arrow_ArrowRightDown()
        {
            _item_11arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item11arrow_ArrowLeftDown()
        {
            _item_11arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item11arrow_ArrowLeftUp()
        {
            _item_11arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item11arrow_ArrowRightUp()
        {
            _item_11arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// For the _item_12 group, each call is a single SendEvent with no guard, so repeating a
        /// call sends the same event again.
        /// </summary>
        public void Item12_Up()
        {
            _item_12.StateMachine.SendEvent("up");
        }
        public void Item12_Win()
        {
            _item_12.StateMachine.SendEvent("win");
        }
        public void Item12_Static()
        {
            _item_12.StateMachine.SendEvent("static");
        }
        public void Item12_Dimmed()
        {
            _item_12.StateMachine.SendEvent("dimmed");
        }
        public void Item12_Idle()
        {
            _item_12.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// The _item_12arrow group has the same eight wrappers as the other arrow groups, in the
        /// same order: down, up, left, right, then the four diagonals.
        /// </summary>
        public void Item12arrow_ArrowDown()
        {
            _item_12arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item12arrow_ArrowUp()
        {
            _item_12arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item12arrow_ArrowLeft()
        {
            _item_12arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item12arrow_ArrowRight()
        {
            _item_12arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item12arrow_ArrowRightDown()
        {
            _item_12arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item12arrow_ArrowLeftDown()
        {
            _item_12arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item12arrow_ArrowLeftUp()
        {
            _item_12arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item12arrow_ArrowRightUp()
        {
            _item_12arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// Item13_Static sends "static" to _item_13, following the same per-item pattern.
        /// </summary>
        public void Item13_Up()
        {
            _item_13.StateMachine.SendEvent("up");
        }
        public void Item13_Win()
        {
            _item_13.StateMachine.SendEvent("win");
        }
        public void Item13_Static()
        {
            _item_13.StateMachine.SendEvent("static");
        }
        public void Item13_Dimmed()
        {
            _item_13.StateMachine.SendEvent("dimmed");
        }
        public void Item13_Idle()
        {
            _item_13.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// The literals in the _item_13arrow wrappers are written out in full in each method, not
        /// built from the method name, so a typo in one group would affect only that group.
        /// </summary>
        public void Item13arrow_ArrowDown()
        {
            _item_13arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item13arrow_ArrowUp()
        {
            _item_13arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item13arrow_ArrowLeft()
        {
            _item_13arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item13arrow_ArrowRight()
        {
            _item_13arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item13arrow_ArrowRightDown()
        {
            _item_13arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item13arrow_ArrowLeftDown()
        {
            _item_13arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item13arrow_ArrowLeftUp()
        {
            _item_13arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item13arrow_ArrowRightUp()
        {
            _item_13arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// The _item_14 wrappers give the same five events; a call to one does not reach _item_13
        /// or _item_15.
        /// </summary>
        public void Item14_Up()
        {
            _item_14.StateMachine.SendEvent("up");
        }
        public void Item14_Win()
        {
            _item_14.StateMachine.SendEvent("win");
        }
        public void Item14_Static()
        {
            _item_14.StateMachine.SendEvent("static");
        }
        public void Item14_Dimmed()
        {
            _item_14.StateMachine.SendEvent("dimmed");
        }
        public void Item14_Idle()
        {
            _item_14.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// The _item_14arrow wrappers complete the arrow set for item 14, one event per method.
        /// </summary>
        public void Item14arrow_ArrowDown()
        {
            _item_14arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item14arrow_ArrowUp()
        {
            _item_14arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item14arrow_ArrowLeft()
        {
            _item_14arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item14arrow_ArrowRight()
        {
            _item_14arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item14arrow_ArrowRightDown()
        {
            _item_14arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item14arrow_ArrowLeftDown()
        {
            _item_14arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item14arrow_ArrowLeftUp()
        {
            _item_14arrow.StateMachine.SendEvent("arrow_left_up");
        }
        public void Item14arrow_ArrowRightUp()
        {
            _item_14arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// _item_15 is the highest-numbered item with wrappers in this file, and its five events
        /// match those of items 4 to 14.
        /// </summary>
        public void Item15_Up()
        {
            _item_15.StateMachine.SendEvent("up");
        }
        public void Item15_Win()
        {
            _item_15.StateMachine.SendEvent("win");
        }
        public void Item15_Static()
        {
            _item_15.StateMachine.SendEvent("static");
        }
        public void Item15_Dimmed()
        {
            _item_15.StateMachine.SendEvent("dimmed");
        }
        public void Item15_Idle()
        {
            _item_15.StateMachine.SendEvent("idle");
        }
        /// <summary>
        /// The arrow wrappers end with _item_15arrow, which also has all eight arrow events.
        /// </summary>
        public void Item15arrow_ArrowDown()
        {
            _item_15arrow.StateMachine.SendEvent("arrow_down");
        }
        public void Item15arrow_ArrowUp()
        {
            _item_15arrow.StateMachine.SendEvent("arrow_up");
        }
        public void Item15arrow_ArrowLeft()
        {
            _item_15arrow.StateMachine.SendEvent("arrow_left");
        }
        public void Item15arrow_ArrowRight()
        {
            _item_15arrow.StateMachine.SendEvent("arrow_right");
        }
        public void Item15arrow_ArrowRightDown()
        {
            _item_15arrow.StateMachine.SendEvent("arrow_right_down");
        }
        public void Item15arrow_ArrowLeftDown()
        {
            _item_15arrow.StateMachine.SendEvent("arrow_left_down");
        }
        public void Item15arrow_ArrowLeftUp()
        {
            _item_15arrow.StateMachine.SendEvent("arrow_left_up");
        }
        /// <summary>
        /// The last arrow wrapper sends "arrow_right_up" to _item_15arrow; the jackpot wrappers
        /// follow.
        /// </summary>
        public void Item15arrow_ArrowRightUp()
        {
            _item_15arrow.StateMachine.SendEvent("arrow_right_up");
        }
        /// <summary>
        /// The jackpots, _jackpot_0 through _jackpot_3, are numbered from zero and each have three
        /// wrappers: "default", "dimmed" and "win". The jackpots use "default" where the items have
        /// no such event.
        /// </summary>
        public void Jackpot0_Default()
        {
            // "default" is sent here as a plain event, in the same way as any other literal.
            // Whether it resets earlier states depends on _jackpot_0's state machine, not on this
            // method.
            _jackpot_0.StateMachine.SendEvent("default");
        }
        public void Jackpot0_Dimmed()
        {
            _jackpot_0.StateMachine.SendEvent("dimmed");
        }
        /// <summary>
        /// Jackpot0_Win sends "win" only to _jackpot_0. Nothing here dims the other three jackpots,
        /// so each jackpot that should change needs its own call.
        /// </summary>
        public void Jackpot0_Win()
        {
            _jackpot_0.StateMachine.SendEvent("win");
        }
        /// <summary>
        /// _jackpot_1 gets the same three wrappers as _jackpot_0, differing only in the field they
        /// read.
        /// </summary>
        public void Jackpot1_Default()
        {
            _jackpot_1.StateMachine.SendEvent("default");
        }
        public void Jackpot1_Dimmed()
        {
            _jackpot_1.StateMachine.SendEvent("dimmed");
        }
        public void Jackpot1_Win()
        {
            _jackpot_1.StateMachine.SendEvent("win");
        }
        /// <summary>
        /// Jackpot2_Default sends "default" to _jackpot_2 and returns; any other effect of that
        /// event lies in the state machine.
        /// </summary>
        public void Jackpot2_Default()
        {
            _jackpot_2.StateMachine.SendEvent("default");
        }
        public void Jackpot2_Dimmed()
        {
            _jackpot_2.StateMachine.SendEvent("dimmed");
        }
        public void Jackpot2_Win()
        {
            _jackpot_2.StateMachine.SendEvent("win");
        }
        /// <summary>
        /// _jackpot_3 is the last of the four jackpot fields and gets the same three wrappers.
        /// </summary>
        public void Jackpot3_Default()
        {
            _jackpot_3.StateMachine.SendEvent("default");
        }
        public void Jackpot3_Dimmed()
        {
            _jackpot_3.StateMachine.SendEvent("dimmed");
        }
        /// <summary>
        /// As with every wrapper in this file, a null _jackpot_3 here throws a
        /// NullReferenceException rather than being skipped.
        /// </summary>
        public void Jackpot3_Win()
        {
            _jackpot_3.StateMachine.SendEvent("win");
        }
    }
}
