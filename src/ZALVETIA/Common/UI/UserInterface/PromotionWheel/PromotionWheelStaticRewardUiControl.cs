/*
 * Reward display for the promotion wheel whose look is chosen by events sent to the benefits
 * node's state machine. Each Benefits_ method sends one fixed event name, the same text as the
 * States constant with the same suffix, so callers pick a reward type by calling a method rather
 * than passing a string. InitializeComponents finds the benefits node, then the holder and
 * promocode containers under it, then the promo text under promocode. StateNode exposes the
 * benefits node to outside code.
 */
#region Using Directives

using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.PromotionWheel {
    [NotUniquePerMoment(11)]
    [DynamicSceneResource("PromotionWheel/Rewards/scene{Large}.object", SceneAspect.MachineResolution)]
    public class PromotionWheelStaticRewardUiControl : UiControl {
        /// <summary>
        /// Adding a reward type needs both a constant here and a Benefits_ method with the same
        /// text, because the methods send literal strings and do not read these constants.
        /// </summary>
        public static class States {
            public const string Default = "default";
            public const string CashbackXl = "cashback_xl";
            public const string Chests = "chests";
            public const string CashbackLeprechaun = "cashback_leprechaun";
            public const string CashbackMaxWin = "cashback_max_win";
            public const string BoostMode = "boost_mode";
            public const string UltraBoost = "ultra_boost";
            public const string CashbackLoseSpins = "cashback_lose_spins";
            public const string ExpressLobbyBonus = "express_lobby_bonus";
            public const string FriendsGifts = "friends_gifts";
            public const string TripleCoinsGift = "triple_coins_gift";
            public const string Treats = "treats";
            public const string Crowns = "crowns";
            public const string Jackpot = "jackpot";
            public const string LobbyBonus = "lobby_bonus";
            public const string DoubleXp = "double_xp";
            public const string TripleXp = "triple_xp";
            public const string QuadXp = "quad_xp";
            public const string Promocode = "promocode";
            public const string Coins = "coins";
            public const string ExtraPick = "extraPick";
            public const string ExtraKey = "extraKey";
            public const string SkipMissionCard = "skipMissionCard";
            public const string ExtraWater = "extraWater";
            public const string ExtraBombs = "extraBombs";
            public const string ExtraWheel = "extraWheel";
            public const string ExtraMail = "extraMail";
            public const string ExtraTreasure = "extraTreasure";
        }

        /// <summary>
        /// Every Benefits_ method and StateNode use this node, so calling them before
        /// InitializeComponents reaches a null field.
        /// </summary>
        protected ControlNode _benefits;
        protected ContainerNode _holder;
        protected ContainerNode _promocode;
        /// <summary>
        /// This class never sets text on it, and because the field is protected only subclasses can
        /// reach it directly.
        /// </summary>
        protected BitmapTextNode _txt_promo;

        public ControlNode StateNode {
            // Lets outside code send events to the benefits node, including ones that no Benefits_
            // method covers.
            get { return _benefits; }
        }

        /// <summary>
        /// Takes an AbstractNode root, unlike the ContainerNode root used by the other controls in
        /// this document.
        /// </summary>
        public PromotionWheelStaticRewardUiControl(AbstractNode rootNode) : base(rootNode) {
        }

        /// <summary>
        /// Each Benefits_ method switches the benefits node to ixrolix look by event name. If
        /// the scene has no such event, nothing visible changes here.
        /// </summary>
        public void Benefits_Default() {
            _benefits.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// Event text is cashback_xl, the same as States.CashbackXl; each following method pairs
        /// with its constant in the same one-to-one way.
        /// </summary>
        public void Benefits_CashbackXl() {
            _benefits.StateMachine.SendEvent("cashback_xl");
        }

        public void Benefits_Chests() {
            _benefits.StateMachine.SendEvent("chests");
        }

        public void Benefits_CashbackLeprechaun() {
            _benefits.StateMachine.SendEvent("cashback_leprechaun");
        }

        public void Benefits_CashbackMaxWin() {
            _benefits.StateMachine.SendEvent("cashback_max_win");
        }

        public void Benefits_BoostMode() {
            _benefits.StateMachine.SendEvent("boost_mode");
        }

        public void Benefits_UltraBoost() {
            _benefits.StateMachine.SendEvent("ultra_boost");
        }

        public void Benefits_CashbackLoseSpins() {
            _benefits.StateMachine.SendEvent("cashback_lose_spins");
        }

        /// <summary>
        /// ExpressLobbyBonus and LobbyBonus are separate events, so the scene needs a state for
        /// each.
        /// </summary>
        public void Benefits_ExpressLobbyBonus() {
            _benefits.StateMachine.SendEvent("express_lobby_bonus");
        }

        public void Benefits_FriendsGifts() {
            _benefits.StateMachine.SendEvent("friends_gifts");
        }

        public void Benefits_TripleCoinsGift() {
            _benefits.StateMachine.SendEvent("triple_coins_gift");
        }

        public void Benefits_Treats() {
            _benefits.StateMachine.SendEvent("treats");
        }

        public void Benefits_Crowns() {
            _benefits.StateMachine.SendEvent("crowns");
        }

        public void Benefits_Jackpot() {
            _benefits.StateMachine.SendEvent("jackpot");
        }

        public void Benefits_LobbyBonus() {
            _benefits.StateMachine.SendEvent("lobby_bonus");
        }

        /// <summary>
        /// Double, triple and quad XP are three distinct events rather than one event with a
        /// multiplier.
        /// </summary>
        public void Benefits_DoubleXp() {
            _benefits.StateMachine.SendEvent("double_xp");
        }

        public void Benefits_TripleXp() {
            _benefits.StateMachine.SendEvent("triple_xp");
        }

        public void Benefits_QuadXp() {
            _benefits.StateMachine.SendEvent("quad_xp");
        }

        public void Benefits_Promocode() {
            // Switches only the state; the promo text in _txt_promo is not changed here.
            _benefits.StateMachine.SendEvent("promocode");
        }

        public void Benefits_Coins() {
            _benefits.StateMachine.SendEvent("coins");
        }

        public void Benefits_ExtraPick() {
            // From here on the event names are camelCase, such as extraPick, unlike the snake_case
            // names above, and the scene event has to match this exact text.
            _benefits.StateMachine.SendEvent("extraPick");
        }

        public void Benefits_ExtraKey() {
            _benefits.StateMachine.SendEvent("extraKey");
        }

        public void Benefits_SkipMissionCard() {
            _benefits.StateMachine.SendEvent("skipMissionCard");
        }

        public void Benefits_ExtraWater() {
            _benefits.StateMachine.SendEvent("extraWater");
        }

        public void Benefits_ExtraBombs() {
            _benefits.StateMachine.SendEvent("extraBombs");
        }

        public void Benefits_ExtraWheel() {
            _benefits.StateMachine.SendEvent("extraWheel");
        }

        public void Benefits_ExtraMail() {
            _benefits.StateMachine.SendEvent("extraMail");
        }

        public void Benefits_ExtraTreasure() {
            _benefits.StateMachine.SendEvent("extraTreasure");
        }

        /// <summary>
        /// Lookup order matters: _holder and _promocode are searched under _benefits, and
        /// _txt_promo under _promocode, so each parent must be found before its children. Base
        /// initialization runs after all four fields are set.
        /// </summary>
        protected override void InitializeComponents() {
            _benefits = _sceneObject.FindById<ControlNode>("benefits");
            _holder = _benefits.FindById<ContainerNode>("holder");
            _promocode = _benefits.FindById<ContainerNode>("promocode");
            _txt_promo = _promocode.FindById<BitmapTextNode>("txt_promo");

            base.InitializeComponents();
        }
    }
}
