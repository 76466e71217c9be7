/*
 * Drives the bonus screen's animated scene elements by sending fixed event names to each element's
 * state machine. The elements are prize cells 17 to 24, the reward and dimmed reward elements of
 * each prize, a prizes-sound element, the item group, the individual items and the item arrows.
 * Every method is a one-line wrapper: it keeps no state, checks nothing and returns nothing, so
 * any visible or audible effect comes only from the addressed state machine. Event names are the
 * method suffix in snake case; for example, Prize18_DimmedWin sends "dimmed_win". Callers choose
 * the order of calls, and nothing here links one element's state to another's.
 */
using ContentSystem;
using Monosyne;
using Monosyne.Ext.Scene.V3;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;
using System.Runtime.CompilerServices;


namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus281
{
    /// <summary>
    /// Интерфейс бонусной игры "Bonus281"
    /// </summary>
    public partial class Bonus281ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
    {
        /// <summary>
        /// Sends "prize_5" to the dimmed reward element of prize 17. "prize_5" is the highest of
        /// the prize_0 to prize_5 index events that the reward setters below use. The field must be
        /// assigned before this call, because reading StateMachine through a null field throws
        /// NullReferenceException.
        /// </summary>
        public void Prize17dimmedReward_Prize5()
        {
            _prize_17dimmed_reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// This is the first of six events for the prize 18 cell: static, win and empty, each also
        /// in a dimmed_ form. Prizes 19 to 24 repeat the same six on their own fields, so a new
        /// prize index needs six methods of this form aimed at its own element.
        /// </summary>
        public void Prize18_Static()
        {
            _prize_18.StateMachine.SendEvent("static");
        }
    
        /// <summary>
        /// There is no guard against repeats. Each call sends "win" again, and whether a repeated
        /// event restarts an animation or is ignored depends only on the state machine.
        /// </summary>
        public void Prize18_Win()
        {
            _prize_18.StateMachine.SendEvent("win");
        }
    
        /// <summary>
        /// "empty" is a separate event from "static" and "win". The cell takes whichever of these
        /// it received last, with no ordering enforced here.
        /// </summary>
        public void Prize18_Empty()
        {
            _prize_18.StateMachine.SendEvent("empty");
        }
    
        /// <summary>
        /// The dimmed looks are distinct event names rather than a flag combined with static, win
        /// or empty. To return from dimmed_static to the normal look, the caller must send another
        /// event such as Prize18_Static.
        /// </summary>
        public void Prize18_DimmedStatic()
        {
            _prize_18.StateMachine.SendEvent("dimmed_static");
        }
    
        /// <summary>
        /// This sends "dimmed_win", the dimmed counterpart of Prize18_Win. Only the event string
        /// differs between the two methods.
        /// </summary>
        public void Prize18_DimmedWin()
        {
            _prize_18.StateMachine.SendEvent("dimmed_win");
        }
    
        /// <summary>
        /// This sends "dimmed_empty". Together with the two methods above, it completes the three
        /// dimmed events of the prize 18 cell.
        /// </summary>
        public void Prize18_DimmedEmpty()
        {
            _prize_18.StateMachine.SendEvent("dimmed_empty");
        }
    
        /// <summary>
        /// The reward element takes an index event from prize_0 to prize_5, and the suffix PrizeN
        /// maps to "prize_N". For example, Prize18reward_Prize3 sends "prize_3". Note that the
        /// field name has no underscore before "reward" (_prize_18reward), unlike
        /// _prize_18dimmed_reward.
        /// </summary>
        public void Prize18reward_Prize0()
        {
            _prize_18reward.StateMachine.SendEvent("prize_0");
        }
    
        /// <summary>
        /// This sends "prize_1". No value is passed or validated here: the index is fixed by the
        /// choice of method, so a caller selecting an index at run time must map it to one of these
        /// six methods.
        /// </summary>
        public void Prize18reward_Prize1()
        {
            _prize_18reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize18reward_Prize2()
        {
            _prize_18reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize18reward_Prize3()
        {
            _prize_18reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize18reward_Prize4()
        {
            _prize_18reward.StateMachine.SendEvent("prize_4");
        }
    
        /// <summary>
        /// "prize_5" is the top of the six-index range. There is no method for a higher index, so
        /// index 6 or above has no setter in this set.
        /// </summary>
        public void Prize18reward_Prize5()
        {
            _prize_18reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// The dimmed reward element has its own field and state machine, so setting an index here
        /// leaves _prize_18reward unchanged. To keep the two elements showing the same index, a
        /// caller sends the same prize_N to both.
        /// </summary>
        public void Prize18dimmedReward_Prize0()
        {
            _prize_18dimmed_reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize18dimmedReward_Prize1()
        {
            _prize_18dimmed_reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize18dimmedReward_Prize2()
        {
            _prize_18dimmed_reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize18dimmedReward_Prize3()
        {
            _prize_18dimmed_reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize18dimmedReward_Prize4()
        {
            _prize_18dimmed_reward.StateMachine.SendEvent("prize_4");
        }
    
        /// <summary>
        /// This is the last dimmed reward setter for prize 18, sending "prize_5" to
        /// _prize_18dimmed_reward.
        /// </summary>
        public void Prize18dimmedReward_Prize5()
        {
            _prize_18dimmed_reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// Prize 19 repeats the six cell events of prize 18, aimed at _prize_19. Only the target
        /// field differs, so a call here never affects another prize's cell.
        /// </summary>
        public void Prize19_Static()
        {
            _prize_19.StateMachine.SendEvent("static");
        }
    
        public void Prize19_Win()
        {
            _prize_19.StateMachine.SendEvent("win");
        }
    
        public void Prize19_Empty()
        {
            _prize_19.StateMachine.SendEvent("empty");
        }
    
        public void Prize19_DimmedStatic()
        {
            _prize_19.StateMachine.SendEvent("dimmed_static");
        }
    
        /// <summary>
        /// This sends "dimmed_win" to the prize 19 cell. A win can therefore be shown in a dimmed
        /// look without also sending "win".
        /// </summary>
        public void Prize19_DimmedWin()
        {
            _prize_19.StateMachine.SendEvent("dimmed_win");
        }
    
        public void Prize19_DimmedEmpty()
        {
            _prize_19.StateMachine.SendEvent("dimmed_empty");
        }
    
        /// <summary>
        /// This sets the prize 19 reward element to index 0, following the same "prize_N" mapping
        /// as prize 18.
        /// </summary>
        public void Prize19reward_Prize0()
        {
            _prize_19reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize19reward_Prize1()
        {
            _prize_19reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize19reward_Prize2()
        {
            _prize_19reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize19reward_Prize3()
        {
            _prize_19reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize19reward_Prize4()
        {
            _prize_19reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize19reward_Prize5()
        {
            _prize_19reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 19 dimmed reward setters, independent of _prize_19reward just as for
        /// prize 18.
        /// </summary>
        public void Prize19dimmedReward_Prize0()
        {
            _prize_19dimmed_reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize19dimmedReward_Prize1()
        {
            _prize_19dimmed_reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize19dimmedReward_Prize2()
        {
            _prize_19dimmed_reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize19dimmedReward_Prize3()
        {
            _prize_19dimmed_reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize19dimmedReward_Prize4()
        {
            _prize_19dimmed_reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize19dimmedReward_Prize5()
        {
            _prize_19dimmed_reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 20 cell events. For example, Prize20_Empty sends "empty" to
        /// _prize_20.StateMachine, and nothing is sent to the prize 20 reward elements.
        /// </summary>
        public void Prize20_Static()
        {
            _prize_20.StateMachine.SendEvent("static");
        }
    
        public void Prize20_Win()
        {
            _prize_20.StateMachine.SendEvent("win");
        }
    
        public void Prize20_Empty()
        {
            _prize_20.StateMachine.SendEvent("empty");
        }
    
        public void Prize20_DimmedStatic()
        {
            _prize_20.StateMachine.SendEvent("dimmed_static");
        }
    
        public void Prize20_DimmedWin()
        {
            _prize_20.StateMachine.SendEvent("dimmed_win");
        }
    
        public void Prize20_DimmedEmpty()
        {
            _prize_20.StateMachine.SendEvent("dimmed_empty");
        }
    
        /// <summary>
        /// These are the prize 20 reward index setters, prize_0 to prize_5, aimed at
        /// _prize_20reward.
        /// </summary>
        public void Prize20reward_Prize0()
        {
            _prize_20reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize20reward_Prize1()
        {
            _prize_20reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize20reward_Prize2()
        {
            _prize_20reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize20reward_Prize3()
        {
            _prize_20reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize20reward_Prize4()
        {
            _prize_20reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize20reward_Prize5()
        {
            _prize_20reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// Trace: Prize20dimmedReward_Prize3 reads _prize_20dimmed_reward, takes its StateMachine
        /// and sends "prize_3". _prize_20reward keeps whatever index it last received.
        /// </summary>
        public void Prize20dimmedReward_Prize0()
        {
            _prize_20dimmed_reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize20dimmedReward_Prize1()
        {
            _prize_20dimmed_reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize20dimmedReward_Prize2()
        {
            _prize_20dimmed_reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize20dimmedReward_Prize3()
        {
            _prize_20dimmed_reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize20dimmedReward_Prize4()
        {
            _prize_20dimmed_reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize20dimmedReward_Prize5()
        {
            _prize_20dimmed_reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 21 cell events, with the same six names as the other prize cells.
        /// </summary>
        public void Prize21_Static()
        {
            _prize_21.StateMachine.SendEvent("static");
        }
    
        public void Prize21_Win()
        {
            _prize_21.StateMachine.SendEvent("win");
        }
    
        public void Prize21_Empty()
        {
            _prize_21.StateMachine.SendEvent("empty");
        }
    
        public void Prize21_DimmedStatic()
        {
            _prize_21.StateMachine.SendEvent("dimmed_static");
        }
    
        public void Prize21_DimmedWin()
        {
            _prize_21.StateMachine.SendEvent("dimmed_win");
        }
    
        public void Prize21_DimmedEmpty()
        {
            _prize_21.StateMachine.SendEvent("dimmed_empty");
        }
    
        /// <summary>
        /// This sets the prize 21 reward element to index 0. The reward setters for prizes 18 to 24
        /// share the six event names, so the same index means the same event string on every prize.
        /// </summary>
        public void Prize21reward_Prize0()
        {
            _prize_21reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize21reward_Prize1()
        {
            _prize_21reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize21reward_Prize2()
        {
            _prize_21reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize21reward_Prize3()
        {
            _prize_21reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize21reward_Prize4()
        {
            _prize_21reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize21reward_Prize5()
        {
            _prize_21reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 21 dimmed reward setters, aimed at _prize_21dimmed_reward.
        /// </summary>
        public void Prize21dimmedReward_Prize0()
        {
            _prize_21dimmed_reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize21dimmedReward_Prize1()
        {
            _prize_21dimmed_reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize21dimmedReward_Prize2()
        {
            _prize_21dimmed_reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize21dimmedReward_Prize3()
        {
            _prize_21dimmed_reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize21dimmedReward_Prize4()
        {
            _prize_21dimmed_reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize21dimmedReward_Prize5()
        {
            _prize_21dimmed_reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 22 cell events, aimed at _prize_22.
        /// </summary>
        public void Prize22_Static()
        {
            _prize_22.StateMachine.SendEvent("static");
        }
    
        public void Prize22_Win()
        {
            _prize_22.StateMachine.SendEvent("win");
        }
    
        public void Prize22_Empty()
        {
            _prize_22.StateMachine.SendEvent("empty");
        }
    
        public void Prize22_DimmedStatic()
        {
            _prize_22.StateMachine.SendEvent("dimmed_static");
        }
    
        public void Prize22_DimmedWin()
        {
            _prize_22.StateMachine.SendEvent("dimmed_win");
        }
    
        public void Prize22_DimmedEmpty()
        {
            _prize_22.StateMachine.SendEvent("dimmed_empty");
        }
    
        /// <summary>
        /// These are the prize 22 reward index setters, prize_0 to prize_5.
        /// </summary>
        public void Prize22reward_Prize0()
        {
            _prize_22reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize22reward_Prize1()
        {
            _prize_22reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize22reward_Prize2()
        {
            _prize_22reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize22reward_Prize3()
        {
            _prize_22reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize22reward_Prize4()
        {
            _prize_22reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize22reward_Prize5()
        {
            _prize_22reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 22 dimmed reward index setters, kept separate from _prize_22reward.
        /// </summary>
        public void Prize22dimmedReward_Prize0()
        {
            _prize_22dimmed_reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize22dimmedReward_Prize1()
        {
            _prize_22dimmed_reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize22dimmedReward_Prize2()
        {
            _prize_22dimmed_reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize22dimmedReward_Prize3()
        {
            _prize_22dimmed_reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize22dimmedReward_Prize4()
        {
            _prize_22dimmed_reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize22dimmedReward_Prize5()
        {
            _prize_22dimmed_reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 23 cell events, aimed at _prize_23.
        /// </summary>
        public void Prize23_Static()
        {
            _prize_23.StateMachine.SendEvent("static");
        }
    
        public void Prize23_Win()
        {
            _prize_23.StateMachine.SendEvent("win");
        }
    
        public void Prize23_Empty()
        {
            _prize_23.StateMachine.SendEvent("empty");
        }
    
        public void Prize23_DimmedStatic()
        {
            _prize_23.StateMachine.SendEvent("dimmed_static");
        }
    
        public void Prize23_DimmedWin()
        {
            _prize_23.StateMachine.SendEvent("dimmed_win");
        }
    
        public void Prize23_DimmedEmpty()
        {
            _prize_23.StateMachine.SendEvent("dimmed_empty");
        }
    
        /// <summary>
        /// These are the prize 23 reward index setters.
        /// </summary>
        public void Prize23reward_Prize0()
        {
            _prize_23reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize23reward_Prize1()
        {
            _prize_23reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize23reward_Prize2()
        {
            _prize_23reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize23reward_Prize3()
        {
            _prize_23reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize23reward_Prize4()
        {
            _prize_23reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize23reward_Prize5()
        {
            _prize_23reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 23 dimmed reward index setters.
        /// </summary>
        public void Prize23dimmedReward_Prize0()
        {
            _prize_23dimmed_reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize23dimmedReward_Prize1()
        {
            _prize_23dimmed_reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize23dimmedReward_Prize2()
        {
            _prize_23dimmed_reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize23dimmedReward_Prize3()
        {
            _prize_23dimmed_reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize23dimmedReward_Prize4()
        {
            _prize_23dimmed_reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize23dimmedReward_Prize5()
        {
            _prize_23dimmed_reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 24 cell events, the highest prize index that has cell methods in
        /// this set.
        /// </summary>
        public void Prize24_Static()
        {
            _prize_24.StateMachine.SendEvent("static");
        }
    
        public void Prize24_Win()
        {
            _prize_24.StateMachine.SendEvent("win");
        }
    
        public void Prize24_Empty()
        {
            _prize_24.StateMachine.SendEvent("empty");
        }
    
        public void Prize24_DimmedStatic()
        {
            _prize_24.StateMachine.SendEvent("dimmed_static");
        }
    
        public void Prize24_DimmedWin()
        {
            _prize_24.StateMachine.SendEvent("dimmed_win");
        }
    
        public void Prize24_DimmedEmpty()
        {
            _prize_24.StateMachine.SendEvent("dimmed_empty");
        }
    
        /// <summary>
        /// These are the prize 24 reward index setters, prize_0 to prize_5.
        /// </summary>
        public void Prize24reward_Prize0()
        {
            _prize_24reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize24reward_Prize1()
        {
            _prize_24reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize24reward_Prize2()
        {
            _prize_24reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize24reward_Prize3()
        {
            _prize_24reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize24reward_Prize4()
        {
            _prize_24reward.StateMachine.SendEvent("prize_4");
        }
    
        public void Prize24reward_Prize5()
        {
            _prize_24reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// These are the prize 24 dimmed reward index setters, aimed at _prize_24dimmed_reward.
        /// </summary>
        public void Prize24dimmedReward_Prize0()
        {
            _prize_24dimmed_reward.StateMachine.SendEvent("prize_0");
        }
    
        public void Prize24dimmedReward_Prize1()
        {
            _prize_24dimmed_reward.StateMachine.SendEvent("prize_1");
        }
    
        public void Prize24dimmedReward_Prize2()
        {
            _prize_24dimmed_reward.StateMachine.SendEvent("prize_2");
        }
    
        public void Prize24dimmedReward_Prize3()
        {
            _prize_24dimmed_reward.StateMachine.SendEvent("prize_3");
        }
    
        public void Prize24dimmedReward_Prize4()
        {
            _prize_24dimmed_reward.StateMachine.SendEvent("prize_4");
        }
    
        /// <summary>
        /// This is the final prize-specific method, sending "prize_5" to the dimmed reward element
        /// of prize 24.
        /// </summary>
        public void Prize24dimmedReward_Prize5()
        {
            _prize_24dimmed_reward.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// A single prizes-sound element serves the whole screen. It takes "empty" plus prize_0 to
        /// prize_5, the same index names as the reward elements, but it is not tied to any prize
        /// number, so its state is shared by all prize cells.
        /// </summary>
        public void PrizesSound_Empty()
        {
            _prizes_sound.StateMachine.SendEvent("empty");
        }
    
        /// <summary>
        /// This sends "prize_0" to the prizes-sound element. Sending a reward index to a prize
        /// element does not send it here, so a caller that wants both must make both calls.
        /// </summary>
        public void PrizesSound_Prize0()
        {
            _prizes_sound.StateMachine.SendEvent("prize_0");
        }
    
        public void PrizesSound_Prize1()
        {
            _prizes_sound.StateMachine.SendEvent("prize_1");
        }
    
        public void PrizesSound_Prize2()
        {
            _prizes_sound.StateMachine.SendEvent("prize_2");
        }
    
        public void PrizesSound_Prize3()
        {
            _prizes_sound.StateMachine.SendEvent("prize_3");
        }
    
        public void PrizesSound_Prize4()
        {
            _prizes_sound.StateMachine.SendEvent("prize_4");
        }
    
        /// <summary>
        /// "prize_5" is the highest index event the prizes-sound element receives from this set.
        /// </summary>
        public void PrizesSound_Prize5()
        {
            _prizes_sound.StateMachine.SendEvent("prize_5");
        }
    
        /// <summary>
        /// _items is a group element with three events: default, hide and show. These reach only
        /// the group's own state machine; no per-item element below receives an event from these
        /// calls.
        /// </summary>
        public void Items_Default()
        {
            _items.StateMachine.SendEvent("default");
        }
    
        /// <summary>
        /// This sends "hide" to the group. It sends no event to the individual items, so their own
        /// states stay as last set.
        /// </summary>
        public void Items_Hide()
        {
            _items.StateMachine.SendEvent("hide");
        }
    
        /// <summary>
        /// This sends "show" to the group, the counterpart of Items_Hide. Nothing here requires a
        /// hide before a show.
        /// </summary>
        public void Items_Show()
        {
            _items.StateMachine.SendEvent("show");
        }
    
        /// <summary>
        /// Each item takes five events: up, win, static, dimmed and idle. Unlike the prize cells,
        /// there is a single "dimmed" event rather than dimmed_ variants of each state.
        /// </summary>
        public void Item0_Up()
        {
            _item_0.StateMachine.SendEvent("up");
        }
    
        public void Item0_Win()
        {
            _item_0.StateMachine.SendEvent("win");
        }
    
        public void Item0_Static()
        {
            _item_0.StateMachine.SendEvent("static");
        }
    
        public void Item0_Dimmed()
        {
            _item_0.StateMachine.SendEvent("dimmed");
        }
    
        /// <summary>
        /// This sends "idle" to item 0, the fifth of its five events.
        /// </summary>
        public void Item0_Idle()
        {
            _item_0.StateMachine.SendEvent("idle");
        }
    
        /// <summary>
        /// The arrow element of item 0 takes eight direction events: four straight and four
        /// diagonal. The direction words keep the method-name order, so ArrowRightDown becomes
        /// "arrow_right_down" and ArrowLeftUp becomes "arrow_left_up".
        /// </summary>
        public void Item0arrow_ArrowDown()
        {
            _item_0arrow.StateMachine.SendEvent("arrow_down");
        }
    
        public void Item0arrow_ArrowUp()
        {
            _item_0arrow.StateMachine.SendEvent("arrow_up");
        }
    
        public void Item0arrow_ArrowLeft()
        {
            _item_0arrow.StateMachine.SendEvent("arrow_left");
        }
    
        public void Item0arrow_ArrowRight()
        {
            _item_0arrow.StateMachine.SendEvent("arrow_right");
        }
    
        /// <summary>
        /// This is the first diagonal direction, sent as "arrow_right_down". The arrow element is
        /// separate from _item_0, so sending a direction does not change the item's own state.
        /// </summary>
        public void Item0arrow_ArrowRightDown()
        {
            _item_0arrow.StateMachine.SendEvent("arrow_right_down");
        }
    
        public void Item0arrow_ArrowLeftDown()
        {
            _item_0arrow.StateMachine.SendEvent("arrow_left_down");
        }
    
        public void Item0arrow_ArrowLeftUp()
        {
            _item_0arrow.StateMachine.SendEvent("arrow_left_up");
        }
    
        public void Item0arrow_ArrowRightUp()
        {
            _item_0arrow.StateMachine.SendEvent("arrow_right_up");
        }
    
        /// <summary>
        /// Item 1 repeats the five item events of item 0, aimed at _item_1.
        /// </summary>
        public void Item1_Up()
        {
            _item_1.StateMachine.SendEvent("up");
        }
    
        public void Item1_Win()
        {
            _item_1.StateMachine.SendEvent("win");
        }
    
        public void Item1_Static()
        {
            _item_1.StateMachine.SendEvent("static");
        }
    
        public void Item1_Dimmed()
        {
            _item_1.StateMachine.SendEvent("dimmed");
        }
    
        public void Item1_Idle()
        {
            _item_1.StateMachine.SendEvent("idle");
        }
    
        /// <summary>
        /// These are the item 1 arrow directions, with the same eight event names as item 0's
        /// arrow.
        /// </summary>
        public void Item1arrow_ArrowDown()
        {
            _item_1arrow.StateMachine.SendEvent("arrow_down");
        }
    
        public void Item1arrow_ArrowUp()
        {
            _item_1arrow.StateMachine.SendEvent("arrow_up");
        }
    
        public void Item1arrow_ArrowLeft()
        {
            _item_1arrow.StateMachine.SendEvent("arrow_left");
        }
    
        public void Item1arrow_ArrowRight()
        {
            _item_1arrow.StateMachine.SendEvent("arrow_right");
        }
    
        public void Item1arrow_ArrowRightDown()
        {
            _item_1arrow.StateMachine.SendEvent("arrow_right_down");
        }
    
        public void Item1arrow_ArrowLeftDown()
        {
            _item_1arrow.StateMachine.SendEvent("arrow_left_down");
        }
    
        public void Item1arrow_ArrowLeftUp()
        {
            _item_1arrow.StateMachine.SendEvent("arrow_left_up");
        }
    
        public void Item1arrow_ArrowRightUp()
        {
            _item_1arrow.StateMachine.SendEvent("arrow_right_up");
        }
    
        /// <summary>
        /// Item 2 repeats the five item events, aimed at _item_2.
        /// </summary>
        public void Item2_Up()
        {
            _item_2.StateMachine.SendEvent("up");
        }
    
        public void Item2_Win()
        {
            _item_2.StateMachine.SendEvent("win");
        }
    
        public void Item2_Static()
        {
            _item_2.StateMachine.SendEvent("static");
        }
    
        public void Item2_Dimmed()
        {
            _item_2.StateMachine.SendEvent("dimmed");
        }
    
        public void Item2_Idle()
        {
            _item_2.StateMachine.SendEvent("idle");
        }
    
        /// <summary>
        /// These are the item 2 arrow directions, aimed at _item_2arrow.
        /// </summary>
        public void Item2arrow_ArrowDown()
        {
            _item_2arrow.StateMachine.SendEvent("arrow_down");
        }
    
        public void Item2arrow_ArrowUp()
        {
            _item_2arrow.StateMachine.SendEvent("arrow_up");
        }
    
        public void Item2arrow_ArrowLeft()
        {
            _item_2arrow.StateMachine.SendEvent("arrow_left");
        }
    
        public void Item2arrow_ArrowRight()
        {
            _item_2arrow.StateMachine.SendEvent("arrow_right");
        }
    
        public void Item2arrow_ArrowRightDown()
        {
            _item_2arrow.StateMachine.SendEvent("arrow_right_down");
        }
    
        public void Item2arrow_ArrowLeftDown()
        {
            _item_2arrow.StateMachine.SendEvent("arrow_left_down");
        }
    
        public void Item2arrow_ArrowLeftUp()
        {
            _item_2arrow.StateMachine.SendEvent("arrow_left_up");
        }
    
        public void Item2arrow_ArrowRightUp()
        {
            _item_2arrow.StateMachine.SendEvent("arrow_right_up");
        }
    
        /// <summary>
        /// Item 3 repeats the five item events, aimed at _item_3.
        /// </summary>
        public void Item3_Up()
        {
            _item_3.StateMachine.SendEvent("up");
        }
    
        public void Item3_Win()
        {
            _item_3.StateMachine.SendEvent("win");
        }
    
        public void Item3_Static()
        {
            _item_3.StateMachine.SendEvent("static");
        }
    
        public void Item3_Dimmed()
        {
            _item_3.StateMachine.SendEvent("dimmed");
        }
    
        public void Item3_Idle()
        {
            _item_3.StateMachine.SendEvent("idle");
        }
    
        /// <summary>
        /// These are the item 3 arrow direction setters. Each sends one fixed direction name to
        /// _item_3arrow.StateMachine.
        /// </summary>
        public void Item3arrow_ArrowDown()
        {
            _item_3arrow.StateMachine.SendEvent("arrow_down");
        }
    
        public void Item3arrow_ArrowUp()
        {
            _item_3arrow.StateMachine.SendEvent("arrow_up");
        }
    }
}
