/*
 * Binds the popup's named scene nodes to typed fields so the rest of the partial class can drive
 * them. The SceneResource attribute ties the class to a scene object for the Lt aspect, and
 * InitializeComponents fills every field by id lookup before handing on to the base
 * initialization.
 */
namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Templates
{
	using Monosyne;
	using Monosyne.Scene;
	using Monosyne.Scene.V3;
	using Monosyne.Scene.V3.Widgets;
	using Monosyne.Tween;
	using Monosyne.Tween.Timeline;
	using Slots.Common.Scene;
	using Slots.Common.Scene.Resources;

	[SceneResource("Popups/PersonalOffer/scenePersonalOfferBundlesLt.object", SceneAspect.Lt)]
	public partial class PersonalOfferBundlesPopup
	{
		/// <summary>
		/// Fields up to _disclaimer are found on the scene object itself; the ones after it are
		/// found inside one of those nodes.
		/// </summary>
		protected ControlNode _background;
		protected ButtonNode _buyCoinsButtonBundles;
		protected BitmapTextNode _priceText;
		protected ControlNode _boostModeHolder;
		protected ButtonNode _closeBtn;
		protected ControlNode _coinsText;
		protected ControlNode _benefits_placeholder;
		protected ControlNode _bonus_tipe;
		protected ControlNode _telraniaRewards;
		protected ControlNode _switch;
		protected ControlNode _tooltip_placeholder;
		protected ControlNode _popup_bounds;
		protected ControlNode _disclaimer;
		protected ControlNode _bg_default;
		protected ControlNode _buttonStatesContainerBundles;
		protected ContainerNode _placeholder_close_up;
		protected ContainerNode _placeholder_close_down;
		protected BitmapTextNode _coinsNumber;
		protected BitmapTextNode _mega_bonus_txt;
		protected BitmapTextNode _double_gifts_txt;
		protected BitmapTextNode _double_xp_txt;
		protected BitmapTextNode _triple_xp_txt;
		protected BitmapTextNode _quad_xp_txt;
		protected BitmapTextNode _coupon_txt;
		protected BitmapTextNode _mega_xp_friends_txt;
		protected BitmapTextNode _was_coins;
		protected NinePatchNode _cross_line;
		protected BitmapTextNode _disclaimerText;
		/// <summary>
		/// Each lookup uses the exact node id from the scene, so renaming a node in the scene needs
		/// the matching id string changed here.
		/// </summary>
		protected override void InitializeComponents()
		{
			_background = _sceneObject.FindById<ControlNode>("Background");
			_buyCoinsButtonBundles = _sceneObject.FindById<ButtonNode>("BuyCoinsButtonBundles");
			_priceText = _sceneObject.FindById<BitmapTextNode>("PriceText");
			_boostModeHolder = _sceneObject.FindById<ControlNode>("boostModeHolder");
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			_coinsText = _sceneObject.FindById<ControlNode>("CoinsText");
			_benefits_placeholder = _sceneObject.FindById<ControlNode>("benefits_placeholder");
			_bonus_tipe = _sceneObject.FindById<ControlNode>("bonus_tipe");
			_telraniaRewards = _sceneObject.FindById<ControlNode>("telraniaRewards");
			_switch = _sceneObject.FindById<ControlNode>("Switch");
			_tooltip_placeholder = _sceneObject.FindById<ControlNode>("tooltip_placeholder");
			_popup_bounds = _sceneObject.FindById<ControlNode>("popup_bounds");
			_disclaimer = _sceneObject.FindById<ControlNode>("disclaimer");
			// Child lookups start from a parent field assigned above, so this block has to stay
			// after the top-level lookups.
			_bg_default = _background.FindById<ControlNode>("bg_default");
			_buttonStatesContainerBundles = _buyCoinsButtonBundles.FindById<ControlNode>("buttonStatesContainerBundles");
			_placeholder_close_up = _closeBtn.FindById<ContainerNode>("placeholder_close_up");
			_placeholder_close_down = _closeBtn.FindById<ContainerNode>("placeholder_close_down");
			_coinsNumber = _coinsText.FindById<BitmapTextNode>("CoinsNumber");
			// All seven bonus labels live under _bonus_tipe; the other part of the class switches
			// that node's state machine to event names that match these labels.
			_mega_bonus_txt = _bonus_tipe.FindById<BitmapTextNode>("mega_bonus_txt");
			_double_gifts_txt = _bonus_tipe.FindById<BitmapTextNode>("double_gifts_txt");
			_double_xp_txt = _bonus_tipe.FindById<BitmapTextNode>("double_xp_txt");
			_triple_xp_txt = _bonus_tipe.FindById<BitmapTextNode>("triple_xp_txt");
			_quad_xp_txt = _bonus_tipe.FindById<BitmapTextNode>("quad_xp_txt");
			_coupon_txt = _bonus_tipe.FindById<BitmapTextNode>("coupon_txt");
			_mega_xp_friends_txt = _bonus_tipe.FindById<BitmapTextNode>("mega_xp_friends_txt");
			// _was_coins and _cross_line together make up the struck-through old coin amount under
			// the Switch node.
			_was_coins = _switch.FindById<BitmapTextNode>("was_coins");
			_cross_line = _switch.FindById<NinePatchNode>("cross_line");
			_disclaimerText = _disclaimer.FindById<BitmapTextNode>("disclaimerText");
			// The base call runs only after every field here is set.
			base.InitializeComponents();
		}
	}
}
