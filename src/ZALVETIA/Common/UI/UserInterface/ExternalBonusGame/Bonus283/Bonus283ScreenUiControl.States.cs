/*
 * Holds the string names used as state and event identifiers by the bonus 283 screen, which is a
 * popup returning an ExternalBonusGameScreenResult and also takes part in the external bonus
 * screen and background sound contracts. The names fall into groups by prefix, most of them
 * numbered, so a caller can pick one by index. The class holds constants only, with no logic or
 * shared state.
 */
#region Using Directives

using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
    public partial class Bonus283ScreenUiControl 
        : PopupV3Layout<ExternalBonusGameScreenResult>
        , IExternalBonusGameScreen
        , IBackgroundSound
    {
        
        /// <summary>
        /// Each value must match a state or event name in the scene exactly, because a mismatched
        /// string is not caught at compile time.
        /// </summary>
        public static class States
        {
            public const string Empty = "empty";
            
            /// <summary>
            /// The anim and screen names run from 0 to 4 in matching pairs.
            /// </summary>
            public const string Anim0 = "anim_0";
            public const string Anim1 = "anim_1";
            public const string Anim2 = "anim_2";
            public const string Anim3 = "anim_3";
            public const string Anim4 = "anim_4";
            public const string Screen0 = "screen_0";
            public const string Screen1 = "screen_1";
            public const string Screen2 = "screen_2";
            public const string Screen3 = "screen_3";
            public const string Screen4 = "screen_4";
            
            /// <summary>
            /// Default sits beside the numbered states 0 to 4.
            /// </summary>
            public const string Default = "default";
            public const string State0 = "state_0";
            public const string State1 = "state_1";
            public const string State2 = "state_2";
            public const string State3 = "state_3";
            public const string State4 = "state_4";
            
            
            /// <summary>
            /// Prize names run only from 0 to 3, while type names run from 0 to 4.
            /// </summary>
            public const string Static = "static";
            public const string Anim = "anim";
            public const string Win = "win";
            public const string Prize0 = "prize_0";
            public const string Prize1 = "prize_1";
            public const string Prize2 = "prize_2";
            public const string Prize3 = "prize_3";
            public const string Type0 = "type_0";
            public const string Type1 = "type_1";
            public const string Type2 = "type_2";
            public const string Type3 = "type_3";
            public const string Type4 = "type_4";
            /// <summary>
            /// State 0 has anticipation and win variants but no appear variant, while states 1 to 3
            /// have all three. No suffixed variants are defined for state 4.
            /// </summary>
            public const string State0Anticipation = "state_0_anticipation";
            public const string State0Win = "state_0_win";
            public const string State1Appear = "state_1_appear";
            public const string State1Anticipation = "state_1_anticipation";
            public const string State1Win = "state_1_win";
            public const string State2Appear = "state_2_appear";
            public const string State2Anticipation = "state_2_anticipation";
            public const string State2Win = "state_2_win";
            public const string State3Appear = "state_3_appear";
            public const string State3Anticipation = "state_3_anticipation";
            public const string State3Win = "state_3_win";
            /// <summary>
            /// Off and On form a two-state pair.
            /// </summary>
            public const string Off = "off";
            public const string On = "on";

        }

    }
}
