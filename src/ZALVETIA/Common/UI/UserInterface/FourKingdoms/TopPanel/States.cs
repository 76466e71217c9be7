/*
 * Holds, as constants, the event and state names that the top panel's state machines use. The same
 * strings appear as literals in the event helpers, and these constants are passed to
 * PostStateMachineEvent, PostStateMachineEventAsync and IsInState, so a value here and its
 * matching literal must change together.
 */
namespace ZALVETIA.Common.UI.UserInterface.FourKingdoms.TopPanel
{
	public partial class FourKingdomsTopPanelUiControl
	{
		/// <summary>
		/// Nested in the partial class, so the panel's own code can refer to these names as
		/// States.Name.
		/// </summary>
		public static class States
		{
			public const string Hidden = "hidden";
			/// <summary>
			/// Init is posted by ShowBgStateAndCounterAsync, and Show and Shown are posted in that
			/// order by ShowCoverAsync.
			/// </summary>
			public const string Init = "init";
			public const string Show = "show";
			public const string Hide = "hide";
			public const string StaticShow = "staticShow";
			public const string Path = "path";
			public const string AlbumCapsuleTxt = "album_capsule_txt";
			public const string AlbumAminTxt = "album_amin_txt";
			public const string GroupCapsuleTxt = "group_capsule_txt";
			public const string GroupCapsuleTxtAnim = "group_capsule_txt_anim";
			public const string GroupCapsuleComplete = "group_capsule_complete";
			public const string PathCapsuleTxt = "path_capsule_txt";
			public const string PathAminTxt = "path_amin_txt";
			public const string StarsConverterSparesShow = "stars_converter_spares_show";
			public const string StarsConverterCapsuleAnim1 = "stars_converter_capsule_anim1";
			public const string StarsConverterCapsuleAnim2 = "stars_converter_capsule_anim2";
			public const string StarsConverterCapsuleJump = "stars_converter_capsule_jump";
			public const string CapsuleCompleteAllGroup = "capsule_complete_all_group";
			public const string CapsuleCompletePath = "capsule_complete_path";
			public const string GroupCapsuleTxtHidden = "group_capsule_txt_hidden";
			public const string GroupCapsuleTxtAnimHidden = "group_capsule_txt_anim_hidden";
			public const string MapLockedState = "map_locked_state";
			public const string MapUnlockedState = "map_unlocked_state";
			public const string MapUnlockedStateAnim = "map_unlocked_state_anim";
			public const string MiniGameTxt = "mini_game_txt";
			public const string MiniGameMemorialMode = "mini_game_memorial_mode";
			public const string Default = "default";
			public const string Multiplier = "multiplier";
			public const string HideBadge = "hideBadge";
			public const string ShowBadge = "showBadge";
			public const string Off = "off";
			public const string On = "on";
			public const string OnAlbum = "on_album";
			public const string OnGroup = "on_group";
			public const string Up = "up";
			public const string Info = "info";
			/// <summary>
			/// Spares and SparesTimer are the two states that SetSparesButtonState checks before
			/// switching the button slot; IsInTimerState and FinishTimerOnSparesButton check
			/// SparesTimer.
			/// </summary>
			public const string Spares = "spares";
			public const string SparesTimer = "spares_timer";
			public const string SparesDisable = "spares_disable";
			public const string Static = "static";
			public const string Anim = "anim";
			public const string UnlockKingdom = "unlockKingdom";
			public const string LockKingdom = "lockKingdom";
			public const string LockKingdomAnim = "lockKingdomAnim";
			public const string AlbumLogo = "albumLogo";
			public const string GroupLogo = "groupLogo";
			public const string MapLogo = "mapLogo";
			public const string MiniGame = "mini_game";
			public const string Dis = "dis";
			public const string StaticGroupNameAnim = "staticGroupNameAnim";
			public const string ShowGroupNameAnim = "showGroupNameAnim";
			public const string HideGroupNameAnim = "hideGroupNameAnim";
			public const string Shown = "shown";
		}
	}
}
