/*
 * Resolves the nodes of the super bonus popup's scene tree into fields by looking each one up by
 * id, before the base initialization runs. Lookups go from the top of the tree down. Every search
 * starts from a node that an earlier line has already stored, beginning with wheelStates under
 * _sceneObject, so a parent must be resolved before any of its children. Where the same id appears
 * more than once under one parent, FindAllById collects all matches instead of returning a single
 * node. When every field has been assigned, control passes to the base class's
 * InitializeComponents.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;

using Monosyne;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3.Managed;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    public partial class SuperBonusScreen : PopupV3Layout<Unit>, ISuperBonusScreen
    {
        /// <summary>
        /// Assigns every field with a chain of scoped lookups and calls the base implementation as
        /// its last step. That ordering means whatever the base method does can already see all the
        /// fields set here. Each lookup reads a parent field assigned earlier in this same method,
        /// so moving a line above the line that sets its parent would call FindById on an
        /// unassigned field.
        /// </summary>
        protected override void InitializeComponents()
        {
            // wheelStates is the only node searched for directly on _sceneObject. Every other
            // lookup in this method runs on wheelStates or on a node below it, so this assignment
            // has to come first.
            _wheelStates = _sceneObject.FindById<ControlNode>("wheelStates");
			// This group finds the first level of state containers directly under wheelStates.
			// Most of them are kept mainly as search roots for the more specific lookups further
			// down, such as bgTypeStates, wheelAnimStates, ctaStates and dialogStates.
			_bgTypeStates = _wheelStates.FindById<ControlNode>("bgTypeStates");
			_tableBGStates = _wheelStates.FindById<ControlNode>("tableBGStates");
			_wheelAnimStates = _wheelStates.FindById<ControlNode>("wheelAnimStates");
			_ballAnimStates = _wheelStates.FindById<ControlNode>("ballAnimStates");
			// ballPosition is requested as a ContainerNode rather than a ControlNode. The generic
			// type argument of each call has to match the type of the field it fills.
			_ballPosition = _wheelStates.FindById<ContainerNode>("ballPosition");
			_wheelTopAnimStates = _wheelStates.FindById<ControlNode>("wheelTopAnimStates");
			_wheelEffectsStates = _wheelStates.FindById<ControlNode>("wheelEffectsStates");
			_shineSBGWstates = _wheelStates.FindById<ControlNode>("shineSBGWstates");
			_infoStates = _wheelStates.FindById<ControlNode>("infoStates");
			_sectorGlowSates = _wheelStates.FindById<ControlNode>("sectorGlowSates");
			_logoStates = _wheelStates.FindById<ControlNode>("logoStates");
			_diceDeluxeStates = _wheelStates.FindById<ControlNode>("diceDeluxeStates");
			_wedgesStates = _wheelStates.FindById<ControlNode>("wedgesStates");
			_ctaStates = _wheelStates.FindById<ControlNode>("ctaStates");
			_dialogStates = _wheelStates.FindById<ControlNode>("dialogStates");
			_soundsTypeStates = _wheelStates.FindById<ControlNode>("soundsTypeStates");
			// coinsAnimationHolder is the second ContainerNode taken from this level. It is not
			// used as a parent anywhere in this method.
			_coinsAnimationHolder = _wheelStates.FindById<ContainerNode>("coinsAnimationHolder");
			_tirePanelBgStates = _wheelStates.FindById<ControlNode>("tirePanelBgStates");
			_diceSpotlightStates = _wheelStates.FindById<ControlNode>("diceSpotlightStates");
			_wedgeGlowState = _wheelStates.FindById<ControlNode>("wedgeGlowState");
			// From here the lookups go one level deeper, inside the containers just found. For
			// example, redToBlue is searched only under bgTypeStates, not across the whole
			// wheelStates subtree.
			_redToBlue = _bgTypeStates.FindById<SpriteNode>("redToBlue");
			_table_light_show = _tableBGStates.FindById<ControlNode>("table_light_show");
			_gold_table_light_show = _tableBGStates.FindById<ControlNode>("gold_table_light_show");
			_shadow = _wheelAnimStates.FindById<SpriteNode>("Shadow");
			// BigCircle and LittleCircle are both fetched as RenderStatesNode. Later groups use
			// them as roots for the sector, dice and background-sector lookups.
			_bigCircle = _wheelAnimStates.FindById<RenderStatesNode>("BigCircle");
			_littleCircle = _wheelAnimStates.FindById<RenderStatesNode>("LittleCircle");
			_wheelFrameStates = _wheelAnimStates.FindById<ControlNode>("wheelFrameStates");
			// The node with id Ball is requested as a ProgressBarNode, so the field can only be
			// assigned a node of that type.
			_ball = _ballAnimStates.FindById<ProgressBarNode>("Ball");
			_wheelShadow = _ballAnimStates.FindById<SpriteNode>("WheelShadow");
			_ballStopWinSounds = _ballAnimStates.FindById<ControlNode>("BallStopWinSounds");
			_wheelTopStates = _wheelTopAnimStates.FindById<ControlNode>("wheelTopStates");
			_centr_anim = _wheelEffectsStates.FindById<ControlNode>("centr_anim");
			_info_button = _infoStates.FindById<ButtonNode>("info_button");
			_sbStates = _logoStates.FindById<ControlNode>("sbStates");
			_moreCoins_txt = _logoStates.FindById<BitmapTextNode>("MoreCoins_txt");
			_goldenWheelLogoNew = _logoStates.FindById<ControlNode>("goldenWheelLogoNew");
			// The six golden panel state containers all come from diceDeluxeStates. Several of
			// them are searched again below for their text and button nodes.
			_goldenPanelStates = _diceDeluxeStates.FindById<ControlNode>("goldenPanelStates");
			_goldenPanelTimeStates = _diceDeluxeStates.FindById<ControlNode>("goldenPanelTimeStates");
			_goldenPanelPrizeStates = _diceDeluxeStates.FindById<ControlNode>("goldenPanelPrizeStates");
			_goldenPanelSumStates = _diceDeluxeStates.FindById<ControlNode>("goldenPanelSumStates");
			_goldenPanelInfoBtnStates = _diceDeluxeStates.FindById<ControlNode>("goldenPanelInfoBtnStates");
			_goldenPanelTitleStates = _diceDeluxeStates.FindById<ControlNode>("goldenPanelTitleStates");
			_tooltip = _wedgesStates.FindById<ControlNode>("tooltip");
			_info = _wedgesStates.FindById<ButtonNode>("info");
			// The ctaStates group is the largest in this method. It mixes buttons, bitmap texts
			// and nested state containers, and several of these are used later as parents:
			// PlayBtn, CollectBtn, txt, AgainBtn, SpinNowBtn and the spinGoldDice containers.
			_playBtn = _ctaStates.FindById<ButtonNode>("PlayBtn");
			_playDissappearStates = _ctaStates.FindById<ControlNode>("playDissappearStates");
			_collectBtn = _ctaStates.FindById<ButtonNode>("CollectBtn");
			_you_won_pocket = _ctaStates.FindById<ControlNode>("you_won_pocket");
			_resultTextNew = _ctaStates.FindById<BitmapTextNode>("ResultTextNew");
			_resultText = _ctaStates.FindById<BitmapTextNode>("ResultText");
			_winUpResultText = _ctaStates.FindById<BitmapTextNode>("WinUpResultText");
			_formulaText = _ctaStates.FindById<BitmapTextNode>("FormulaText");
			_rewardTxt = _ctaStates.FindById<BitmapTextNode>("rewardTxt");
			_multiplierTxt = _ctaStates.FindById<MultilineBitmapTextNode>("multiplierTxt");
			_text_pocket_states = _ctaStates.FindById<ControlNode>("text_pocket_states");
			// The id txt here names a single ContainerNode under ctaStates. The same id is matched
			// again by the FindAllById calls inside each sector node, and scoping keeps these
			// searches separate.
			_txt = _ctaStates.FindById<ContainerNode>("txt");
			_goldenCollectBtn = _ctaStates.FindById<ButtonNode>("GoldenCollectBtn");
			_noThanksBtn = _ctaStates.FindById<ButtonNode>("NoThanksBtn");
			_againBtn = _ctaStates.FindById<ButtonNode>("AgainBtn");
			_benefitsHolder = _ctaStates.FindById<ContainerNode>("benefitsHolder");
			_closeBtn = _ctaStates.FindById<ButtonNode>("CloseBtn");
			_spinNowBtn = _ctaStates.FindById<ButtonNode>("SpinNowBtn");
			_spinGoldNewCoinStates = _ctaStates.FindById<ControlNode>("spinGoldNewCoinStates");
			_spinGoldDiceSpinBtnStates = _ctaStates.FindById<ControlNode>("spinGoldDiceSpinBtnStates");
			_spinGoldDiceWinAmountStates = _ctaStates.FindById<ControlNode>("spinGoldDiceWinAmountStates");
			_spinGoldDiceTitleStates = _ctaStates.FindById<ControlNode>("spinGoldDiceTitleStates");
			_spinGoldDiceCloseBtnStates = _ctaStates.FindById<ControlNode>("spinGoldDiceCloseBtnStates");
			_spinGoldDicePurchaseBonusStates = _ctaStates.FindById<ControlNode>("spinGoldDicePurchaseBonusStates");
			_arrowStates = _ctaStates.FindById<ControlNode>("arrowStates");
			_sumStates = _ctaStates.FindById<ControlNode>("sumStates");
			_textAnimationStates = _ctaStates.FindById<ControlNode>("textAnimationStates");
			_rollBtnStates = _ctaStates.FindById<ControlNode>("rollBtnStates");
			_toolTipStates = _ctaStates.FindById<ControlNode>("toolTipStates");
			// The dialog nodes all come from dialogStates. multiplierDice and multiplier are kept
			// so that their reward and multiplier texts can be resolved from them further down.
			_busted_nextPrize = _dialogStates.FindById<MultilineBitmapTextNode>("busted_nextPrize");
			_movieClip53 = _dialogStates.FindById<MaskTextureNode>("MovieClip53");
			_winDialogAmount = _dialogStates.FindById<BitmapTextNode>("winDialogAmount");
			_multiplierDice = _dialogStates.FindById<ControlNode>("multiplierDice");
			_newCollectBtn = _dialogStates.FindById<ButtonNode>("newCollectBtn");
			_multiplier = _dialogStates.FindById<ControlNode>("multiplier");
			_jackpot_winner_collect_Btn = _dialogStates.FindById<ButtonNode>("jackpot_winner_collect_Btn");
			_jackpotWinnerAmmount = _dialogStates.FindById<MultilineBitmapTextNode>("jackpotWinnerAmmount");
			_dice_winTarget = _dialogStates.FindById<MultilineBitmapTextNode>("dice_winTarget");
			_jackpot_busted_collect_Btn = _dialogStates.FindById<ButtonNode>("jackpot_busted_collect_Btn");
			_jackpotBustedAmmount = _dialogStates.FindById<MultilineBitmapTextNode>("JackpotBustedAmmount");
			_soundmaster = _soundsTypeStates.FindById<ControlNode>("soundmaster");
			// v is stored so that silver_regular can be found beneath it later on. The other
			// *_regular texts are looked up directly on tirePanelBgStates.
			_v = _tirePanelBgStates.FindById<ContainerNode>("v");
			_gold_regular = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("gold_regular");
			_platinum_regular = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("platinum_regular");
			_diamond_regular = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("diamond_regular");
			_rd_regular = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("rd_regular");
			_txt_blackStatic = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_blackStatic");
			_txt_royalStatic = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_royalStatic");
			_txt_diamondStatic = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_diamondStatic");
			_txt_platinumStatic = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_platinumStatic");
			_txt_goldStatic = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_goldStatic");
			_txt_silverStatic = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_silverStatic");
			_txt_black = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_black");
			_txt_royal = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_royal");
			_txt_diamond = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_diamond");
			_txt_platinum = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_platinum");
			_txt_gold = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_gold");
			_txt_silver = _tirePanelBgStates.FindById<MultilineBitmapTextNode>("txt_silver");
			// particlesState is resolved in two ways. Under bgTypeStates, FindAllById returns
			// every match as a collection. Under tirePanelBgStates, FindById returns one
			// ControlNode. The two fields therefore have different types even though the id is the
			// same.
			_bgTypeStatesparticlesState = _bgTypeStates.FindAllById<ControlNode>("particlesState");
			_tirePanelBgStatesparticlesState = _tirePanelBgStates.FindById<ControlNode>("particlesState");
			// The twelve anim_sectors nodes under BigCircle are numbered 1 to 12. The BgSector,
			// Sector and SectorN_base ids further down are numbered 0 to 11.
			_anim_sectors_1 = _bigCircle.FindById<ControlNode>("anim_sectors_1");
			_anim_sectors_2 = _bigCircle.FindById<ControlNode>("anim_sectors_2");
			_anim_sectors_3 = _bigCircle.FindById<ControlNode>("anim_sectors_3");
			_anim_sectors_4 = _bigCircle.FindById<ControlNode>("anim_sectors_4");
			_anim_sectors_5 = _bigCircle.FindById<ControlNode>("anim_sectors_5");
			_anim_sectors_6 = _bigCircle.FindById<ControlNode>("anim_sectors_6");
			_anim_sectors_7 = _bigCircle.FindById<ControlNode>("anim_sectors_7");
			_anim_sectors_8 = _bigCircle.FindById<ControlNode>("anim_sectors_8");
			_anim_sectors_9 = _bigCircle.FindById<ControlNode>("anim_sectors_9");
			_anim_sectors_10 = _bigCircle.FindById<ControlNode>("anim_sectors_10");
			_anim_sectors_11 = _bigCircle.FindById<ControlNode>("anim_sectors_11");
			_anim_sectors_12 = _bigCircle.FindById<ControlNode>("anim_sectors_12");
			// Dice1 to Dice12 also sit directly under BigCircle, next to the anim_sectors nodes.
			// That gives twelve dice nodes, one for each sector index.
			_dice1 = _bigCircle.FindById<ControlNode>("Dice1");
			_dice2 = _bigCircle.FindById<ControlNode>("Dice2");
			_dice3 = _bigCircle.FindById<ControlNode>("Dice3");
			_dice4 = _bigCircle.FindById<ControlNode>("Dice4");
			_dice5 = _bigCircle.FindById<ControlNode>("Dice5");
			_dice6 = _bigCircle.FindById<ControlNode>("Dice6");
			_dice7 = _bigCircle.FindById<ControlNode>("Dice7");
			_dice8 = _bigCircle.FindById<ControlNode>("Dice8");
			_dice9 = _bigCircle.FindById<ControlNode>("Dice9");
			_dice10 = _bigCircle.FindById<ControlNode>("Dice10");
			_dice11 = _bigCircle.FindById<ControlNode>("Dice11");
			_dice12 = _bigCircle.FindById<ControlNode>("Dice12");
			// big_txt and small_txt are kept as roots. The Base and Tier label sets are under
			// big_txt, and the Sector0 to Sector11 labels are under small_txt.
			_big_txt = _bigCircle.FindById<ControlNode>("big_txt");
			_small_txt = _littleCircle.FindById<ContainerNode>("small_txt");
			_centerWheelShadow = _wheelTopStates.FindById<SpriteNode>("CenterWheelShadow");
			_centerWheel = _wheelTopStates.FindById<SpriteNode>("CenterWheel");
			// This group reaches one level further, into children found in the previous group,
			// such as sbStates, the golden panel containers and the tooltip.
			_sbAnimStatesDice = _sbStates.FindById<ControlNode>("sbAnimStatesDice");
			_golden_wheel_label = _goldenWheelLogoNew.FindById<ContainerNode>("golden_wheel_label");
			_gp_time_left = _goldenPanelTimeStates.FindById<ControlNode>("gp_time_left");
			_prizeRewardValue = _goldenPanelPrizeStates.FindById<BitmapTextNode>("prizeRewardValue");
			_prizeRewardValueAfter = _goldenPanelPrizeStates.FindById<MultilineBitmapTextNode>("prizeRewardValueAfter");
			_diceCurentValue = _goldenPanelSumStates.FindById<BitmapTextNode>("diceCurentValue");
			_diceTargetValue = _goldenPanelSumStates.FindById<BitmapTextNode>("diceTargetValue");
			_diceCurentValueAfter = _goldenPanelSumStates.FindById<BitmapTextNode>("diceCurentValueAfter");
			_reachTooltip = _goldenPanelSumStates.FindById<BitmapTextNode>("reachTooltip");
			_info_btn = _goldenPanelInfoBtnStates.FindById<ButtonNode>("info_btn");
			// Button nodes double as containers here. Nodes such as fake_tooltip_btn,
			// play_btn_sound and the collect state nodes are searched under a button rather than
			// under a state container.
			_fake_tooltip_btn = _tooltip.FindById<ButtonNode>("fake_tooltip_btn");
			_play_btn_sound = _playBtn.FindById<ControlNode>("play_btn_sound");
			// collectInitStates is found here under CollectBtn. It is found again, in a separate
			// field, under collectUpStates, so two distinct nodes share this id at different
			// depths.
			_collectInitStates = _collectBtn.FindById<ControlNode>("collectInitStates");
			_collectUpStates = _collectBtn.FindById<ControlNode>("collectUpStates");
			_collectDownStates = _collectBtn.FindById<ControlNode>("collectDownStates");
			_collectDisStates = _collectBtn.FindById<ControlNode>("collectDisStates");
			_resultTextGolden = _txt.FindById<BitmapTextNode>("ResultTextGolden");
			_spineAgainBtnTxt = _againBtn.FindById<BitmapTextNode>("SpineAgainBtnTxt");
			_spinNowInitStates = _spinNowBtn.FindById<ControlNode>("spinNowInitStates");
			_spinNowUpStates = _spinNowBtn.FindById<ControlNode>("spinNowUpStates");
			_spinNowDownStates = _spinNowBtn.FindById<ControlNode>("spinNowDownStates");
			_spinNowDisStates = _spinNowBtn.FindById<ControlNode>("spinNowDisStates");
			// The nodes under the spinGoldDice containers are a button, a RenderStatesNode and a
			// close button. spinForBtn and winUpResultStates are later searched again for their
			// own texts.
			_spinForBtn = _spinGoldDiceSpinBtnStates.FindById<ButtonNode>("spinForBtn");
			_winUpResultStates = _spinGoldDiceWinAmountStates.FindById<RenderStatesNode>("winUpResultStates");
			_xBtn = _spinGoldDiceCloseBtnStates.FindById<ButtonNode>("xBtn");
			_spinBenefitsHolder = _spinGoldDicePurchaseBonusStates.FindById<RenderStatesNode>("spinBenefitsHolder");
			// The four arrows are assigned in the order 2, 1, 3, 4. Each assignment is independent
			// of the others, so the order within this group does not affect the result.
			_diceArrow2 = _arrowStates.FindById<ControlNode>("diceArrow2");
			_diceArrow1 = _arrowStates.FindById<ControlNode>("diceArrow1");
			_diceArrow3 = _arrowStates.FindById<ControlNode>("diceArrow3");
			_diceArrow4 = _arrowStates.FindById<ControlNode>("diceArrow4");
			_sumToGetTxt = _sumStates.FindById<BitmapTextNode>("sumToGetTxt");
			_rollBtn = _rollBtnStates.FindById<ButtonNode>("RollBtn");
			_rollDiceAnim_Holder = _rollBtnStates.FindById<ContainerNode>("rollDiceAnim_Holder");
			_differenceTooltip = _toolTipStates.FindById<BitmapTextNode>("differenceTooltip");
			_multiplier_DialogTxtDice = _multiplierDice.FindById<BitmapTextNode>("multiplier_DialogTxtDice");
			_reward_DialogTxtDice = _multiplierDice.FindById<BitmapTextNode>("reward_DialogTxtDice");
			_reward_DialogTxt = _multiplier.FindById<MultilineBitmapTextNode>("reward_DialogTxt");
			_multiplier_DialogTxt = _multiplier.FindById<MultilineBitmapTextNode>("multiplier_DialogTxt");
			_silver_regular = _v.FindById<MultilineBitmapTextNode>("silver_regular");
			// Each BgSector id appears under both BigCircle and LittleCircle. The search root
			// decides which node is returned, and the field prefix records that root. For example,
			// BgSector4 fills _bigCircleBgSector4 from BigCircle and _littleCircleBgSector4 from
			// LittleCircle.
			_bigCircleBgSector0 = _bigCircle.FindById<ControlNode>("BgSector0");
			_littleCircleBgSector0 = _littleCircle.FindById<ControlNode>("BgSector0");
			_bigCircleBgSector1 = _bigCircle.FindById<ControlNode>("BgSector1");
			_littleCircleBgSector1 = _littleCircle.FindById<ControlNode>("BgSector1");
			_bigCircleBgSector2 = _bigCircle.FindById<ControlNode>("BgSector2");
			_littleCircleBgSector2 = _littleCircle.FindById<ControlNode>("BgSector2");
			_bigCircleBgSector3 = _bigCircle.FindById<ControlNode>("BgSector3");
			_littleCircleBgSector3 = _littleCircle.FindById<ControlNode>("BgSector3");
			_bigCircleBgSector4 = _bigCircle.FindById<ControlNode>("BgSector4");
			_littleCircleBgSector4 = _littleCircle.FindById<ControlNode>("BgSector4");
			_bigCircleBgSector5 = _bigCircle.FindById<ControlNode>("BgSector5");
			_littleCircleBgSector5 = _littleCircle.FindById<ControlNode>("BgSector5");
			_bigCircleBgSector6 = _bigCircle.FindById<ControlNode>("BgSector6");
			_littleCircleBgSector6 = _littleCircle.FindById<ControlNode>("BgSector6");
			_bigCircleBgSector7 = _bigCircle.FindById<ControlNode>("BgSector7");
			_littleCircleBgSector7 = _littleCircle.FindById<ControlNode>("BgSector7");
			_bigCircleBgSector8 = _bigCircle.FindById<ControlNode>("BgSector8");
			_littleCircleBgSector8 = _littleCircle.FindById<ControlNode>("BgSector8");
			_bigCircleBgSector9 = _bigCircle.FindById<ControlNode>("BgSector9");
			_littleCircleBgSector9 = _littleCircle.FindById<ControlNode>("BgSector9");
			_bigCircleBgSector10 = _bigCircle.FindById<ControlNode>("BgSector10");
			_littleCircleBgSector10 = _littleCircle.FindById<ControlNode>("BgSector10");
			_bigCircleBgSector11 = _bigCircle.FindById<ControlNode>("BgSector11");
			_littleCircleBgSector11 = _littleCircle.FindById<ControlNode>("BgSector11");
			// coin1 may match several ColorCorrectionNode children under GoldenCollectBtn, so
			// FindAllById keeps all of them as one collection.
			_goldenCollectBtncoin1 = _goldenCollectBtn.FindAllById<ColorCorrectionNode>("coin1");
			_base = _big_txt.FindById<ContainerNode>("Base");
			_tier = _big_txt.FindById<ContainerNode>("Tier");
			// The small_txt sectors are assigned out of numeric order, as 0, 1, 5, 2, 7 and so on.
			// Only the mapping from id to field matters, so reordering these lines would not
			// change anything.
			_sector0 = _small_txt.FindById<ControlNode>("Sector0");
			_sector1 = _small_txt.FindById<ControlNode>("Sector1");
			_sector5 = _small_txt.FindById<ControlNode>("Sector5");
			_sector2 = _small_txt.FindById<ControlNode>("Sector2");
			_sector7 = _small_txt.FindById<ControlNode>("Sector7");
			_sector6 = _small_txt.FindById<ControlNode>("Sector6");
			_sector3 = _small_txt.FindById<ControlNode>("Sector3");
			_sector8 = _small_txt.FindById<ControlNode>("Sector8");
			_sector10 = _small_txt.FindById<ControlNode>("Sector10");
			_sector9 = _small_txt.FindById<ControlNode>("Sector9");
			_sector4 = _small_txt.FindById<ControlNode>("Sector4");
			_sector11 = _small_txt.FindById<ControlNode>("Sector11");
			// textStartStates and super_idn come from sbAnimStatesDice. super_idn is later
			// searched for its img container.
			_textStartStates = _sbAnimStatesDice.FindById<ControlNode>("textStartStates");
			_super_idn = _sbAnimStatesDice.FindById<RenderStatesNode>("super_idn");
			// The countdown text nodes for days and hours, hours, minutes and seconds, together
			// with dotsStates, all come from gp_time_left.
			_dayshoursLeftTxt = _gp_time_left.FindById<BitmapTextNode>("DayshoursLeftTxt");
			_secondsLeftTxt = _gp_time_left.FindById<BitmapTextNode>("secondsLeftTxt");
			_minutesLeftTxt = _gp_time_left.FindById<BitmapTextNode>("minutesLeftTxt");
			_hoursLeftTxt = _gp_time_left.FindById<BitmapTextNode>("hoursLeftTxt");
			_dotsStates = _gp_time_left.FindById<ControlNode>("dotsStates");
			// This field takes the collectInitStates found inside collectUpStates. It is distinct
			// from _collectInitStates, which was taken directly from CollectBtn.
			_collectUpStatescollectInitStates = _collectUpStates.FindById<ControlNode>("collectInitStates");
			_spinForTxt = _spinForBtn.FindById<BitmapTextNode>("spinForTxt");
			_spinForOutroTxt = _spinForBtn.FindById<MultilineBitmapTextNode>("spinForOutroTxt");
			_winUpResultTextGold = _winUpResultStates.FindById<BitmapTextNode>("WinUpResultTextGold");
			// Sector0_base to Sector11_base sit under the Base container of big_txt. The twelve
			// fields follow the same 0 to 11 numbering as the BgSector nodes.
			_sector0_base = _base.FindById<ControlNode>("Sector0_base");
			_sector1_base = _base.FindById<ControlNode>("Sector1_base");
			_sector2_base = _base.FindById<ControlNode>("Sector2_base");
			_sector3_base = _base.FindById<ControlNode>("Sector3_base");
			_sector4_base = _base.FindById<ControlNode>("Sector4_base");
			_sector5_base = _base.FindById<ControlNode>("Sector5_base");
			_sector6_base = _base.FindById<ControlNode>("Sector6_base");
			_sector7_base = _base.FindById<ControlNode>("Sector7_base");
			_sector8_base = _base.FindById<ControlNode>("Sector8_base");
			_sector9_base = _base.FindById<ControlNode>("Sector9_base");
			_sector10_base = _base.FindById<ControlNode>("Sector10_base");
			_sector11_base = _base.FindById<ControlNode>("Sector11_base");
			// The Tier container reuses the ids Sector0 to Sector11 that also appear under
			// small_txt. Scoping the search to Tier is what keeps these fields separate from
			// _sector0 through _sector11.
			_tierSector0 = _tier.FindById<ControlNode>("Sector0");
			_tierSector1 = _tier.FindById<ControlNode>("Sector1");
			_tierSector2 = _tier.FindById<ControlNode>("Sector2");
			_tierSector3 = _tier.FindById<ControlNode>("Sector3");
			_tierSector4 = _tier.FindById<ControlNode>("Sector4");
			_tierSector5 = _tier.FindById<ControlNode>("Sector5");
			_tierSector6 = _tier.FindById<ControlNode>("Sector6");
			_tierSector7 = _tier.FindById<ControlNode>("Sector7");
			_tierSector8 = _tier.FindById<ControlNode>("Sector8");
			_tierSector9 = _tier.FindById<ControlNode>("Sector9");
			_tierSector10 = _tier.FindById<ControlNode>("Sector10");
			_tierSector11 = _tier.FindById<ControlNode>("Sector11");
			_img = _super_idn.FindById<ContainerNode>("img");
			// Every sector node can hold several BitmapTextNode children with id txt, so each one
			// is collected with FindAllById. As a traced example, _sector3txt holds the txt nodes
			// under Sector3, which is under small_txt, under LittleCircle, under wheelAnimStates,
			// under wheelStates.
			_sector0txt = _sector0.FindAllById<BitmapTextNode>("txt");
			_sector1txt = _sector1.FindAllById<BitmapTextNode>("txt");
			_sector5txt = _sector5.FindAllById<BitmapTextNode>("txt");
			_sector2txt = _sector2.FindAllById<BitmapTextNode>("txt");
			_sector7txt = _sector7.FindAllById<BitmapTextNode>("txt");
			_sector6txt = _sector6.FindAllById<BitmapTextNode>("txt");
			_sector3txt = _sector3.FindAllById<BitmapTextNode>("txt");
			_sector8txt = _sector8.FindAllById<BitmapTextNode>("txt");
			_sector10txt = _sector10.FindAllById<BitmapTextNode>("txt");
			_sector9txt = _sector9.FindAllById<BitmapTextNode>("txt");
			_sector4txt = _sector4.FindAllById<BitmapTextNode>("txt");
			_sector11txt = _sector11.FindAllById<BitmapTextNode>("txt");
			// This is the second set of twelve txt collections, taken from the Base sector nodes.
			_sector0_basetxt = _sector0_base.FindAllById<BitmapTextNode>("txt");
			_sector1_basetxt = _sector1_base.FindAllById<BitmapTextNode>("txt");
			_sector2_basetxt = _sector2_base.FindAllById<BitmapTextNode>("txt");
			_sector3_basetxt = _sector3_base.FindAllById<BitmapTextNode>("txt");
			_sector4_basetxt = _sector4_base.FindAllById<BitmapTextNode>("txt");
			_sector5_basetxt = _sector5_base.FindAllById<BitmapTextNode>("txt");
			_sector6_basetxt = _sector6_base.FindAllById<BitmapTextNode>("txt");
			_sector7_basetxt = _sector7_base.FindAllById<BitmapTextNode>("txt");
			_sector8_basetxt = _sector8_base.FindAllById<BitmapTextNode>("txt");
			_sector9_basetxt = _sector9_base.FindAllById<BitmapTextNode>("txt");
			_sector10_basetxt = _sector10_base.FindAllById<BitmapTextNode>("txt");
			_sector11_basetxt = _sector11_base.FindAllById<BitmapTextNode>("txt");
			// This is the third set of twelve txt collections, taken from the Tier sector nodes.
			// It is the deepest level this method resolves.
			_tierSector0txt = _tierSector0.FindAllById<BitmapTextNode>("txt");
			_tierSector1txt = _tierSector1.FindAllById<BitmapTextNode>("txt");
			_tierSector2txt = _tierSector2.FindAllById<BitmapTextNode>("txt");
			_tierSector3txt = _tierSector3.FindAllById<BitmapTextNode>("txt");
			_tierSector4txt = _tierSector4.FindAllById<BitmapTextNode>("txt");
			_tierSector5txt = _tierSector5.FindAllById<BitmapTextNode>("txt");
			_tierSector6txt = _tierSector6.FindAllById<BitmapTextNode>("txt");
			_tierSector7txt = _tierSector7.FindAllById<BitmapTextNode>("txt");
			_tierSector8txt = _tierSector8.FindAllById<BitmapTextNode>("txt");
			_tierSector9txt = _tierSector9.FindAllById<BitmapTextNode>("txt");
			_tierSector10txt = _tierSector10.FindAllById<BitmapTextNode>("txt");
			_tierSector11txt = _tierSector11.FindAllById<BitmapTextNode>("txt");
            // The base initialization runs only after every lookup above has completed.
            base.InitializeComponents();
        }
    }
}
