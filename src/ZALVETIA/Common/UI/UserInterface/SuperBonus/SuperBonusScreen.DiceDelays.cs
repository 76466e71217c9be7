/*
 * Gives the super bonus screen one public, parameterless method per dice and cue. Each method
 * sends a fixed event name to the StateMachine of one dice field, _dice2 to _dice9, and returns.
 * No value is computed and no state is kept here, and this code checks no order between calls;
 * what an event does in the machine's current state is up to that dice's machine. For _dice3 to
 * _dice8 the set is noDice, showDice and hideDice, then smallDelay1 to 12 and bigDelay1 to 12. The
 * number in each method name is the number in its event string; _dice2 methods here run
 * smallDelay4 to 12 and bigDelay1 to 12, and _dice9 methods run to smallDelay9.
 */
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
	public partial class SuperBonusScreen : PopupV3Layout<Unit>, ISuperBonusScreen
	{
		/// <summary>
		/// Forwards the event to _dice2's StateMachine and does nothing else: no guard, no return
		/// value, no record that it was sent. If _dice2 has not been assigned when this runs,
		/// dereferencing it throws a NullReferenceException, so the dice fields must be set before
		/// any of these methods is called.
		/// </summary>
		public void Dice2_SmallDelay4()
		{
			// The event name is a plain string literal, so a misspelling still compiles; it has to
			// match the event name the dice's state machine is built with, and the compiler cannot
			// check that link.
			_dice2.StateMachine.SendEvent("smallDelay4");
		}

		public void Dice2_SmallDelay5()
		{
			_dice2.StateMachine.SendEvent("smallDelay5");
		}

		public void Dice2_SmallDelay6()
		{
			_dice2.StateMachine.SendEvent("smallDelay6");
		}

		public void Dice2_SmallDelay7()
		{
			_dice2.StateMachine.SendEvent("smallDelay7");
		}

		public void Dice2_SmallDelay8()
		{
			_dice2.StateMachine.SendEvent("smallDelay8");
		}

		public void Dice2_SmallDelay9()
		{
			_dice2.StateMachine.SendEvent("smallDelay9");
		}

		public void Dice2_SmallDelay10()
		{
			_dice2.StateMachine.SendEvent("smallDelay10");
		}

		public void Dice2_SmallDelay11()
		{
			_dice2.StateMachine.SendEvent("smallDelay11");
		}

		public void Dice2_SmallDelay12()
		{
			_dice2.StateMachine.SendEvent("smallDelay12");
		}

		/// <summary>
		/// The bigDelay family mirrors smallDelay: the trailing number is copied unchanged from
		/// method name to event string, so Dice2_BigDelay3 sends "bigDelay3". Nothing in this code
		/// maps the number to a duration or any other value.
		/// </summary>
		public void Dice2_BigDelay1()
		{
			_dice2.StateMachine.SendEvent("bigDelay1");
		}

		public void Dice2_BigDelay2()
		{
			_dice2.StateMachine.SendEvent("bigDelay2");
		}

		public void Dice2_BigDelay3()
		{
			_dice2.StateMachine.SendEvent("bigDelay3");
		}

		public void Dice2_BigDelay4()
		{
			_dice2.StateMachine.SendEvent("bigDelay4");
		}

		public void Dice2_BigDelay5()
		{
			_dice2.StateMachine.SendEvent("bigDelay5");
		}

		public void Dice2_BigDelay6()
		{
			_dice2.StateMachine.SendEvent("bigDelay6");
		}

		public void Dice2_BigDelay7()
		{
			_dice2.StateMachine.SendEvent("bigDelay7");
		}

		public void Dice2_BigDelay8()
		{
			_dice2.StateMachine.SendEvent("bigDelay8");
		}

		public void Dice2_BigDelay9()
		{
			_dice2.StateMachine.SendEvent("bigDelay9");
		}

		public void Dice2_BigDelay10()
		{
			_dice2.StateMachine.SendEvent("bigDelay10");
		}

		public void Dice2_BigDelay11()
		{
			_dice2.StateMachine.SendEvent("bigDelay11");
		}

		public void Dice2_BigDelay12()
		{
			_dice2.StateMachine.SendEvent("bigDelay12");
		}

		/// <summary>
		/// _dice3's methods begin with the three unnumbered events noDice, showDice and hideDice.
		/// Like every method here, each one only sends its string and leaves the effect of the
		/// event to the receiving machine.
		/// </summary>
		public void Dice3_NoDice()
		{
			_dice3.StateMachine.SendEvent("noDice");
		}

		public void Dice3_ShowDice()
		{
			// showDice and hideDice are separate events rather than one toggle, so calling
			// Dice3_ShowDice twice sends "showDice" twice; this code does not skip the repeat, and
			// how the second one is handled is decided by the state machine.
			_dice3.StateMachine.SendEvent("showDice");
		}

		public void Dice3_HideDice()
		{
			_dice3.StateMachine.SendEvent("hideDice");
		}

		/// <summary>
		/// For _dice3 the smallDelay events run 1 to 12 and the bigDelay events 1 to 12, which
		/// gives 27 methods together with the three above. Every dice uses the same event strings,
		/// and only the field a call goes through decides where the event lands: Dice3_SmallDelay5
		/// and Dice4_SmallDelay5 send an identical string, one to _dice3's StateMachine and one to
		/// _dice4's.
		/// </summary>
		public void Dice3_SmallDelay1()
		{
			_dice3.StateMachine.SendEvent("smallDelay1");
		}

		public void Dice3_SmallDelay2()
		{
			_dice3.StateMachine.SendEvent("smallDelay2");
		}

		public void Dice3_SmallDelay3()
		{
			_dice3.StateMachine.SendEvent("smallDelay3");
		}

		public void Dice3_SmallDelay4()
		{
			_dice3.StateMachine.SendEvent("smallDelay4");
		}

		public void Dice3_SmallDelay5()
		{
			_dice3.StateMachine.SendEvent("smallDelay5");
		}

		public void Dice3_SmallDelay6()
		{
			_dice3.StateMachine.SendEvent("smallDelay6");
		}

		public void Dice3_SmallDelay7()
		{
			_dice3.StateMachine.SendEvent("smallDelay7");
		}

		public void Dice3_SmallDelay8()
		{
			_dice3.StateMachine.SendEvent("smallDelay8");
		}

		public void Dice3_SmallDelay9()
		{
			_dice3.StateMachine.SendEvent("smallDelay9");
		}

		public void Dice3_SmallDelay10()
		{
			_dice3.StateMachine.SendEvent("smallDelay10");
		}

		public void Dice3_SmallDelay11()
		{
			_dice3.StateMachine.SendEvent("smallDelay11");
		}

		public void Dice3_SmallDelay12()
		{
			_dice3.StateMachine.SendEvent("smallDelay12");
		}

		/// <summary>
		/// Worked case: Dice3_BigDelay12 sends "bigDelay12" to _dice3's machine. No method here
		/// takes the number as a parameter, so every delay value a caller can reach is one of the
		/// literals written out in this class.
		/// </summary>
		public void Dice3_BigDelay1()
		{
			_dice3.StateMachine.SendEvent("bigDelay1");
		}

		public void Dice3_BigDelay2()
		{
			_dice3.StateMachine.SendEvent("bigDelay2");
		}

		public void Dice3_BigDelay3()
		{
			_dice3.StateMachine.SendEvent("bigDelay3");
		}

		public void Dice3_BigDelay4()
		{
			_dice3.StateMachine.SendEvent("bigDelay4");
		}

		public void Dice3_BigDelay5()
		{
			_dice3.StateMachine.SendEvent("bigDelay5");
		}

		public void Dice3_BigDelay6()
		{
			_dice3.StateMachine.SendEvent("bigDelay6");
		}

		public void Dice3_BigDelay7()
		{
			_dice3.StateMachine.SendEvent("bigDelay7");
		}

		public void Dice3_BigDelay8()
		{
			_dice3.StateMachine.SendEvent("bigDelay8");
		}

		public void Dice3_BigDelay9()
		{
			_dice3.StateMachine.SendEvent("bigDelay9");
		}

		public void Dice3_BigDelay10()
		{
			_dice3.StateMachine.SendEvent("bigDelay10");
		}

		public void Dice3_BigDelay11()
		{
			_dice3.StateMachine.SendEvent("bigDelay11");
		}

		public void Dice3_BigDelay12()
		{
			_dice3.StateMachine.SendEvent("bigDelay12");
		}

		/// <summary>
		/// _dice4 repeats the _dice3 layout exactly, with only the field changed. No code is shared
		/// between the dice, so a change to one dice's method or event string is not carried over
		/// to the matching method of the other dice.
		/// </summary>
		public void Dice4_NoDice()
		{
			_dice4.StateMachine.SendEvent("noDice");
		}

		public void Dice4_ShowDice()
		{
			_dice4.StateMachine.SendEvent("showDice");
		}

		public void Dice4_HideDice()
		{
			_dice4.StateMachine.SendEvent("hideDice");
		}

		public void Dice4_SmallDelay1()
		{
			_dice4.StateMachine.SendEvent("smallDelay1");
		}

		public void Dice4_SmallDelay2()
		{
			_dice4.StateMachine.SendEvent("smallDelay2");
		}

		public void Dice4_SmallDelay3()
		{
			_dice4.StateMachine.SendEvent("smallDelay3");
		}

		public void Dice4_SmallDelay4()
		{
			_dice4.StateMachine.SendEvent("smallDelay4");
		}

		public void Dice4_SmallDelay5()
		{
			_dice4.StateMachine.SendEvent("smallDelay5");
		}

		public void Dice4_SmallDelay6()
		{
			_dice4.StateMachine.SendEvent("smallDelay6");
		}

		public void Dice4_SmallDelay7()
		{
			_dice4.StateMachine.SendEvent("smallDelay7");
		}

		public void Dice4_SmallDelay8()
		{
			_dice4.StateMachine.SendEvent("smallDelay8");
		}

		public void Dice4_SmallDelay9()
		{
			_dice4.StateMachine.SendEvent("smallDelay9");
		}

		public void Dice4_SmallDelay10()
		{
			_dice4.StateMachine.SendEvent("smallDelay10");
		}

		public void Dice4_SmallDelay11()
		{
			_dice4.StateMachine.SendEvent("smallDelay11");
		}

		public void Dice4_SmallDelay12()
		{
			_dice4.StateMachine.SendEvent("smallDelay12");
		}

		public void Dice4_BigDelay1()
		{
			_dice4.StateMachine.SendEvent("bigDelay1");
		}

		public void Dice4_BigDelay2()
		{
			_dice4.StateMachine.SendEvent("bigDelay2");
		}

		public void Dice4_BigDelay3()
		{
			_dice4.StateMachine.SendEvent("bigDelay3");
		}

		public void Dice4_BigDelay4()
		{
			_dice4.StateMachine.SendEvent("bigDelay4");
		}

		public void Dice4_BigDelay5()
		{
			_dice4.StateMachine.SendEvent("bigDelay5");
		}

		public void Dice4_BigDelay6()
		{
			_dice4.StateMachine.SendEvent("bigDelay6");
		}

		public void Dice4_BigDelay7()
		{
			_dice4.StateMachine.SendEvent("bigDelay7");
		}

		public void Dice4_BigDelay8()
		{
			_dice4.StateMachine.SendEvent("bigDelay8");
		}

		public void Dice4_BigDelay9()
		{
			_dice4.StateMachine.SendEvent("bigDelay9");
		}

		public void Dice4_BigDelay10()
		{
			_dice4.StateMachine.SendEvent("bigDelay10");
		}

		public void Dice4_BigDelay11()
		{
			_dice4.StateMachine.SendEvent("bigDelay11");
		}

		public void Dice4_BigDelay12()
		{
			_dice4.StateMachine.SendEvent("bigDelay12");
		}

		/// <summary>
		/// Each call returns as soon as SendEvent returns. This code neither waits for a transition
		/// to finish nor reads the machine's state afterwards, so a caller that sends two events in
		/// a row gets no signal from here of when the first has taken effect.
		/// </summary>
		public void Dice5_NoDice()
		{
			_dice5.StateMachine.SendEvent("noDice");
		}

		public void Dice5_ShowDice()
		{
			_dice5.StateMachine.SendEvent("showDice");
		}

		public void Dice5_HideDice()
		{
			_dice5.StateMachine.SendEvent("hideDice");
		}

		public void Dice5_SmallDelay1()
		{
			_dice5.StateMachine.SendEvent("smallDelay1");
		}

		public void Dice5_SmallDelay2()
		{
			_dice5.StateMachine.SendEvent("smallDelay2");
		}

		public void Dice5_SmallDelay3()
		{
			_dice5.StateMachine.SendEvent("smallDelay3");
		}

		public void Dice5_SmallDelay4()
		{
			_dice5.StateMachine.SendEvent("smallDelay4");
		}

		public void Dice5_SmallDelay5()
		{
			_dice5.StateMachine.SendEvent("smallDelay5");
		}

		public void Dice5_SmallDelay6()
		{
			_dice5.StateMachine.SendEvent("smallDelay6");
		}

		public void Dice5_SmallDelay7()
		{
			_dice5.StateMachine.SendEvent("smallDelay7");
		}

		public void Dice5_SmallDelay8()
		{
			_dice5.StateMachine.SendEvent("smallDelay8");
		}

		public void Dice5_SmallDelay9()
		{
			_dice5.StateMachine.SendEvent("smallDelay9");
		}

		public void Dice5_SmallDelay10()
		{
			_dice5.StateMachine.SendEvent("smallDelay10");
		}

		public void Dice5_SmallDelay11()
		{
			_dice5.StateMachine.SendEvent("smallDelay11");
		}

		public void Dice5_SmallDelay12()
		{
			_dice5.StateMachine.SendEvent("smallDelay12");
		}

		public void Dice5_BigDelay1()
		{
			_dice5.StateMachine.SendEvent("bigDelay1");
		}

		public void Dice5_BigDelay2()
		{
			_dice5.StateMachine.SendEvent("bigDelay2");
		}

		public void Dice5_BigDelay3()
		{
			_dice5.StateMachine.SendEvent("bigDelay3");
		}

		public void Dice5_BigDelay4()
		{
			_dice5.StateMachine.SendEvent("bigDelay4");
		}

		public void Dice5_BigDelay5()
		{
			_dice5.StateMachine.SendEvent("bigDelay5");
		}

		public void Dice5_BigDelay6()
		{
			_dice5.StateMachine.SendEvent("bigDelay6");
		}

		public void Dice5_BigDelay7()
		{
			_dice5.StateMachine.SendEvent("bigDelay7");
		}

		public void Dice5_BigDelay8()
		{
			_dice5.StateMachine.SendEvent("bigDelay8");
		}

		public void Dice5_BigDelay9()
		{
			_dice5.StateMachine.SendEvent("bigDelay9");
		}

		public void Dice5_BigDelay10()
		{
			_dice5.StateMachine.SendEvent("bigDelay10");
		}

		public void Dice5_BigDelay11()
		{
			_dice5.StateMachine.SendEvent("bigDelay11");
		}

		public void Dice5_BigDelay12()
		{
			_dice5.StateMachine.SendEvent("bigDelay12");
		}

		/// <summary>
		/// _dice6 has the same 27-method layout. Each method name has to stay in step with its
		/// event string; Dice6_SmallDelay11 sending "smallDelay11" shows the pattern that any
		/// renamed or added method must follow.
		/// </summary>
		public void Dice6_NoDice()
		{
			_dice6.StateMachine.SendEvent("noDice");
		}

		public void Dice6_ShowDice()
		{
			_dice6.StateMachine.SendEvent("showDice");
		}

		public void Dice6_HideDice()
		{
			_dice6.StateMachine.SendEvent("hideDice");
		}

		public void Dice6_SmallDelay1()
		{
			_dice6.StateMachine.SendEvent("smallDelay1");
		}

		public void Dice6_SmallDelay2()
		{
			_dice6.StateMachine.SendEvent("smallDelay2");
		}

		public void Dice6_SmallDelay3()
		{
			_dice6.StateMachine.SendEvent("smallDelay3");
		}

		public void Dice6_SmallDelay4()
		{
			_dice6.StateMachine.SendEvent("smallDelay4");
		}

		public void Dice6_SmallDelay5()
		{
			_dice6.StateMachine.SendEvent("smallDelay5");
		}

		public void Dice6_SmallDelay6()
		{
			_dice6.StateMachine.SendEvent("smallDelay6");
		}

		public void Dice6_SmallDelay7()
		{
			_dice6.StateMachine.SendEvent("smallDelay7");
		}

		public void Dice6_SmallDelay8()
		{
			_dice6.StateMachine.SendEvent("smallDelay8");
		}

		public void Dice6_SmallDelay9()
		{
			_dice6.StateMachine.SendEvent("smallDelay9");
		}

		public void Dice6_SmallDelay10()
		{
			_dice6.StateMachine.SendEvent("smallDelay10");
		}

		public void Dice6_SmallDelay11()
		{
			_dice6.StateMachine.SendEvent("smallDelay11");
		}

		public void Dice6_SmallDelay12()
		{
			_dice6.StateMachine.SendEvent("smallDelay12");
		}

		public void Dice6_BigDelay1()
		{
			_dice6.StateMachine.SendEvent("bigDelay1");
		}

		public void Dice6_BigDelay2()
		{
			_dice6.StateMachine.SendEvent("bigDelay2");
		}

		public void Dice6_BigDelay3()
		{
			_dice6.StateMachine.SendEvent("bigDelay3");
		}

		public void Dice6_BigDelay4()
		{
			_dice6.StateMachine.SendEvent("bigDelay4");
		}

		public void Dice6_BigDelay5()
		{
			_dice6.StateMachine.SendEvent("bigDelay5");
		}

		public void Dice6_BigDelay6()
		{
			_dice6.StateMachine.SendEvent("bigDelay6");
		}

		public void Dice6_BigDelay7()
		{
			_dice6.StateMachine.SendEvent("bigDelay7");
		}

		public void Dice6_BigDelay8()
		{
			_dice6.StateMachine.SendEvent("bigDelay8");
		}

		public void Dice6_BigDelay9()
		{
			_dice6.StateMachine.SendEvent("bigDelay9");
		}

		public void Dice6_BigDelay10()
		{
			_dice6.StateMachine.SendEvent("bigDelay10");
		}

		public void Dice6_BigDelay11()
		{
			_dice6.StateMachine.SendEvent("bigDelay11");
		}

		public void Dice6_BigDelay12()
		{
			_dice6.StateMachine.SendEvent("bigDelay12");
		}

		/// <summary>
		/// The layout for _dice7 matches _dice3 to _dice6. Each method here touches only its own
		/// dice field, so calls for different dice can be mixed in any order the caller chooses
		/// without one changing another's field.
		/// </summary>
		public void Dice7_NoDice()
		{
			_dice7.StateMachine.SendEvent("noDice");
		}

		public void Dice7_ShowDice()
		{
			_dice7.StateMachine.SendEvent("showDice");
		}

		public void Dice7_HideDice()
		{
			_dice7.StateMachine.SendEvent("hideDice");
		}

		public void Dice7_SmallDelay1()
		{
			_dice7.StateMachine.SendEvent("smallDelay1");
		}

		public void Dice7_SmallDelay2()
		{
			_dice7.StateMachine.SendEvent("smallDelay2");
		}

		public void Dice7_SmallDelay3()
		{
			_dice7.StateMachine.SendEvent("smallDelay3");
		}

		public void Dice7_SmallDelay4()
		{
			_dice7.StateMachine.SendEvent("smallDelay4");
		}

		public void Dice7_SmallDelay5()
		{
			_dice7.StateMachine.SendEvent("smallDelay5");
		}

		public void Dice7_SmallDelay6()
		{
			_dice7.StateMachine.SendEvent("smallDelay6");
		}

		public void Dice7_SmallDelay7()
		{
			_dice7.StateMachine.SendEvent("smallDelay7");
		}

		public void Dice7_SmallDelay8()
		{
			_dice7.StateMachine.SendEvent("smallDelay8");
		}

		public void Dice7_SmallDelay9()
		{
			_dice7.StateMachine.SendEvent("smallDelay9");
		}

		public void Dice7_SmallDelay10()
		{
			_dice7.StateMachine.SendEvent("smallDelay10");
		}

		public void Dice7_SmallDelay11()
		{
			_dice7.StateMachine.SendEvent("smallDelay11");
		}

		public void Dice7_SmallDelay12()
		{
			_dice7.StateMachine.SendEvent("smallDelay12");
		}

		public void Dice7_BigDelay1()
		{
			_dice7.StateMachine.SendEvent("bigDelay1");
		}

		public void Dice7_BigDelay2()
		{
			_dice7.StateMachine.SendEvent("bigDelay2");
		}

		public void Dice7_BigDelay3()
		{
			_dice7.StateMachine.SendEvent("bigDelay3");
		}

		public void Dice7_BigDelay4()
		{
			_dice7.StateMachine.SendEvent("bigDelay4");
		}

		public void Dice7_BigDelay5()
		{
			_dice7.StateMachine.SendEvent("bigDelay5");
		}

		public void Dice7_BigDelay6()
		{
			_dice7.StateMachine.SendEvent("bigDelay6");
		}

		public void Dice7_BigDelay7()
		{
			_dice7.StateMachine.SendEvent("bigDelay7");
		}

		public void Dice7_BigDelay8()
		{
			_dice7.StateMachine.SendEvent("bigDelay8");
		}

		public void Dice7_BigDelay9()
		{
			_dice7.StateMachine.SendEvent("bigDelay9");
		}

		public void Dice7_BigDelay10()
		{
			_dice7.StateMachine.SendEvent("bigDelay10");
		}

		public void Dice7_BigDelay11()
		{
			_dice7.StateMachine.SendEvent("bigDelay11");
		}

		public void Dice7_BigDelay12()
		{
			_dice7.StateMachine.SendEvent("bigDelay12");
		}

		/// <summary>
		/// _dice8 has the full 27-method set too. The numbering stays 1-based for every dice, with
		/// no smallDelay0 or bigDelay0 event sent anywhere in this class.
		/// </summary>
		public void Dice8_NoDice()
		{
			_dice8.StateMachine.SendEvent("noDice");
		}

		public void Dice8_ShowDice()
		{
			_dice8.StateMachine.SendEvent("showDice");
		}

		public void Dice8_HideDice()
		{
			_dice8.StateMachine.SendEvent("hideDice");
		}

		public void Dice8_SmallDelay1()
		{
			_dice8.StateMachine.SendEvent("smallDelay1");
		}

		public void Dice8_SmallDelay2()
		{
			_dice8.StateMachine.SendEvent("smallDelay2");
		}

		public void Dice8_SmallDelay3()
		{
			_dice8.StateMachine.SendEvent("smallDelay3");
		}

		public void Dice8_SmallDelay4()
		{
			_dice8.StateMachine.SendEvent("smallDelay4");
		}

		public void Dice8_SmallDelay5()
		{
			_dice8.StateMachine.SendEvent("smallDelay5");
		}

		public void Dice8_SmallDelay6()
		{
			_dice8.StateMachine.SendEvent("smallDelay6");
		}

		public void Dice8_SmallDelay7()
		{
			_dice8.StateMachine.SendEvent("smallDelay7");
		}

		public void Dice8_SmallDelay8()
		{
			_dice8.StateMachine.SendEvent("smallDelay8");
		}

		public void Dice8_SmallDelay9()
		{
			_dice8.StateMachine.SendEvent("smallDelay9");
		}

		public void Dice8_SmallDelay10()
		{
			_dice8.StateMachine.SendEvent("smallDelay10");
		}

		public void Dice8_SmallDelay11()
		{
			_dice8.StateMachine.SendEvent("smallDelay11");
		}

		public void Dice8_SmallDelay12()
		{
			_dice8.StateMachine.SendEvent("smallDelay12");
		}

		public void Dice8_BigDelay1()
		{
			_dice8.StateMachine.SendEvent("bigDelay1");
		}

		public void Dice8_BigDelay2()
		{
			_dice8.StateMachine.SendEvent("bigDelay2");
		}

		public void Dice8_BigDelay3()
		{
			_dice8.StateMachine.SendEvent("bigDelay3");
		}

		public void Dice8_BigDelay4()
		{
			_dice8.StateMachine.SendEvent("bigDelay4");
		}

		public void Dice8_BigDelay5()
		{
			_dice8.StateMachine.SendEvent("bigDelay5");
		}

		public void Dice8_BigDelay6()
		{
			_dice8.StateMachine.SendEvent("bigDelay6");
		}

		public void Dice8_BigDelay7()
		{
			_dice8.StateMachine.SendEvent("bigDelay7");
		}

		public void Dice8_BigDelay8()
		{
			_dice8.StateMachine.SendEvent("bigDelay8");
		}

		public void Dice8_BigDelay9()
		{
			_dice8.StateMachine.SendEvent("bigDelay9");
		}

		public void Dice8_BigDelay10()
		{
			_dice8.StateMachine.SendEvent("bigDelay10");
		}

		public void Dice8_BigDelay11()
		{
			_dice8.StateMachine.SendEvent("bigDelay11");
		}

		public void Dice8_BigDelay12()
		{
			_dice8.StateMachine.SendEvent("bigDelay12");
		}

		/// <summary>
		/// _dice9's methods here are noDice, showDice, hideDice and smallDelay1 to smallDelay9.
		/// They follow the same one-line pattern as the other dice.
		/// </summary>
		public void Dice9_NoDice()
		{
			_dice9.StateMachine.SendEvent("noDice");
		}

		public void Dice9_ShowDice()
		{
			_dice9.StateMachine.SendEvent("showDice");
		}

		public void Dice9_HideDice()
		{
			_dice9.StateMachine.SendEvent("hideDice");
		}

		/// <summary>
		/// Dice9_SmallDelay1 sends "smallDelay1", the lowest delay number used. The same string
		/// sent through the _dice3 to _dice8 methods goes to those dice's machines instead.
		/// </summary>
		public void Dice9_SmallDelay1()
		{
			_dice9.StateMachine.SendEvent("smallDelay1");
		}

		public void Dice9_SmallDelay2()
		{
			_dice9.StateMachine.SendEvent("smallDelay2");
		}

		public void Dice9_SmallDelay3()
		{
			_dice9.StateMachine.SendEvent("smallDelay3");
		}

		public void Dice9_SmallDelay4()
		{
			_dice9.StateMachine.SendEvent("smallDelay4");
		}

		public void Dice9_SmallDelay5()
		{
			_dice9.StateMachine.SendEvent("smallDelay5");
		}

		public void Dice9_SmallDelay6()
		{
			_dice9.StateMachine.SendEvent("smallDelay6");
		}

		public void Dice9_SmallDelay7()
		{
			_dice9.StateMachine.SendEvent("smallDelay7");
		}

		public void Dice9_SmallDelay8()
		{
			_dice9.StateMachine.SendEvent("smallDelay8");
		}

		/// <summary>
		/// "smallDelay9" is the highest _dice9 event sent here. Like every method above, it is a
		/// single fire-and-forget call with no check on the machine's current state.
		/// </summary>
		public void Dice9_SmallDelay9()
		{
			_dice9.StateMachine.SendEvent("smallDelay9");
		}
	}
}
