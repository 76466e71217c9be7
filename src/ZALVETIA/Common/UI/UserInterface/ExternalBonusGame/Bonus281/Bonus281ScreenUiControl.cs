/*
 * Turns parameterless public methods into single string events for the state machines of screen
 * elements numbered 7 to 17, on a partial class that is a PopupV3Layout with an
 * ExternalBonusGameScreenResult type argument and implements IExternalBonusGameScreen. Each method
 * reads one field, takes its StateMachine and makes exactly one SendEvent call with a fixed
 * literal, so no value flows in and nothing comes back. Three event families appear: the plain
 * _prize_N fields get static, win, empty and their dimmed_ forms, while the _prize_Nreward and
 * _prize_Ndimmed_reward fields get prize_ followed by a digit. The class keeps no state of its own
 * here and enforces no call order; what an event does next is up to the receiving state machine.
 */
using Autofac;
using Monosyne.Async;
using Monosyne.Components;
using Monosyne.Content.Resources;
using Monosyne.Fsm;
using Monosyne.Fsm.Ext;
using Monosyne.Migration.V3;
using Monosyne.Scene.V3;
using Monosyne.Sound;
using Monosyne.Utils.Ext;
using ZALVETIA.Caching;
using ZALVETIA.Common.Extensions;
using ZALVETIA.Common.UI.UIControls;
using ZALVETIA.Common.UI.UIControls.ContentControlView;
using ZALVETIA.Common.UI.UIControls.LevelUp;
using ZALVETIA.Common.UI.UIControls.Sale;
using ZALVETIA.Common.UI.UserInterface.ExternalBonusGame;
using ZALVETIA.Common.UI.UserInterface.MultiplyingText;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ReelsEngine;
using ReelsEngine.Ext.Resolver;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Slots.Common.StagesBase.Events;
using Slots.Common.UI;
using System;
using ZALVETIA.Common.UI.UserInterface;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus281
{
    public partial class Bonus281ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
    {
#region Routines

#region Action: ActionRoutine21

        /// <summary>
        /// The digit after Prize in the method name is copied into the event name.
        /// Prize7dimmedReward_Prize0 sends prize_0 and Prize7dimmedReward_Prize5 sends prize_5, so
        /// these six methods cover indexes 0 to 5 for the one field _prize_7dimmed_reward.
        /// </summary>
        public void Prize7dimmedReward_Prize0()
        {
            // If _prize_7dimmed_reward holds null, reading StateMachine throws
            // NullReferenceException before any event is sent; otherwise the call gives no sign of
            // success or failure, because the method returns void.
            _prize_7dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize7dimmedReward_Prize1()
        {
            _prize_7dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize7dimmedReward_Prize2()
        {
            _prize_7dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize7dimmedReward_Prize3()
        {
            _prize_7dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize7dimmedReward_Prize4()
        {
            _prize_7dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize7dimmedReward_Prize5()
        {
            _prize_7dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine46

        /// <summary>
        /// This region opens the six-event set that every plain _prize_N group from 8 to 17 uses:
        /// static, win and empty, plus dimmed_static, dimmed_win and dimmed_empty. Method suffixes
        /// map to snake case, so Prize8_DimmedWin sends dimmed_win.
        /// </summary>
        public void Prize8_Static()
        {
            // Only the literal reaches the state machine. Renaming Prize8_Static leaves the event
            // unchanged, while editing the word static changes which event _prize_8 receives.
            _prize_8.StateMachine.SendEvent("static");
        }

        public void Prize8_Win()
        {
            _prize_8.StateMachine.SendEvent("win");
        }

        public void Prize8_Empty()
        {
            _prize_8.StateMachine.SendEvent("empty");
        }

        /// <summary>
        /// Each Dimmed method sends its plain partner's word with a dimmed_ prefix: Prize8_Empty
        /// sends empty and Prize8_DimmedEmpty sends dimmed_empty. Nothing in this class links the
        /// two; any pairing of states belongs to the state machine.
        /// </summary>
        public void Prize8_DimmedStatic()
        {
            _prize_8.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize8_DimmedWin()
        {
            _prize_8.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize8_DimmedEmpty()
        {
            _prize_8.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine47

        /// <summary>
        /// _prize_8reward receives only index events. The index does not depend on the element
        /// number, so Prize8reward_Prize3 and Prize15reward_Prize3 both send prize_3, each to its
        /// own field.
        /// </summary>
        public void Prize8reward_Prize0()
        {
            _prize_8reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize8reward_Prize1()
        {
            _prize_8reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize8reward_Prize2()
        {
            _prize_8reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize8reward_Prize3()
        {
            _prize_8reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize8reward_Prize4()
        {
            _prize_8reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize8reward_Prize5()
        {
            _prize_8reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine48

        /// <summary>
        /// The dimmed reward field gets exactly the same event names as _prize_8reward. Only the
        /// target field tells the two families apart, so a copied method must have its field
        /// changed as well as its name, or the event reaches the wrong element.
        /// </summary>
        public void Prize8dimmedReward_Prize0()
        {
            _prize_8dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize8dimmedReward_Prize1()
        {
            _prize_8dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize8dimmedReward_Prize2()
        {
            _prize_8dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize8dimmedReward_Prize3()
        {
            _prize_8dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize8dimmedReward_Prize4()
        {
            _prize_8dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize8dimmedReward_Prize5()
        {
            _prize_8dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine128

        /// <summary>
        /// Same static, win, empty and dimmed_ set as for _prize_8, aimed at _prize_9. Nothing here
        /// stops Prize9_Win and Prize9_DimmedWin from being called back to back; whether the second
        /// event applies from the state the first one reached is for the state machine to decide.
        /// </summary>
        public void Prize9_Static()
        {
            _prize_9.StateMachine.SendEvent("static");
        }

        public void Prize9_Win()
        {
            _prize_9.StateMachine.SendEvent("win");
        }

        public void Prize9_Empty()
        {
            _prize_9.StateMachine.SendEvent("empty");
        }

        public void Prize9_DimmedStatic()
        {
            _prize_9.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize9_DimmedWin()
        {
            _prize_9.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize9_DimmedEmpty()
        {
            _prize_9.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine129

        /// <summary>
        /// One case traced: Prize9reward_Prize2 reads _prize_9reward, takes its StateMachine, calls
        /// SendEvent with prize_2, then returns without touching any other field.
        /// </summary>
        public void Prize9reward_Prize0()
        {
            _prize_9reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize9reward_Prize1()
        {
            _prize_9reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize9reward_Prize2()
        {
            _prize_9reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize9reward_Prize3()
        {
            _prize_9reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize9reward_Prize4()
        {
            _prize_9reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize9reward_Prize5()
        {
            _prize_9reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine130

        /// <summary>
        /// The method prefix Prize9dimmedReward corresponds to the field _prize_9dimmed_reward. The
        /// events follow the same prize_0 to prize_5 naming as the reward family.
        /// </summary>
        public void Prize9dimmedReward_Prize0()
        {
            _prize_9dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize9dimmedReward_Prize1()
        {
            _prize_9dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize9dimmedReward_Prize2()
        {
            _prize_9dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize9dimmedReward_Prize3()
        {
            _prize_9dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize9dimmedReward_Prize4()
        {
            _prize_9dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize9dimmedReward_Prize5()
        {
            _prize_9dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine149

        /// <summary>
        /// Element 10 uses the six state events. Each method sends one event and keeps no record of
        /// it, so calling Prize10_Static twice sends static twice. Any filtering of repeats has to
        /// happen in the state machine or in the caller.
        /// </summary>
        public void Prize10_Static()
        {
            _prize_10.StateMachine.SendEvent("static");
        }

        public void Prize10_Win()
        {
            _prize_10.StateMachine.SendEvent("win");
        }

        public void Prize10_Empty()
        {
            _prize_10.StateMachine.SendEvent("empty");
        }

        public void Prize10_DimmedStatic()
        {
            _prize_10.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize10_DimmedWin()
        {
            _prize_10.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize10_DimmedEmpty()
        {
            _prize_10.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine150

        /// <summary>
        /// Prize10reward_Prize4 sends prize_4, not prize_10 or prize_14: the element number only
        /// picks the field, and the trailing digit alone picks the event.
        /// </summary>
        public void Prize10reward_Prize0()
        {
            _prize_10reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize10reward_Prize1()
        {
            _prize_10reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize10reward_Prize2()
        {
            _prize_10reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize10reward_Prize3()
        {
            _prize_10reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize10reward_Prize4()
        {
            _prize_10reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize10reward_Prize5()
        {
            _prize_10reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine151

        /// <summary>
        /// These methods take no argument, so there is nothing to range-check. An index outside 0
        /// to 5 could only be sent by adding a method with a new literal.
        /// </summary>
        public void Prize10dimmedReward_Prize0()
        {
            _prize_10dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize10dimmedReward_Prize1()
        {
            _prize_10dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize10dimmedReward_Prize2()
        {
            _prize_10dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize10dimmedReward_Prize3()
        {
            _prize_10dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize10dimmedReward_Prize4()
        {
            _prize_10dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize10dimmedReward_Prize5()
        {
            _prize_10dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine178

        /// <summary>
        /// State events for element 11. All six bodies are single unconditional statements, so
        /// their effect depends entirely on the state _prize_11's machine is in at the moment of
        /// the call.
        /// </summary>
        public void Prize11_Static()
        {
            _prize_11.StateMachine.SendEvent("static");
        }

        public void Prize11_Win()
        {
            _prize_11.StateMachine.SendEvent("win");
        }

        public void Prize11_Empty()
        {
            _prize_11.StateMachine.SendEvent("empty");
        }

        public void Prize11_DimmedStatic()
        {
            _prize_11.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize11_DimmedWin()
        {
            _prize_11.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize11_DimmedEmpty()
        {
            _prize_11.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine179

        /// <summary>
        /// Every _prize_Nreward family here, 8 through 17, has exactly these six methods, prize_0
        /// to prize_5; this one targets _prize_11reward.
        /// </summary>
        public void Prize11reward_Prize0()
        {
            _prize_11reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize11reward_Prize1()
        {
            _prize_11reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize11reward_Prize2()
        {
            _prize_11reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize11reward_Prize3()
        {
            _prize_11reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize11reward_Prize4()
        {
            _prize_11reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize11reward_Prize5()
        {
            _prize_11reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine180

        /// <summary>
        /// Each method returns as soon as SendEvent returns. Whether the resulting transition or
        /// animation has finished by then depends on the state machine, not on this code.
        /// </summary>
        public void Prize11dimmedReward_Prize0()
        {
            _prize_11dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize11dimmedReward_Prize1()
        {
            _prize_11dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize11dimmedReward_Prize2()
        {
            _prize_11dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize11dimmedReward_Prize3()
        {
            _prize_11dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize11dimmedReward_Prize4()
        {
            _prize_11dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize11dimmedReward_Prize5()
        {
            _prize_11dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine207

        /// <summary>
        /// For example, Prize12_DimmedStatic sends dimmed_static to _prize_12, and Prize12_Static
        /// sends static. Both share the root word and differ only by the prefix.
        /// </summary>
        public void Prize12_Static()
        {
            _prize_12.StateMachine.SendEvent("static");
        }

        public void Prize12_Win()
        {
            _prize_12.StateMachine.SendEvent("win");
        }

        public void Prize12_Empty()
        {
            _prize_12.StateMachine.SendEvent("empty");
        }

        public void Prize12_DimmedStatic()
        {
            _prize_12.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize12_DimmedWin()
        {
            _prize_12.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize12_DimmedEmpty()
        {
            _prize_12.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine208

        /// <summary>
        /// These methods are public and parameterless, so any code holding a reference to this
        /// control can invoke them. None of them touches an element other than _prize_12reward.
        /// </summary>
        public void Prize12reward_Prize0()
        {
            _prize_12reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize12reward_Prize1()
        {
            _prize_12reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize12reward_Prize2()
        {
            _prize_12reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize12reward_Prize3()
        {
            _prize_12reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize12reward_Prize4()
        {
            _prize_12reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize12reward_Prize5()
        {
            _prize_12reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine209

        /// <summary>
        /// Each literal is written separately at its own call site. Editing prize_3 here changes
        /// only what _prize_12dimmed_reward receives; the same word in other families stays as it
        /// is.
        /// </summary>
        public void Prize12dimmedReward_Prize0()
        {
            _prize_12dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize12dimmedReward_Prize1()
        {
            _prize_12dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize12dimmedReward_Prize2()
        {
            _prize_12dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize12dimmedReward_Prize3()
        {
            _prize_12dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize12dimmedReward_Prize4()
        {
            _prize_12dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize12dimmedReward_Prize5()
        {
            _prize_12dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine233

        /// <summary>
        /// State events for element 13, declared in the same order as every other plain _prize_N
        /// group, from static to dimmed_empty. The order of declaration has no effect on behavior.
        /// </summary>
        public void Prize13_Static()
        {
            _prize_13.StateMachine.SendEvent("static");
        }

        public void Prize13_Win()
        {
            _prize_13.StateMachine.SendEvent("win");
        }

        public void Prize13_Empty()
        {
            _prize_13.StateMachine.SendEvent("empty");
        }

        public void Prize13_DimmedStatic()
        {
            _prize_13.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize13_DimmedWin()
        {
            _prize_13.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize13_DimmedEmpty()
        {
            _prize_13.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine234

        /// <summary>
        /// Prize13reward_Prize5 sends prize_5 to _prize_13reward and nothing else. No dimmed
        /// counterpart is sent with it, so a caller that wants both elements updated must also call
        /// Prize13dimmedReward_Prize5.
        /// </summary>
        public void Prize13reward_Prize0()
        {
            _prize_13reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize13reward_Prize1()
        {
            _prize_13reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize13reward_Prize2()
        {
            _prize_13reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize13reward_Prize3()
        {
            _prize_13reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize13reward_Prize4()
        {
            _prize_13reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize13reward_Prize5()
        {
            _prize_13reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine235

        /// <summary>
        /// Same index names as the reward family above, but they go to the separate field
        /// _prize_13dimmed_reward.
        /// </summary>
        public void Prize13dimmedReward_Prize0()
        {
            _prize_13dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize13dimmedReward_Prize1()
        {
            _prize_13dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize13dimmedReward_Prize2()
        {
            _prize_13dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize13dimmedReward_Prize3()
        {
            _prize_13dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize13dimmedReward_Prize4()
        {
            _prize_13dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize13dimmedReward_Prize5()
        {
            _prize_13dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine265

        /// <summary>
        /// State events for element 14. These calls carry only an event name, never a count or an
        /// amount, so the machine can only react to which of the six words it receives.
        /// </summary>
        public void Prize14_Static()
        {
            _prize_14.StateMachine.SendEvent("static");
        }

        public void Prize14_Win()
        {
            _prize_14.StateMachine.SendEvent("win");
        }

        public void Prize14_Empty()
        {
            _prize_14.StateMachine.SendEvent("empty");
        }

        public void Prize14_DimmedStatic()
        {
            _prize_14.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize14_DimmedWin()
        {
            _prize_14.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize14_DimmedEmpty()
        {
            _prize_14.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine266

        /// <summary>
        /// For K from 0 to 5, Prize14reward_PrizeK sends prize_K to _prize_14reward. For example, K
        /// = 2 gives Prize14reward_Prize2 and the event prize_2.
        /// </summary>
        public void Prize14reward_Prize0()
        {
            _prize_14reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize14reward_Prize1()
        {
            _prize_14reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize14reward_Prize2()
        {
            _prize_14reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize14reward_Prize3()
        {
            _prize_14reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize14reward_Prize4()
        {
            _prize_14reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize14reward_Prize5()
        {
            _prize_14reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine267

        /// <summary>
        /// The mapping is the same as in the reward family: Prize14dimmedReward_Prize1 sends
        /// prize_1 to _prize_14dimmed_reward.
        /// </summary>
        public void Prize14dimmedReward_Prize0()
        {
            _prize_14dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize14dimmedReward_Prize1()
        {
            _prize_14dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize14dimmedReward_Prize2()
        {
            _prize_14dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize14dimmedReward_Prize3()
        {
            _prize_14dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize14dimmedReward_Prize4()
        {
            _prize_14dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize14dimmedReward_Prize5()
        {
            _prize_14dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine291

        /// <summary>
        /// Prize15_Empty and Prize15_DimmedEmpty send empty and dimmed_empty. Like all six methods
        /// in this group, they address _prize_15 only.
        /// </summary>
        public void Prize15_Static()
        {
            _prize_15.StateMachine.SendEvent("static");
        }

        public void Prize15_Win()
        {
            _prize_15.StateMachine.SendEvent("win");
        }

        public void Prize15_Empty()
        {
            _prize_15.StateMachine.SendEvent("empty");
        }

        public void Prize15_DimmedStatic()
        {
            _prize_15.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize15_DimmedWin()
        {
            _prize_15.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize15_DimmedEmpty()
        {
            _prize_15.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine292

        /// <summary>
        /// Index events for _prize_15reward. The method's digit and the event's digit must be
        /// edited together, or the method name would no longer describe what it sends.
        /// </summary>
        public void Prize15reward_Prize0()
        {
            _prize_15reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize15reward_Prize1()
        {
            _prize_15reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize15reward_Prize2()
        {
            _prize_15reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize15reward_Prize3()
        {
            _prize_15reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize15reward_Prize4()
        {
            _prize_15reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize15reward_Prize5()
        {
            _prize_15reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine293

        /// <summary>
        /// Dimmed reward indexes for element 15, sent one at a time. Moving from one index to
        /// another takes a second call, such as Prize15dimmedReward_Prize0 followed by
        /// Prize15dimmedReward_Prize1.
        /// </summary>
        public void Prize15dimmedReward_Prize0()
        {
            _prize_15dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize15dimmedReward_Prize1()
        {
            _prize_15dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize15dimmedReward_Prize2()
        {
            _prize_15dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize15dimmedReward_Prize3()
        {
            _prize_15dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize15dimmedReward_Prize4()
        {
            _prize_15dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize15dimmedReward_Prize5()
        {
            _prize_15dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine315

        /// <summary>
        /// State events for element 16. To tell which element a method drives, read the field in
        /// its body rather than its name, since the body alone decides the target.
        /// </summary>
        public void Prize16_Static()
        {
            _prize_16.StateMachine.SendEvent("static");
        }

        public void Prize16_Win()
        {
            _prize_16.StateMachine.SendEvent("win");
        }

        public void Prize16_Empty()
        {
            _prize_16.StateMachine.SendEvent("empty");
        }

        public void Prize16_DimmedStatic()
        {
            _prize_16.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize16_DimmedWin()
        {
            _prize_16.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize16_DimmedEmpty()
        {
            _prize_16.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine316

        /// <summary>
        /// Index events for _prize_16reward, traced: Prize16reward_Prize0 sends prize_0, and
        /// Prize16reward_Prize5 sends prize_5.
        /// </summary>
        public void Prize16reward_Prize0()
        {
            _prize_16reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize16reward_Prize1()
        {
            _prize_16reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize16reward_Prize2()
        {
            _prize_16reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize16reward_Prize3()
        {
            _prize_16reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize16reward_Prize4()
        {
            _prize_16reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize16reward_Prize5()
        {
            _prize_16reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine317

        /// <summary>
        /// Dimmed reward indexes for element 16. This class makes no attempt to keep them in step
        /// with _prize_16reward; each call affects one field only.
        /// </summary>
        public void Prize16dimmedReward_Prize0()
        {
            _prize_16dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize16dimmedReward_Prize1()
        {
            _prize_16dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize16dimmedReward_Prize2()
        {
            _prize_16dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize16dimmedReward_Prize3()
        {
            _prize_16dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize16dimmedReward_Prize4()
        {
            _prize_16dimmed_reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize16dimmedReward_Prize5()
        {
            _prize_16dimmed_reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine342

        /// <summary>
        /// State events for element 17, the highest-numbered element addressed here. The six words
        /// are the same as for 8 to 16, so the same event vocabulary serves each plain prize
        /// element.
        /// </summary>
        public void Prize17_Static()
        {
            _prize_17.StateMachine.SendEvent("static");
        }

        public void Prize17_Win()
        {
            _prize_17.StateMachine.SendEvent("win");
        }

        public void Prize17_Empty()
        {
            _prize_17.StateMachine.SendEvent("empty");
        }

        public void Prize17_DimmedStatic()
        {
            _prize_17.StateMachine.SendEvent("dimmed_static");
        }

        public void Prize17_DimmedWin()
        {
            _prize_17.StateMachine.SendEvent("dimmed_win");
        }

        public void Prize17_DimmedEmpty()
        {
            _prize_17.StateMachine.SendEvent("dimmed_empty");
        }

#endregion


#region Action: ActionRoutine343

        /// <summary>
        /// Index events for _prize_17reward. Prize17reward_Prize3 sends prize_3 and changes no
        /// other field.
        /// </summary>
        public void Prize17reward_Prize0()
        {
            _prize_17reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize17reward_Prize1()
        {
            _prize_17reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize17reward_Prize2()
        {
            _prize_17reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize17reward_Prize3()
        {
            _prize_17reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize17reward_Prize4()
        {
            _prize_17reward.StateMachine.SendEvent("prize_4");
        }

        public void Prize17reward_Prize5()
        {
            _prize_17reward.StateMachine.SendEvent("prize_5");
        }

#endregion


#region Action: ActionRoutine344

        /// <summary>
        /// The last family in the class, for element 17. Prize17dimmedReward_Prize4 sends prize_4
        /// to _prize_17dimmed_reward, using the same digit-to-event rule as every other reward
        /// family.
        /// </summary>
        public void Prize17dimmedReward_Prize0()
        {
            _prize_17dimmed_reward.StateMachine.SendEvent("prize_0");
        }

        public void Prize17dimmedReward_Prize1()
        {
            _prize_17dimmed_reward.StateMachine.SendEvent("prize_1");
        }

        public void Prize17dimmedReward_Prize2()
        {
            _prize_17dimmed_reward.StateMachine.SendEvent("prize_2");
        }

        public void Prize17dimmedReward_Prize3()
        {
            _prize_17dimmed_reward.StateMachine.SendEvent("prize_3");
        }

        public void Prize17dimmedReward_Prize4()
        {
            _prize_17dimmed_reward.StateMachine.SendEvent("prize_4");
        }

#endregion

#endregion
	}
}
