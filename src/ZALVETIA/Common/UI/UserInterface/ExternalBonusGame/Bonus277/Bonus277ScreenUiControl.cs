/*
 * Binds a scene object to a set of named child nodes and gives callers one-line ways to drive each
 * node's state machine with a fixed event string. InitializeComponents looks up every node by id,
 * walking down from the scene object to the bonus game node, the wheel holder, the wheel and the
 * top container, and stores each node in a protected field. The properties, the two node
 * enumerations, the throw-button event and the many state methods only read those fields, so they
 * depend on that lookup having run. Both music methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus277 {
    /// <summary>
    /// The attribute ties the class to the scene resource at this path with the vertical aspect;
    /// the braced segment is kept exactly as written.
    /// </summary>
    [DynamicSceneResource("SlotBonuses/Bonus{277}/bonusGame.object", SceneAspect.Vertical)]
    public class Bonus277ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
    {

        #region States

        /// <summary>
        /// These constants hold the same text as the events sent below, but the methods pass string
        /// literals rather than these constants. Editing a constant here changes nothing that is
        /// sent, so the two must be kept in step by hand.
        /// </summary>
        public static class States
        {
            public const string BonusWheel = "bonus_wheel";
            public const string BonusWheelThrow = "bonus_wheel_throw";
            public const string Up = "up";
            public const string Anim = "anim";
            public const string Hide = "hide";
            public const string JackpotWheel = "jackpot_wheel";
            public const string FreespinsWheel = "freespins_wheel";
            public const string SuperWheel = "super_wheel";
            public const string Default = "default";
            /// <summary>
            /// The digit strings 0 to 7 match the eight indexed slots: the awarded, knife and
            /// knife-shadow nodes each take these eight events plus Default.
            /// </summary>
            public const string N0 = "0";
            public const string N1 = "1";
            public const string N2 = "2";
            public const string N3 = "3";
            public const string N4 = "4";
            public const string N5 = "5";
            public const string N6 = "6";
            public const string N7 = "7";
            public const string Win = "win";
            public const string Wins = "wins";
            public const string Boxes = "boxes";
            public const string Spins = "spins";
            public const string Wilds = "wilds";
            public const string Static = "static";
            public const string Idle = "idle";
            public const string Throw = "throw";
            public const string BonusFsWheel = "bonus_fs_wheel";
            public const string JackpotWheelSound = "jackpot_wheel_sound";
            public const string FreespinsWheelSound = "freespins_wheel_sound";
            public const string BonusFsWheelSound = "bonus_fs_wheel_sound";
            public const string Game = "game";
            public const string Stop = "stop";
            public const string Mini = "mini";
            public const string Minor = "minor";
            public const string Major = "major";
            public const string Grand = "grand";
            public const string Mega = "mega";
        }
        #endregion

        #region Signals

        /// <summary>
        /// Adding and removing a handler goes straight to the throw button's Clicked event, so this
        /// class keeps no handlers of its own. The accessors dereference _btn_throw, which is only
        /// assigned in InitializeComponents; subscribing any earlier throws a
        /// NullReferenceException.
        /// </summary>
        public event Action ThrowButtonClicked
        {
            add { _btn_throw.Clicked += value; }
            remove { _btn_throw.Clicked -= value; }
        }

        #endregion

        #region Getters

        /// <summary>
        /// Returns the wheel node that InitializeComponents finds inside _wheel_holder, not the
        /// render-states node itself. This is the same node that the Wheel_* methods drive.
        /// </summary>
        public ContainerNode WheelHolder
        {
            get { return _wheel; }
        }

        /// <summary>
        /// Returns the knifes_states node through the ContainerNode type. It is the same node that
        /// the KnifesStates_* methods send events to.
        /// </summary>
        public ContainerNode KnifesActionsHolder
        {
            get { return _knifes_states; }
        }

        /// <summary>
        /// Returns the assistant_states node, which is the target of AssistantStates_Default and
        /// AssistantStates_Win.
        /// </summary>
        public ContainerNode AssistantActionsHolder
        {
            get { return _assistant_states; }
        }

        /// <summary>
        /// Returns the jackpot awarded node found under the top container. It is the target of the
        /// AwardedStatesJp_* methods.
        /// </summary>
        public ControlNode JackpotWinActionsHolder
        {
            get { return _awarded_states_jp; }
        }

        /// <summary>
        /// Returns the knife shadow node, which the KnifesShadowStates_* methods drive with Default
        /// and the events 0 to 7.
        /// </summary>
        public ControlNode KnifeShadowStates
        {
            get { return _knifes_shadow_states; }
        }

        /// <summary>
        /// Returns _sound_floating_text, the node that the SoundFloatingText_* methods drive. It is
        /// not the plain floating text node.
        /// </summary>
        public ControlNode StartSoundNode
        {
            get { return _sound_floating_text; }
        }

        /// <summary>
        /// Returns _win_wheel_sounds, the node behind the WinWheelSounds_* methods, and not
        /// _win_sound_sounds. No property in this class exposes _win_sound_sounds.
        /// </summary>
        public ControlNode WinSoundNode
        {
            get { return _win_wheel_sounds; }
        }

        /// <summary>
        /// Returns the free-spins awarded node, which the AwardedStatesFs_* methods drive.
        /// </summary>
        public ControlNode FreeSpinsWinActionsHolder
        {
            get { return _awarded_states_fs; }
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Only passes the root node to the base layout. Every node field stays null here and is
        /// filled later by InitializeComponents.
        /// </summary>
        public Bonus277ScreenUiControl(ContainerNode rootNode) : base(rootNode){}

        #endregion

        #region Interface Methods

        #region Music

        /// <summary>
        /// The body is empty, so calling it has no effect in this class.
        /// </summary>
        public void PlayMusic()
        {

        }

        /// <summary>
        /// The body is empty, so calling it has no effect in this class.
        /// </summary>
        public void StopMusic()
        {

        }
        #endregion

        #region Getters
        /// <summary>
        /// This is an iterator, so the fields are read when the sequence is enumerated, not when
        /// the method is called. Enumerating before InitializeComponents yields eight nulls. Each
        /// enumeration yields the eight prize nodes in index order; for example, ElementAt(3) gives
        /// _mc_prize_3, the node that the McPrize3_* methods drive.
        /// </summary>
        public IEnumerable<AbstractNode> GetSuperFreeSpinsWinActionsHolder() 
        {
            yield return _mc_prize_0;
            yield return _mc_prize_1;
            yield return _mc_prize_2;
            yield return _mc_prize_3;
            yield return _mc_prize_4;
            yield return _mc_prize_5;
            yield return _mc_prize_6;
            yield return _mc_prize_7;
        }
        
        /// <summary>
        /// Yields the eight selector_states nodes, not the selector_0 to selector_7 containers. The
        /// position in the sequence matches the digit in the SelectorStates{i}_* methods, so
        /// position 5 is the node that SelectorStates5_Wins sends to. Like the prize iterator, it
        /// reads the fields lazily.
        /// </summary>
        public IEnumerable<AbstractNode> GetSectors()
        {
            yield return _selector_states_0;
            yield return _selector_states_1;
            yield return _selector_states_2;
            yield return _selector_states_3;
            yield return _selector_states_4;
            yield return _selector_states_5;
            yield return _selector_states_6;
            yield return _selector_states_7;
        }

        /// <summary>
        /// Posts "anim" through the library's async call and returns that task without awaiting it.
        /// Cancellation and any fault reach the caller through the returned task. BtnThrow_Anim
        /// sends the same event through the synchronous SendEvent.
        /// </summary>
        public Task AnimateButtonAsync(CancellationToken token)
        {
            return _btn_throw.PostStateMachineEventAsync("anim", token);
        }



        #endregion

        #region States


        /// <summary>
        /// Each method below sends one fixed string to one node's state machine and returns
        /// nothing. How an event the node's machine does not expect is handled is left to that
        /// machine.
        /// </summary>
        public void BonusGame_BonusWheel()
        {
            _bonus_game.StateMachine.SendEvent("bonus_wheel");
        }
        /// <summary>
        /// Sends the throw variant of the wheel event to the same bonus game node as the method
        /// above.
        /// </summary>
        public void BonusGame_BonusWheelThrow()
        {
            _bonus_game.StateMachine.SendEvent("bonus_wheel_throw");
        }
        /// <summary>
        /// Drives the throw button's own state machine, the same ButtonNode whose Clicked event
        /// ThrowButtonClicked forwards.
        /// </summary>
        public void BtnThrow_Up()
        {
            _btn_throw.StateMachine.SendEvent("up");
        }
        public void BtnThrow_Anim()
        {
            _btn_throw.StateMachine.SendEvent("anim");
        }
        /// <summary>
        /// Sends "hide" to the button; the floating text node has a separate FloatingText_Hide.
        /// </summary>
        public void BtnThrow_Hide()
        {
            _btn_throw.StateMachine.SendEvent("hide");
        }
        /// <summary>
        /// The three Wheel_* methods target _wheel, the node that WheelHolder returns.
        /// </summary>
        public void Wheel_JackpotWheel()
        {
            _wheel.StateMachine.SendEvent("jackpot_wheel");
        }
        public void Wheel_FreespinsWheel()
        {
            _wheel.StateMachine.SendEvent("freespins_wheel");
        }
        public void Wheel_SuperWheel()
        {
            _wheel.StateMachine.SendEvent("super_wheel");
        }
        /// <summary>
        /// Default plus events 0 to 7 cover the jackpot awarded node's eight indexed slots. Each
        /// method sends its digit as a string, for example AwardedStatesJp_6 sends "6".
        /// </summary>
        public void AwardedStatesJp_Default()
        {
            _awarded_states_jp.StateMachine.SendEvent("default");
        }
        public void AwardedStatesJp_0()
        {
            _awarded_states_jp.StateMachine.SendEvent("0");
        }
        public void AwardedStatesJp_1()
        {
            _awarded_states_jp.StateMachine.SendEvent("1");
        }
        public void AwardedStatesJp_2()
        {
            _awarded_states_jp.StateMachine.SendEvent("2");
        }
        public void AwardedStatesJp_3()
        {
            _awarded_states_jp.StateMachine.SendEvent("3");
        }
        public void AwardedStatesJp_4()
        {
            _awarded_states_jp.StateMachine.SendEvent("4");
        }
        public void AwardedStatesJp_5()
        {
            _awarded_states_jp.StateMachine.SendEvent("5");
        }
        public void AwardedStatesJp_6()
        {
            _awarded_states_jp.StateMachine.SendEvent("6");
        }
        public void AwardedStatesJp_7()
        {
            _awarded_states_jp.StateMachine.SendEvent("7");
        }
        /// <summary>
        /// The assistant node takes only two events here: Default and Win.
        /// </summary>
        public void AssistantStates_Default()
        {
            _assistant_states.StateMachine.SendEvent("default");
        }
        public void AssistantStates_Win()
        {
            _assistant_states.StateMachine.SendEvent("win");
        }
        /// <summary>
        /// The knife shadow node uses the same Default-plus-0-to-7 scheme as the awarded nodes.
        /// </summary>
        public void KnifesShadowStates_Default()
        {
            _knifes_shadow_states.StateMachine.SendEvent("default");
        }
        public void KnifesShadowStates_0()
        {
            _knifes_shadow_states.StateMachine.SendEvent("0");
        }
        public void KnifesShadowStates_1()
        {
            _knifes_shadow_states.StateMachine.SendEvent("1");
        }
        public void KnifesShadowStates_2()
        {
            _knifes_shadow_states.StateMachine.SendEvent("2");
        }
        public void KnifesShadowStates_3()
        {
            _knifes_shadow_states.StateMachine.SendEvent("3");
        }
        public void KnifesShadowStates_4()
        {
            _knifes_shadow_states.StateMachine.SendEvent("4");
        }
        public void KnifesShadowStates_5()
        {
            _knifes_shadow_states.StateMachine.SendEvent("5");
        }
        public void KnifesShadowStates_6()
        {
            _knifes_shadow_states.StateMachine.SendEvent("6");
        }
        public void KnifesShadowStates_7()
        {
            _knifes_shadow_states.StateMachine.SendEvent("7");
        }
        /// <summary>
        /// The knife node mirrors the shadow node's nine events, so calling the matching pair (for
        /// example KnifesStates_2 and KnifesShadowStates_2) sends the same event string to both.
        /// </summary>
        public void KnifesStates_Default()
        {
            _knifes_states.StateMachine.SendEvent("default");
        }
        public void KnifesStates_0()
        {
            _knifes_states.StateMachine.SendEvent("0");
        }
        public void KnifesStates_1()
        {
            _knifes_states.StateMachine.SendEvent("1");
        }
        public void KnifesStates_2()
        {
            _knifes_states.StateMachine.SendEvent("2");
        }
        public void KnifesStates_3()
        {
            _knifes_states.StateMachine.SendEvent("3");
        }
        public void KnifesStates_4()
        {
            _knifes_states.StateMachine.SendEvent("4");
        }
        public void KnifesStates_5()
        {
            _knifes_states.StateMachine.SendEvent("5");
        }
        public void KnifesStates_6()
        {
            _knifes_states.StateMachine.SendEvent("6");
        }
        public void KnifesStates_7()
        {
            _knifes_states.StateMachine.SendEvent("7");
        }
        /// <summary>
        /// The free-spins awarded node uses the same nine events as the jackpot awarded node, but
        /// it is a separate node under the top container.
        /// </summary>
        public void AwardedStatesFs_Default()
        {
            _awarded_states_fs.StateMachine.SendEvent("default");
        }
        public void AwardedStatesFs_0()
        {
            _awarded_states_fs.StateMachine.SendEvent("0");
        }
        public void AwardedStatesFs_1()
        {
            _awarded_states_fs.StateMachine.SendEvent("1");
        }
        public void AwardedStatesFs_2()
        {
            _awarded_states_fs.StateMachine.SendEvent("2");
        }
        public void AwardedStatesFs_3()
        {
            _awarded_states_fs.StateMachine.SendEvent("3");
        }
        public void AwardedStatesFs_4()
        {
            _awarded_states_fs.StateMachine.SendEvent("4");
        }
        public void AwardedStatesFs_5()
        {
            _awarded_states_fs.StateMachine.SendEvent("5");
        }
        public void AwardedStatesFs_6()
        {
            _awarded_states_fs.StateMachine.SendEvent("6");
        }
        public void AwardedStatesFs_7()
        {
            _awarded_states_fs.StateMachine.SendEvent("7");
        }
        /// <summary>
        /// Each of the eight prize nodes takes the same five events: Default, Wins, Boxes, Spins
        /// and Wilds. McPrize{i} targets the node at position i in
        /// GetSuperFreeSpinsWinActionsHolder.
        /// </summary>
        public void McPrize0_Default()
        {
            _mc_prize_0.StateMachine.SendEvent("default");
        }
        public void McPrize0_Wins()
        {
            _mc_prize_0.StateMachine.SendEvent("wins");
        }
        public void McPrize0_Boxes()
        {
            _mc_prize_0.StateMachine.SendEvent("boxes");
        }
        public void McPrize0_Spins()
        {
            _mc_prize_0.StateMachine.SendEvent("spins");
        }
        public void McPrize0_Wilds()
        {
            _mc_prize_0.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Prize node 1 gets the same five events, sent to _mc_prize_1.
        /// </summary>
        public void McPrize1_Default()
        {
            _mc_prize_1.StateMachine.SendEvent("default");
        }
        public void McPrize1_Wins()
        {
            _mc_prize_1.StateMachine.SendEvent("wins");
        }
        public void McPrize1_Boxes()
        {
            _mc_prize_1.StateMachine.SendEvent("boxes");
        }
        public void McPrize1_Spins()
        {
            _mc_prize_1.StateMachine.SendEvent("spins");
        }
        public void McPrize1_Wilds()
        {
            _mc_prize_1.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Prize node 2 gets the same five events, sent to _mc_prize_2.
        /// </summary>
        public void McPrize2_Default()
        {
            _mc_prize_2.StateMachine.SendEvent("default");
        }
        public void McPrize2_Wins()
        {
            _mc_prize_2.StateMachine.SendEvent("wins");
        }
        public void McPrize2_Boxes()
        {
            _mc_prize_2.StateMachine.SendEvent("boxes");
        }
        public void McPrize2_Spins()
        {
            _mc_prize_2.StateMachine.SendEvent("spins");
        }
        public void McPrize2_Wilds()
        {
            _mc_prize_2.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Prize node 3 gets the same five events, sent to _mc_prize_3.
        /// </summary>
        public void McPrize3_Default()
        {
            _mc_prize_3.StateMachine.SendEvent("default");
        }
        public void McPrize3_Wins()
        {
            _mc_prize_3.StateMachine.SendEvent("wins");
        }
        public void McPrize3_Boxes()
        {
            _mc_prize_3.StateMachine.SendEvent("boxes");
        }
        public void McPrize3_Spins()
        {
            _mc_prize_3.StateMachine.SendEvent("spins");
        }
        public void McPrize3_Wilds()
        {
            _mc_prize_3.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Prize node 4 gets the same five events, sent to _mc_prize_4.
        /// </summary>
        public void McPrize4_Default()
        {
            _mc_prize_4.StateMachine.SendEvent("default");
        }
        public void McPrize4_Wins()
        {
            _mc_prize_4.StateMachine.SendEvent("wins");
        }
        public void McPrize4_Boxes()
        {
            _mc_prize_4.StateMachine.SendEvent("boxes");
        }
        public void McPrize4_Spins()
        {
            _mc_prize_4.StateMachine.SendEvent("spins");
        }
        public void McPrize4_Wilds()
        {
            _mc_prize_4.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Prize node 5 gets the same five events, sent to _mc_prize_5.
        /// </summary>
        public void McPrize5_Default()
        {
            _mc_prize_5.StateMachine.SendEvent("default");
        }
        public void McPrize5_Wins()
        {
            _mc_prize_5.StateMachine.SendEvent("wins");
        }
        public void McPrize5_Boxes()
        {
            _mc_prize_5.StateMachine.SendEvent("boxes");
        }
        public void McPrize5_Spins()
        {
            _mc_prize_5.StateMachine.SendEvent("spins");
        }
        public void McPrize5_Wilds()
        {
            _mc_prize_5.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Prize node 6 gets the same five events, sent to _mc_prize_6.
        /// </summary>
        public void McPrize6_Default()
        {
            _mc_prize_6.StateMachine.SendEvent("default");
        }
        public void McPrize6_Wins()
        {
            _mc_prize_6.StateMachine.SendEvent("wins");
        }
        public void McPrize6_Boxes()
        {
            _mc_prize_6.StateMachine.SendEvent("boxes");
        }
        public void McPrize6_Spins()
        {
            _mc_prize_6.StateMachine.SendEvent("spins");
        }
        public void McPrize6_Wilds()
        {
            _mc_prize_6.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Prize node 7 gets the same five events, sent to _mc_prize_7, the last element that
        /// GetSuperFreeSpinsWinActionsHolder yields.
        /// </summary>
        public void McPrize7_Default()
        {
            _mc_prize_7.StateMachine.SendEvent("default");
        }
        public void McPrize7_Wins()
        {
            _mc_prize_7.StateMachine.SendEvent("wins");
        }
        public void McPrize7_Boxes()
        {
            _mc_prize_7.StateMachine.SendEvent("boxes");
        }
        public void McPrize7_Spins()
        {
            _mc_prize_7.StateMachine.SendEvent("spins");
        }
        public void McPrize7_Wilds()
        {
            _mc_prize_7.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// The selector nodes take four events each: Wins, Boxes, Spins and Wilds. Unlike the prize
        /// nodes, no Default method is provided for them. SelectorStates{i} targets position i in
        /// GetSectors.
        /// </summary>
        public void SelectorStates0_Wins()
        {
            _selector_states_0.StateMachine.SendEvent("wins");
        }
        public void SelectorStates0_Boxes()
        {
            _selector_states_0.StateMachine.SendEvent("boxes");
        }
        public void SelectorStates0_Spins()
        {
            _selector_states_0.StateMachine.SendEvent("spins");
        }
        public void SelectorStates0_Wilds()
        {
            _selector_states_0.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Selector node 1 gets the same four events.
        /// </summary>
        public void SelectorStates1_Wins()
        {
            _selector_states_1.StateMachine.SendEvent("wins");
        }
        public void SelectorStates1_Boxes()
        {
            _selector_states_1.StateMachine.SendEvent("boxes");
        }
        public void SelectorStates1_Spins()
        {
            _selector_states_1.StateMachine.SendEvent("spins");
        }
        public void SelectorStates1_Wilds()
        {
            _selector_states_1.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Selector node 2 gets the same four events.
        /// </summary>
        public void SelectorStates2_Wins()
        {
            _selector_states_2.StateMachine.SendEvent("wins");
        }
        public void SelectorStates2_Boxes()
        {
            _selector_states_2.StateMachine.SendEvent("boxes");
        }
        public void SelectorStates2_Spins()
        {
            _selector_states_2.StateMachine.SendEvent("spins");
        }
        public void SelectorStates2_Wilds()
        {
            _selector_states_2.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Selector node 3 gets the same four events.
        /// </summary>
        public void SelectorStates3_Wins()
        {
            _selector_states_3.StateMachine.SendEvent("wins");
        }
        public void SelectorStates3_Boxes()
        {
            _selector_states_3.StateMachine.SendEvent("boxes");
        }
        public void SelectorStates3_Spins()
        {
            _selector_states_3.StateMachine.SendEvent("spins");
        }
        public void SelectorStates3_Wilds()
        {
            _selector_states_3.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Selector node 4 gets the same four events.
        /// </summary>
        public void SelectorStates4_Wins()
        {
            _selector_states_4.StateMachine.SendEvent("wins");
        }
        public void SelectorStates4_Boxes()
        {
            _selector_states_4.StateMachine.SendEvent("boxes");
        }
        public void SelectorStates4_Spins()
        {
            _selector_states_4.StateMachine.SendEvent("spins");
        }
        public void SelectorStates4_Wilds()
        {
            _selector_states_4.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Selector node 5 gets the same four events.
        /// </summary>
        public void SelectorStates5_Wins()
        {
            _selector_states_5.StateMachine.SendEvent("wins");
        }
        public void SelectorStates5_Boxes()
        {
            _selector_states_5.StateMachine.SendEvent("boxes");
        }
        public void SelectorStates5_Spins()
        {
            _selector_states_5.StateMachine.SendEvent("spins");
        }
        public void SelectorStates5_Wilds()
        {
            _selector_states_5.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Selector node 6 gets the same four events.
        /// </summary>
        public void SelectorStates6_Wins()
        {
            _selector_states_6.StateMachine.SendEvent("wins");
        }
        public void SelectorStates6_Boxes()
        {
            _selector_states_6.StateMachine.SendEvent("boxes");
        }
        public void SelectorStates6_Spins()
        {
            _selector_states_6.StateMachine.SendEvent("spins");
        }
        public void SelectorStates6_Wilds()
        {
            _selector_states_6.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// Selector node 7 gets the same four events, on the last node that GetSectors yields.
        /// </summary>
        public void SelectorStates7_Wins()
        {
            _selector_states_7.StateMachine.SendEvent("wins");
        }
        public void SelectorStates7_Boxes()
        {
            _selector_states_7.StateMachine.SendEvent("boxes");
        }
        public void SelectorStates7_Spins()
        {
            _selector_states_7.StateMachine.SendEvent("spins");
        }
        public void SelectorStates7_Wilds()
        {
            _selector_states_7.StateMachine.SendEvent("wilds");
        }
        /// <summary>
        /// The pier animation node takes Static, Idle and Throw. No property or enumeration exposes
        /// this node, so these three methods are the only public way to reach it.
        /// </summary>
        public void PierStateAnimation_Static()
        {
            _pier_state_animation.StateMachine.SendEvent("static");
        }
        public void PierStateAnimation_Idle()
        {
            _pier_state_animation.StateMachine.SendEvent("idle");
        }
        public void PierStateAnimation_Throw()
        {
            _pier_state_animation.StateMachine.SendEvent("throw");
        }
        /// <summary>
        /// The floating text node takes three wheel-kind events plus Hide, and it is separate from
        /// the sound floating text node.
        /// </summary>
        public void FloatingText_JackpotWheel()
        {
            _floating_text.StateMachine.SendEvent("jackpot_wheel");
        }
        public void FloatingText_FreespinsWheel()
        {
            _floating_text.StateMachine.SendEvent("freespins_wheel");
        }
        public void FloatingText_BonusFsWheel()
        {
            _floating_text.StateMachine.SendEvent("bonus_fs_wheel");
        }
        public void FloatingText_Hide()
        {
            _floating_text.StateMachine.SendEvent("hide");
        }
        /// <summary>
        /// Targets the same node that StartSoundNode returns. Its events are the wheel-kind names
        /// with a "_sound" suffix, plus Default.
        /// </summary>
        public void SoundFloatingText_Default()
        {
            _sound_floating_text.StateMachine.SendEvent("default");
        }
        public void SoundFloatingText_JackpotWheelSound()
        {
            _sound_floating_text.StateMachine.SendEvent("jackpot_wheel_sound");
        }
        public void SoundFloatingText_FreespinsWheelSound()
        {
            _sound_floating_text.StateMachine.SendEvent("freespins_wheel_sound");
        }
        public void SoundFloatingText_BonusFsWheelSound()
        {
            _sound_floating_text.StateMachine.SendEvent("bonus_fs_wheel_sound");
        }
        /// <summary>
        /// The drumroll and knife sound nodes each take only Game and Stop.
        /// </summary>
        public void DrumrollSound_Game()
        {
            _drumroll_sound.StateMachine.SendEvent("game");
        }
        public void DrumrollSound_Stop()
        {
            _drumroll_sound.StateMachine.SendEvent("stop");
        }
        public void KnifeSound_Stop()
        {
            _knife_sound.StateMachine.SendEvent("stop");
        }
        public void KnifeSound_Game()
        {
            _knife_sound.StateMachine.SendEvent("game");
        }
        /// <summary>
        /// _win_sound_sounds is reachable only through these two methods; WinSoundNode returns a
        /// different node.
        /// </summary>
        public void WinSoundSounds_Stop()
        {
            _win_sound_sounds.StateMachine.SendEvent("stop");
        }
        public void WinSoundSounds_Game()
        {
            _win_sound_sounds.StateMachine.SendEvent("game");
        }
        /// <summary>
        /// Targets the node that WinSoundNode returns. It accepts Stop, five tier names (Mini to
        /// Mega) and the four prize-kind names that the prize and selector nodes also use.
        /// </summary>
        public void WinWheelSounds_Stop()
        {
            _win_wheel_sounds.StateMachine.SendEvent("stop");
        }
        public void WinWheelSounds_Mini()
        {
            _win_wheel_sounds.StateMachine.SendEvent("mini");
        }
        public void WinWheelSounds_Minor()
        {
            _win_wheel_sounds.StateMachine.SendEvent("minor");
        }
        public void WinWheelSounds_Major()
        {
            _win_wheel_sounds.StateMachine.SendEvent("major");
        }
        public void WinWheelSounds_Grand()
        {
            _win_wheel_sounds.StateMachine.SendEvent("grand");
        }
        public void WinWheelSounds_Mega()
        {
            _win_wheel_sounds.StateMachine.SendEvent("mega");
        }
        public void WinWheelSounds_Spins()
        {
            _win_wheel_sounds.StateMachine.SendEvent("spins");
        }
        public void WinWheelSounds_Wins()
        {
            _win_wheel_sounds.StateMachine.SendEvent("wins");
        }
        public void WinWheelSounds_Boxes()
        {
            _win_wheel_sounds.StateMachine.SendEvent("boxes");
        }
        public void WinWheelSounds_Wilds()
        {
            _win_wheel_sounds.StateMachine.SendEvent("wilds");
        }
        #endregion
        #endregion

        /// <summary>
        /// The lookup order matters: each FindById runs on a parent found earlier in this method.
        /// For example, _wheel is looked up inside _wheel_holder, and the selectors and top
        /// container inside _wheel. Moving a child lookup above its parent's assignment would call
        /// FindById on null. The base InitializeComponents runs only after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            // This is the only lookup that starts from _sceneObject; every other node is found
            // beneath this one.
            _bonus_game = _sceneObject.FindById<ControlNode>("bonus_game");
            _btn_throw = _bonus_game.FindById<ButtonNode>("btn_throw");
            // This is the only node fetched as a RenderStatesNode. It serves only as the parent
            // for the _wheel lookup.
            _wheel_holder = _bonus_game.FindById<RenderStatesNode>("wheel_holder");
            _pier_state_animation = _bonus_game.FindById<ControlNode>("pier_state_animation");
            _floating_text = _bonus_game.FindById<ControlNode>("floating_text");
            _sound_floating_text = _bonus_game.FindById<ControlNode>("sound_floating_text");
            _drumroll_sound = _bonus_game.FindById<ControlNode>("drumroll_sound");
            _knife_sound = _bonus_game.FindById<ControlNode>("knife_sound");
            _win_sound_sounds = _bonus_game.FindById<ControlNode>("win_sound_sounds");
            _win_wheel_sounds = _bonus_game.FindById<ControlNode>("win_wheel_sounds");
            // The wheel is found inside the render-states holder, and it is the parent for all
            // selector and top container lookups below.
            _wheel = _wheel_holder.FindById<ControlNode>("wheel");
            // The eight selector containers are stored in protected fields, but no public member
            // of this class returns them. GetSectors returns the selector_states nodes instead.
            _selector_0 = _wheel.FindById<ContainerNode>("selector_0");
            _selector_1 = _wheel.FindById<ContainerNode>("selector_1");
            _selector_2 = _wheel.FindById<ContainerNode>("selector_2");
            _selector_3 = _wheel.FindById<ContainerNode>("selector_3");
            _selector_4 = _wheel.FindById<ContainerNode>("selector_4");
            _selector_5 = _wheel.FindById<ContainerNode>("selector_5");
            _selector_6 = _wheel.FindById<ContainerNode>("selector_6");
            _selector_7 = _wheel.FindById<ContainerNode>("selector_7");
            // The top container is the parent for the awarded, assistant, knife and prize nodes
            // that follow.
            _top_container_node = _wheel.FindById<ContainerNode>("top_container_node");
            _selector_states_0 = _wheel.FindById<ControlNode>("selector_states_0");
            _selector_states_1 = _wheel.FindById<ControlNode>("selector_states_1");
            _selector_states_2 = _wheel.FindById<ControlNode>("selector_states_2");
            _selector_states_3 = _wheel.FindById<ControlNode>("selector_states_3");
            _selector_states_4 = _wheel.FindById<ControlNode>("selector_states_4");
            _selector_states_5 = _wheel.FindById<ControlNode>("selector_states_5");
            _selector_states_6 = _wheel.FindById<ControlNode>("selector_states_6");
            _selector_states_7 = _wheel.FindById<ControlNode>("selector_states_7");
            // These nodes are searched only under the top container, not under the wheel as a
            // whole.
            _awarded_states_jp = _top_container_node.FindById<ControlNode>("awarded_states_jp");
            _assistant_states = _top_container_node.FindById<ControlNode>("assistant_states");
            _knifes_shadow_states = _top_container_node.FindById<ControlNode>("knifes_shadow_states");
            _knifes_states = _top_container_node.FindById<ControlNode>("knifes_states");
            _awarded_states_fs = _top_container_node.FindById<ControlNode>("awarded_states_fs");
            // The eight prize nodes are also found under the top container, in index order
            // matching GetSuperFreeSpinsWinActionsHolder.
            _mc_prize_0 = _top_container_node.FindById<ControlNode>("mc_prize_0");
            _mc_prize_1 = _top_container_node.FindById<ControlNode>("mc_prize_1");
            _mc_prize_2 = _top_container_node.FindById<ControlNode>("mc_prize_2");
            _mc_prize_3 = _top_container_node.FindById<ControlNode>("mc_prize_3");
            _mc_prize_4 = _top_container_node.FindById<ControlNode>("mc_prize_4");
            _mc_prize_5 = _top_container_node.FindById<ControlNode>("mc_prize_5");
            _mc_prize_6 = _top_container_node.FindById<ControlNode>("mc_prize_6");
            _mc_prize_7 = _top_container_node.FindById<ControlNode>("mc_prize_7");

            // The base call comes last, so the base class sees all the fields already assigned.
            base.InitializeComponents();
        }

        /// <summary>
        /// All node fields are protected, so subclasses can read them. They stay null until
        /// InitializeComponents assigns them.
        /// </summary>
        protected ControlNode _bonus_game;
        protected ButtonNode _btn_throw;
        /// <summary>
        /// Only this field holds a RenderStatesNode; the others are ButtonNode, ContainerNode or
        /// ControlNode as their lookups request.
        /// </summary>
        protected RenderStatesNode _wheel_holder;
        protected ControlNode _pier_state_animation;
        protected ControlNode _floating_text;
        protected ControlNode _sound_floating_text;
        protected ControlNode _drumroll_sound;
        protected ControlNode _knife_sound;
        protected ControlNode _win_sound_sounds;
        protected ControlNode _win_wheel_sounds;
        protected ControlNode _wheel;
        /// <summary>
        /// These are the selector containers, kept apart from the selector_states nodes that
        /// GetSectors yields.
        /// </summary>
        protected ContainerNode _selector_0;
        protected ContainerNode _selector_1;
        protected ContainerNode _selector_2;
        protected ContainerNode _selector_3;
        protected ContainerNode _selector_4;
        protected ContainerNode _selector_5;
        protected ContainerNode _selector_6;
        protected ContainerNode _selector_7;
        protected ContainerNode _top_container_node;
        protected ControlNode _selector_states_0;
        protected ControlNode _selector_states_1;
        protected ControlNode _selector_states_2;
        protected ControlNode _selector_states_3;
        protected ControlNode _selector_states_4;
        protected ControlNode _selector_states_5;
        protected ControlNode _selector_states_6;
        protected ControlNode _selector_states_7;
        /// <summary>
        /// The awarded, assistant and knife nodes are read by the properties above and by their
        /// matching state methods.
        /// </summary>
        protected ControlNode _awarded_states_jp;
        protected ControlNode _assistant_states;
        protected ControlNode _knifes_shadow_states;
        protected ControlNode _knifes_states;
        protected ControlNode _awarded_states_fs;
        /// <summary>
        /// The prize node fields are read lazily by GetSuperFreeSpinsWinActionsHolder and directly
        /// by the McPrize methods.
        /// </summary>
        protected ControlNode _mc_prize_0;
        protected ControlNode _mc_prize_1;
        protected ControlNode _mc_prize_2;
        protected ControlNode _mc_prize_3;
        protected ControlNode _mc_prize_4;
        protected ControlNode _mc_prize_5;
        protected ControlNode _mc_prize_6;
        protected ControlNode _mc_prize_7;
    }
}
