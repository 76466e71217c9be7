/*
 * Forwards one fixed event name at a time to the StateMachine of one element of the bonus screen.
 * The elements are dice 9 to 12, the big text, and the sector parts at each index: bases, tier
 * sectors and little circle backgrounds for 0 to 11, plus a few plain sectors. No method reads or
 * changes any other state, returns a value or checks which state the machine is in. The caller
 * therefore decides alone which events go out and in what order. A method's name encodes both the
 * target field and the event: Dice11_SmallDelay4 sends "smallDelay4" to _dice11.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    public partial class SuperBonusScreen : PopupV3Layout<Unit>, ISuperBonusScreen
    {
        /// <summary>
        /// The number in a _dice9 delay wrapper's name and the number in its string must stay
        /// equal. Here both are 10, giving "smallDelay10". The compiler cannot check a string
        /// literal against the method name, so a mismatch would still build.
        /// </summary>
        public void Dice9_SmallDelay10()
        {
            // The event name is a plain string literal, so a misspelling still compiles. It has to
            // match the transition name that _dice9's state machine uses.
            _dice9.StateMachine.SendEvent("smallDelay10");
        }

        /// <summary>
        /// Dice9_SmallDelay11 differs from its neighbours only in the literal "smallDelay11".
        /// Editing one wrapper's string changes only that method's event.
        /// </summary>
        public void Dice9_SmallDelay11()
        {
            _dice9.StateMachine.SendEvent("smallDelay11");
        }

        public void Dice9_SmallDelay12()
        {
            _dice9.StateMachine.SendEvent("smallDelay12");
        }

        /// <summary>
        /// Big delay steps for _dice9 run from 1 to 12, and callers pick a step by name. Choosing a
        /// delay from a computed number means mapping it to a method: 3 maps to Dice9_BigDelay3 and
        /// the string "bigDelay3".
        /// </summary>
        public void Dice9_BigDelay1()
        {
            _dice9.StateMachine.SendEvent("bigDelay1");
        }

        public void Dice9_BigDelay2()
        {
            _dice9.StateMachine.SendEvent("bigDelay2");
        }

        public void Dice9_BigDelay3()
        {
            _dice9.StateMachine.SendEvent("bigDelay3");
        }

        public void Dice9_BigDelay4()
        {
            _dice9.StateMachine.SendEvent("bigDelay4");
        }

        public void Dice9_BigDelay5()
        {
            _dice9.StateMachine.SendEvent("bigDelay5");
        }

        public void Dice9_BigDelay6()
        {
            _dice9.StateMachine.SendEvent("bigDelay6");
        }

        public void Dice9_BigDelay7()
        {
            _dice9.StateMachine.SendEvent("bigDelay7");
        }

        public void Dice9_BigDelay8()
        {
            _dice9.StateMachine.SendEvent("bigDelay8");
        }

        public void Dice9_BigDelay9()
        {
            _dice9.StateMachine.SendEvent("bigDelay9");
        }

        public void Dice9_BigDelay10()
        {
            _dice9.StateMachine.SendEvent("bigDelay10");
        }

        public void Dice9_BigDelay11()
        {
            _dice9.StateMachine.SendEvent("bigDelay11");
        }

        /// <summary>
        /// Dice9_BigDelay12 is the highest big delay step offered. No method takes the step as a
        /// parameter, so a thirteenth step would need a new wrapper here.
        /// </summary>
        public void Dice9_BigDelay12()
        {
            _dice9.StateMachine.SendEvent("bigDelay12");
        }

        /// <summary>
        /// Besides its twenty-four delay events (twelve small, twelve big), _dice10 takes three
        /// visibility events: noDice, showDice and hideDice.
        /// </summary>
        public void Dice10_NoDice()
        {
            _dice10.StateMachine.SendEvent("noDice");
        }

        /// <summary>
        /// ShowDice and HideDice send separate events rather than toggling. Calling ShowDice twice
        /// sends "showDice" twice, and what a repeated event does is decided by the state machine,
        /// not by this method.
        /// </summary>
        public void Dice10_ShowDice()
        {
            _dice10.StateMachine.SendEvent("showDice");
        }

        /// <summary>
        /// Nothing here pairs hideDice with an earlier showDice. The event is sent whether or not
        /// the die was shown before.
        /// </summary>
        public void Dice10_HideDice()
        {
            _dice10.StateMachine.SendEvent("hideDice");
        }

        /// <summary>
        /// Small delay wrappers for _dice10 follow the step number directly: Dice10_SmallDelay1
        /// sends "smallDelay1", and Dice10_SmallDelay12 sends "smallDelay12".
        /// </summary>
        public void Dice10_SmallDelay1()
        {
            _dice10.StateMachine.SendEvent("smallDelay1");
        }

        public void Dice10_SmallDelay2()
        {
            _dice10.StateMachine.SendEvent("smallDelay2");
        }

        public void Dice10_SmallDelay3()
        {
            _dice10.StateMachine.SendEvent("smallDelay3");
        }

        public void Dice10_SmallDelay4()
        {
            _dice10.StateMachine.SendEvent("smallDelay4");
        }

        public void Dice10_SmallDelay5()
        {
            _dice10.StateMachine.SendEvent("smallDelay5");
        }

        public void Dice10_SmallDelay6()
        {
            _dice10.StateMachine.SendEvent("smallDelay6");
        }

        public void Dice10_SmallDelay7()
        {
            _dice10.StateMachine.SendEvent("smallDelay7");
        }

        public void Dice10_SmallDelay8()
        {
            _dice10.StateMachine.SendEvent("smallDelay8");
        }

        public void Dice10_SmallDelay9()
        {
            _dice10.StateMachine.SendEvent("smallDelay9");
        }

        public void Dice10_SmallDelay10()
        {
            _dice10.StateMachine.SendEvent("smallDelay10");
        }

        public void Dice10_SmallDelay11()
        {
            _dice10.StateMachine.SendEvent("smallDelay11");
        }

        /// <summary>
        /// Dice10_SmallDelay12 ends the small range; the next wrapper starts the big range again at
        /// step 1.
        /// </summary>
        public void Dice10_SmallDelay12()
        {
            _dice10.StateMachine.SendEvent("smallDelay12");
        }

        /// <summary>
        /// A big delay and a small delay with the same number are different events. "bigDelay1" and
        /// "smallDelay1" reach the machine as two unrelated names.
        /// </summary>
        public void Dice10_BigDelay1()
        {
            _dice10.StateMachine.SendEvent("bigDelay1");
        }

        public void Dice10_BigDelay2()
        {
            _dice10.StateMachine.SendEvent("bigDelay2");
        }

        public void Dice10_BigDelay3()
        {
            _dice10.StateMachine.SendEvent("bigDelay3");
        }

        public void Dice10_BigDelay4()
        {
            _dice10.StateMachine.SendEvent("bigDelay4");
        }

        public void Dice10_BigDelay5()
        {
            _dice10.StateMachine.SendEvent("bigDelay5");
        }

        public void Dice10_BigDelay6()
        {
            _dice10.StateMachine.SendEvent("bigDelay6");
        }

        public void Dice10_BigDelay7()
        {
            _dice10.StateMachine.SendEvent("bigDelay7");
        }

        public void Dice10_BigDelay8()
        {
            _dice10.StateMachine.SendEvent("bigDelay8");
        }

        public void Dice10_BigDelay9()
        {
            _dice10.StateMachine.SendEvent("bigDelay9");
        }

        public void Dice10_BigDelay10()
        {
            _dice10.StateMachine.SendEvent("bigDelay10");
        }

        public void Dice10_BigDelay11()
        {
            _dice10.StateMachine.SendEvent("bigDelay11");
        }

        public void Dice10_BigDelay12()
        {
            _dice10.StateMachine.SendEvent("bigDelay12");
        }

        /// <summary>
        /// _dice11 uses the same event names as _dice10; only the receiving field differs.
        /// Dice11_NoDice and Dice10_NoDice send the identical string "noDice" to different
        /// machines.
        /// </summary>
        public void Dice11_NoDice()
        {
            _dice11.StateMachine.SendEvent("noDice");
        }

        public void Dice11_ShowDice()
        {
            _dice11.StateMachine.SendEvent("showDice");
        }

        public void Dice11_HideDice()
        {
            _dice11.StateMachine.SendEvent("hideDice");
        }

        public void Dice11_SmallDelay1()
        {
            _dice11.StateMachine.SendEvent("smallDelay1");
        }

        /// <summary>
        /// Dice11_SmallDelay2 sends "smallDelay2" to _dice11 alone. Delaying dice 10 and 11 by the
        /// same step takes two calls, one per die.
        /// </summary>
        public void Dice11_SmallDelay2()
        {
            _dice11.StateMachine.SendEvent("smallDelay2");
        }

        public void Dice11_SmallDelay3()
        {
            _dice11.StateMachine.SendEvent("smallDelay3");
        }

        public void Dice11_SmallDelay4()
        {
            _dice11.StateMachine.SendEvent("smallDelay4");
        }

        public void Dice11_SmallDelay5()
        {
            _dice11.StateMachine.SendEvent("smallDelay5");
        }

        public void Dice11_SmallDelay6()
        {
            _dice11.StateMachine.SendEvent("smallDelay6");
        }

        public void Dice11_SmallDelay7()
        {
            _dice11.StateMachine.SendEvent("smallDelay7");
        }

        public void Dice11_SmallDelay8()
        {
            _dice11.StateMachine.SendEvent("smallDelay8");
        }

        public void Dice11_SmallDelay9()
        {
            _dice11.StateMachine.SendEvent("smallDelay9");
        }

        public void Dice11_SmallDelay10()
        {
            _dice11.StateMachine.SendEvent("smallDelay10");
        }

        public void Dice11_SmallDelay11()
        {
            _dice11.StateMachine.SendEvent("smallDelay11");
        }

        public void Dice11_SmallDelay12()
        {
            _dice11.StateMachine.SendEvent("smallDelay12");
        }

        public void Dice11_BigDelay1()
        {
            _dice11.StateMachine.SendEvent("bigDelay1");
        }

        public void Dice11_BigDelay2()
        {
            _dice11.StateMachine.SendEvent("bigDelay2");
        }

        public void Dice11_BigDelay3()
        {
            _dice11.StateMachine.SendEvent("bigDelay3");
        }

        public void Dice11_BigDelay4()
        {
            _dice11.StateMachine.SendEvent("bigDelay4");
        }

        public void Dice11_BigDelay5()
        {
            _dice11.StateMachine.SendEvent("bigDelay5");
        }

        public void Dice11_BigDelay6()
        {
            _dice11.StateMachine.SendEvent("bigDelay6");
        }

        public void Dice11_BigDelay7()
        {
            _dice11.StateMachine.SendEvent("bigDelay7");
        }

        public void Dice11_BigDelay8()
        {
            _dice11.StateMachine.SendEvent("bigDelay8");
        }

        public void Dice11_BigDelay9()
        {
            _dice11.StateMachine.SendEvent("bigDelay9");
        }

        public void Dice11_BigDelay10()
        {
            _dice11.StateMachine.SendEvent("bigDelay10");
        }

        public void Dice11_BigDelay11()
        {
            _dice11.StateMachine.SendEvent("bigDelay11");
        }

        public void Dice11_BigDelay12()
        {
            _dice11.StateMachine.SendEvent("bigDelay12");
        }

        /// <summary>
        /// _dice12 has the same set of events again. No shared method takes the die as a parameter,
        /// so adding a new event to every die means adding one wrapper per die.
        /// </summary>
        public void Dice12_NoDice()
        {
            _dice12.StateMachine.SendEvent("noDice");
        }

        public void Dice12_ShowDice()
        {
            _dice12.StateMachine.SendEvent("showDice");
        }

        public void Dice12_HideDice()
        {
            _dice12.StateMachine.SendEvent("hideDice");
        }

        public void Dice12_SmallDelay1()
        {
            _dice12.StateMachine.SendEvent("smallDelay1");
        }

        public void Dice12_SmallDelay2()
        {
            _dice12.StateMachine.SendEvent("smallDelay2");
        }

        public void Dice12_SmallDelay3()
        {
            _dice12.StateMachine.SendEvent("smallDelay3");
        }

        public void Dice12_SmallDelay4()
        {
            _dice12.StateMachine.SendEvent("smallDelay4");
        }

        public void Dice12_SmallDelay5()
        {
            _dice12.StateMachine.SendEvent("smallDelay5");
        }

        public void Dice12_SmallDelay6()
        {
            _dice12.StateMachine.SendEvent("smallDelay6");
        }

        public void Dice12_SmallDelay7()
        {
            _dice12.StateMachine.SendEvent("smallDelay7");
        }

        public void Dice12_SmallDelay8()
        {
            _dice12.StateMachine.SendEvent("smallDelay8");
        }

        public void Dice12_SmallDelay9()
        {
            _dice12.StateMachine.SendEvent("smallDelay9");
        }

        public void Dice12_SmallDelay10()
        {
            _dice12.StateMachine.SendEvent("smallDelay10");
        }

        public void Dice12_SmallDelay11()
        {
            _dice12.StateMachine.SendEvent("smallDelay11");
        }

        public void Dice12_SmallDelay12()
        {
            _dice12.StateMachine.SendEvent("smallDelay12");
        }

        /// <summary>
        /// Dice12_BigDelay1 begins _dice12's big delay range; its twelve wrappers map steps 1 to 12
        /// onto "bigDelay1" to "bigDelay12".
        /// </summary>
        public void Dice12_BigDelay1()
        {
            _dice12.StateMachine.SendEvent("bigDelay1");
        }

        public void Dice12_BigDelay2()
        {
            _dice12.StateMachine.SendEvent("bigDelay2");
        }

        public void Dice12_BigDelay3()
        {
            _dice12.StateMachine.SendEvent("bigDelay3");
        }

        public void Dice12_BigDelay4()
        {
            _dice12.StateMachine.SendEvent("bigDelay4");
        }

        public void Dice12_BigDelay5()
        {
            _dice12.StateMachine.SendEvent("bigDelay5");
        }

        public void Dice12_BigDelay6()
        {
            _dice12.StateMachine.SendEvent("bigDelay6");
        }

        public void Dice12_BigDelay7()
        {
            _dice12.StateMachine.SendEvent("bigDelay7");
        }

        public void Dice12_BigDelay8()
        {
            _dice12.StateMachine.SendEvent("bigDelay8");
        }

        public void Dice12_BigDelay9()
        {
            _dice12.StateMachine.SendEvent("bigDelay9");
        }

        public void Dice12_BigDelay10()
        {
            _dice12.StateMachine.SendEvent("bigDelay10");
        }

        public void Dice12_BigDelay11()
        {
            _dice12.StateMachine.SendEvent("bigDelay11");
        }

        public void Dice12_BigDelay12()
        {
            _dice12.StateMachine.SendEvent("bigDelay12");
        }

        /// <summary>
        /// _big_txt uses capitalized event names such as "Base" and "Tier", unlike the lower-case
        /// names sent to the dice and sectors. A new wrapper must copy the exact spelling of the
        /// existing literal.
        /// </summary>
        public void BigTxt_Base()
        {
            _big_txt.StateMachine.SendEvent("Base");
        }

        /// <summary>
        /// Base and Tier are separate events, so switching the big text from one to the other takes
        /// a single call. No reset event is sent first.
        /// </summary>
        public void BigTxt_Tier()
        {
            _big_txt.StateMachine.SendEvent("Tier");
        }

        /// <summary>
        /// The trailing A makes BaseA and TierA separate events from Base and Tier. Each is sent as
        /// its own literal, and nothing here derives one from the other.
        /// </summary>
        public void BigTxt_BaseA()
        {
            _big_txt.StateMachine.SendEvent("BaseA");
        }

        public void BigTxt_TierA()
        {
            _big_txt.StateMachine.SendEvent("TierA");
        }

        /// <summary>
        /// BaseOutro and BaseIntro are independent events. This class does not make the intro come
        /// before the outro, so the caller must send them in the order the animation needs.
        /// </summary>
        public void BigTxt_BaseOutro()
        {
            _big_txt.StateMachine.SendEvent("BaseOutro");
        }

        public void BigTxt_BaseIntro()
        {
            _big_txt.StateMachine.SendEvent("BaseIntro");
        }

        /// <summary>
        /// Each _sectorN_base field gets only "default" and "gold" through these wrappers. The N in
        /// the method name picks the field, so Sector3Base_Gold sends "gold" to _sector3_base and
        /// to no other sector.
        /// </summary>
        public void Sector0Base_Default()
        {
            _sector0_base.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// Gold and Default are separate events. To return a base sector from gold, call its
        /// matching _Default method; nothing here reverts it.
        /// </summary>
        public void Sector0Base_Gold()
        {
            _sector0_base.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// Base sectors are numbered from 0, so the twelve base fields run from _sector0_base to
        /// _sector11_base, each with its own pair of wrappers.
        /// </summary>
        public void Sector1Base_Default()
        {
            _sector1_base.StateMachine.SendEvent("default");
        }

        public void Sector1Base_Gold()
        {
            _sector1_base.StateMachine.SendEvent("gold");
        }

        public void Sector2Base_Default()
        {
            _sector2_base.StateMachine.SendEvent("default");
        }

        public void Sector2Base_Gold()
        {
            _sector2_base.StateMachine.SendEvent("gold");
        }

        public void Sector3Base_Default()
        {
            _sector3_base.StateMachine.SendEvent("default");
        }

        public void Sector3Base_Gold()
        {
            _sector3_base.StateMachine.SendEvent("gold");
        }

        public void Sector4Base_Default()
        {
            _sector4_base.StateMachine.SendEvent("default");
        }

        public void Sector4Base_Gold()
        {
            _sector4_base.StateMachine.SendEvent("gold");
        }

        public void Sector5Base_Default()
        {
            _sector5_base.StateMachine.SendEvent("default");
        }

        public void Sector5Base_Gold()
        {
            _sector5_base.StateMachine.SendEvent("gold");
        }

        public void Sector6Base_Default()
        {
            _sector6_base.StateMachine.SendEvent("default");
        }

        public void Sector6Base_Gold()
        {
            _sector6_base.StateMachine.SendEvent("gold");
        }

        public void Sector7Base_Default()
        {
            _sector7_base.StateMachine.SendEvent("default");
        }

        public void Sector7Base_Gold()
        {
            _sector7_base.StateMachine.SendEvent("gold");
        }

        public void Sector8Base_Default()
        {
            _sector8_base.StateMachine.SendEvent("default");
        }

        public void Sector8Base_Gold()
        {
            _sector8_base.StateMachine.SendEvent("gold");
        }

        public void Sector9Base_Default()
        {
            _sector9_base.StateMachine.SendEvent("default");
        }

        public void Sector9Base_Gold()
        {
            _sector9_base.StateMachine.SendEvent("gold");
        }

        public void Sector10Base_Default()
        {
            _sector10_base.StateMachine.SendEvent("default");
        }

        public void Sector10Base_Gold()
        {
            _sector10_base.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// Sector11Base_Default and Sector11Base_Gold target the highest base index. Index 12 has
        /// no wrapper.
        /// </summary>
        public void Sector11Base_Default()
        {
            _sector11_base.StateMachine.SendEvent("default");
        }

        public void Sector11Base_Gold()
        {
            _sector11_base.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// _tierSectorN fields are separate from the _sectorN_base fields with the same index.
        /// Marking sector 4 gold on both layers takes two calls: TierSector4_Gold and
        /// Sector4Base_Gold.
        /// </summary>
        public void TierSector0_Default()
        {
            _tierSector0.StateMachine.SendEvent("default");
        }

        public void TierSector0_Gold()
        {
            _tierSector0.StateMachine.SendEvent("gold");
        }

        public void TierSector1_Default()
        {
            _tierSector1.StateMachine.SendEvent("default");
        }

        public void TierSector1_Gold()
        {
            _tierSector1.StateMachine.SendEvent("gold");
        }

        public void TierSector2_Default()
        {
            _tierSector2.StateMachine.SendEvent("default");
        }

        public void TierSector2_Gold()
        {
            _tierSector2.StateMachine.SendEvent("gold");
        }

        public void TierSector3_Default()
        {
            _tierSector3.StateMachine.SendEvent("default");
        }

        public void TierSector3_Gold()
        {
            _tierSector3.StateMachine.SendEvent("gold");
        }

        public void TierSector4_Default()
        {
            _tierSector4.StateMachine.SendEvent("default");
        }

        public void TierSector4_Gold()
        {
            _tierSector4.StateMachine.SendEvent("gold");
        }

        public void TierSector5_Default()
        {
            _tierSector5.StateMachine.SendEvent("default");
        }

        public void TierSector5_Gold()
        {
            _tierSector5.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// TierSector6_Default sends "default" to _tierSector6 only. Sector 6's base and little
        /// circle background keep whatever state they last received.
        /// </summary>
        public void TierSector6_Default()
        {
            _tierSector6.StateMachine.SendEvent("default");
        }

        public void TierSector6_Gold()
        {
            _tierSector6.StateMachine.SendEvent("gold");
        }

        public void TierSector7_Default()
        {
            _tierSector7.StateMachine.SendEvent("default");
        }

        public void TierSector7_Gold()
        {
            _tierSector7.StateMachine.SendEvent("gold");
        }

        public void TierSector8_Default()
        {
            _tierSector8.StateMachine.SendEvent("default");
        }

        public void TierSector8_Gold()
        {
            _tierSector8.StateMachine.SendEvent("gold");
        }

        public void TierSector9_Default()
        {
            _tierSector9.StateMachine.SendEvent("default");
        }

        public void TierSector9_Gold()
        {
            _tierSector9.StateMachine.SendEvent("gold");
        }

        public void TierSector10_Default()
        {
            _tierSector10.StateMachine.SendEvent("default");
        }

        public void TierSector10_Gold()
        {
            _tierSector10.StateMachine.SendEvent("gold");
        }

        public void TierSector11_Default()
        {
            _tierSector11.StateMachine.SendEvent("default");
        }

        public void TierSector11_Gold()
        {
            _tierSector11.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// Each _littleCircleBgSectorN field takes three events: "show" in addition to "default"
        /// and "gold". Every index from 0 to 11 has its own three wrappers.
        /// </summary>
        public void LittleCircleBgSector0_Default()
        {
            _littleCircleBgSector0.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// Show is independent of Default and Gold here. The method sends "show" without sending
        /// "default" first, so any reset needed beforehand is up to the caller.
        /// </summary>
        public void LittleCircleBgSector0_Show()
        {
            _littleCircleBgSector0.StateMachine.SendEvent("show");
        }

        /// <summary>
        /// Gold on a little circle background reaches only the background at that index. The
        /// _sectorN_base or _tierSectorN fields at the same index are not touched.
        /// </summary>
        public void LittleCircleBgSector0_Gold()
        {
            _littleCircleBgSector0.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector1_Default()
        {
            _littleCircleBgSector1.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector1_Show()
        {
            _littleCircleBgSector1.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector1_Gold()
        {
            _littleCircleBgSector1.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector2_Default()
        {
            _littleCircleBgSector2.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector2_Show()
        {
            _littleCircleBgSector2.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector2_Gold()
        {
            _littleCircleBgSector2.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector3_Default()
        {
            _littleCircleBgSector3.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector3_Show()
        {
            _littleCircleBgSector3.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector3_Gold()
        {
            _littleCircleBgSector3.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector4_Default()
        {
            _littleCircleBgSector4.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector4_Show()
        {
            _littleCircleBgSector4.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector4_Gold()
        {
            _littleCircleBgSector4.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector5_Default()
        {
            _littleCircleBgSector5.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector5_Show()
        {
            _littleCircleBgSector5.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector5_Gold()
        {
            _littleCircleBgSector5.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector6_Default()
        {
            _littleCircleBgSector6.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector6_Show()
        {
            _littleCircleBgSector6.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector6_Gold()
        {
            _littleCircleBgSector6.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector7_Default()
        {
            _littleCircleBgSector7.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector7_Show()
        {
            _littleCircleBgSector7.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector7_Gold()
        {
            _littleCircleBgSector7.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// _littleCircleBgSector8 gets the same three events as index 0. Lighting backgrounds 0 to
        /// 8 in sequence means nine separate Show calls, one per index.
        /// </summary>
        public void LittleCircleBgSector8_Default()
        {
            _littleCircleBgSector8.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector8_Show()
        {
            _littleCircleBgSector8.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector8_Gold()
        {
            _littleCircleBgSector8.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector9_Default()
        {
            _littleCircleBgSector9.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector9_Show()
        {
            _littleCircleBgSector9.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector9_Gold()
        {
            _littleCircleBgSector9.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector10_Default()
        {
            _littleCircleBgSector10.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector10_Show()
        {
            _littleCircleBgSector10.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector10_Gold()
        {
            _littleCircleBgSector10.StateMachine.SendEvent("gold");
        }

        public void LittleCircleBgSector11_Default()
        {
            _littleCircleBgSector11.StateMachine.SendEvent("default");
        }

        public void LittleCircleBgSector11_Show()
        {
            _littleCircleBgSector11.StateMachine.SendEvent("show");
        }

        public void LittleCircleBgSector11_Gold()
        {
            _littleCircleBgSector11.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// _sectorN fields are distinct from _sectorN_base fields. Sector0_Gold goes to _sector0,
        /// while Sector0Base_Gold goes to _sector0_base.
        /// </summary>
        public void Sector0_Default()
        {
            _sector0.StateMachine.SendEvent("default");
        }

        public void Sector0_Gold()
        {
            _sector0.StateMachine.SendEvent("gold");
        }

        public void Sector1_Default()
        {
            _sector1.StateMachine.SendEvent("default");
        }

        public void Sector1_Gold()
        {
            _sector1.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// The _sector5 wrappers sit between those for _sector1 and _sector2. Methods are called by
        /// name, so their order in the file has no effect.
        /// </summary>
        public void Sector5_Default()
        {
            _sector5.StateMachine.SendEvent("default");
        }

        public void Sector5_Gold()
        {
            _sector5.StateMachine.SendEvent("gold");
        }

        /// <summary>
        /// Sector2_Default and Sector2_Gold send the usual lower-case "default" and "gold". Their
        /// place after the _sector5 wrappers does not change the order in which events reach any
        /// machine.
        /// </summary>
        public void Sector2_Default()
        {
            _sector2.StateMachine.SendEvent("default");
        }

        public void Sector2_Gold()
        {
            _sector2.StateMachine.SendEvent("gold");
        }

        public void Sector7_Default()
        {
            _sector7.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// Like every wrapper here, Sector7_Gold returns as soon as the event is sent and reports
        /// nothing. A caller that must know the sector reached gold gets no confirmation from this
        /// method.
        /// </summary>
        public void Sector7_Gold()
        {
            _sector7.StateMachine.SendEvent("gold");
        }
    }
}
