/*
 * Defines the state and event names used by this partial screen class as string constants, grouped
 * by naming pattern. Because they are const, their values are compiled into any code that uses
 * them, so a changed value needs those callers rebuilt.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus281
{
    public partial class Bonus281ScreenUiControl :
        PopupV3Layout<ExternalBonusGameScreenResult>,
        IExternalBonusGameScreen
    {
        /// <summary>
        /// Each value is lower snake case, and each name is the same words in Pascal case with the
        /// underscores dropped.
        /// </summary>
        public static class States
        {
            public const string Static = "static";
            public const string Win = "win";
            public const string Empty = "empty";
            /// <summary>
            /// Each dimmed_ value pairs with the plain static, win or empty value above it.
            /// </summary>
            public const string DimmedStatic = "dimmed_static";
            public const string DimmedWin = "dimmed_win";
            public const string DimmedEmpty = "dimmed_empty";
            /// <summary>
            /// Six numbered prize values, from prize_0 to prize_5.
            /// </summary>
            public const string Prize0 = "prize_0";
            public const string Prize1 = "prize_1";
            public const string Prize2 = "prize_2";
            public const string Prize3 = "prize_3";
            public const string Prize4 = "prize_4";
            public const string Prize5 = "prize_5";
            public const string Default = "default";
            public const string Hide = "hide";
            public const string Show = "show";
            public const string Up = "up";
            public const string Dimmed = "dimmed";
            public const string Idle = "idle";
            /// <summary>
            /// Eight arrow_ values: four straight directions and four diagonals.
            /// </summary>
            public const string ArrowDown = "arrow_down";
            public const string ArrowUp = "arrow_up";
            public const string ArrowLeft = "arrow_left";
            public const string ArrowRight = "arrow_right";
            public const string ArrowRightDown = "arrow_right_down";
            public const string ArrowLeftDown = "arrow_left_down";
            public const string ArrowLeftUp = "arrow_left_up";
            public const string ArrowRightUp = "arrow_right_up";
            public const string Start = "start";
            /// <summary>
            /// The plain directions match the arrow_ set without the prefix. The _lose values below
            /// add a lose variant for all eight directions, so there are 24 direction names in
            /// total.
            /// </summary>
            public const string Down = "down";
            public const string Left = "left";
            public const string Right = "right";
            public const string LeftDown = "left_down";
            public const string RightDown = "right_down";
            public const string LeftUp = "left_up";
            public const string RightUp = "right_up";
            public const string DownLose = "down_lose";
            public const string UpLose = "up_lose";
            public const string LeftLose = "left_lose";
            public const string RightLose = "right_lose";
            public const string LeftDownLose = "left_down_lose";
            public const string RightDownLose = "right_down_lose";
            public const string LeftUpLose = "left_up_lose";
            public const string RightUpLose = "right_up_lose";
            /// <summary>
            /// Five numbered state values, from state_0 to state_4.
            /// </summary>
            public const string State0 = "state_0";
            public const string State1 = "state_1";
            public const string State2 = "state_2";
            public const string State3 = "state_3";
            public const string State4 = "state_4";
            public const string Anim = "anim";
            /// <summary>
            /// Progress steps 0 to 7 have one value each, while step 8 is split into progress_8_0
            /// and progress_8_1.
            /// </summary>
            public const string Progress0 = "progress_0";
            public const string Progress1 = "progress_1";
            public const string Progress2 = "progress_2";
            public const string Progress3 = "progress_3";
            public const string Progress4 = "progress_4";
            public const string Progress5 = "progress_5";
            public const string Progress6 = "progress_6";
            public const string Progress7 = "progress_7";
            public const string Progress80 = "progress_8_0";
            public const string Progress81 = "progress_8_1";
            /// <summary>
            /// Nine static_ values, from static_0 to static_8, while anim_ below runs to anim_9, so
            /// the two sets are not one-to-one.
            /// </summary>
            public const string Static0 = "static_0";
            public const string Static1 = "static_1";
            public const string Static2 = "static_2";
            public const string Static3 = "static_3";
            public const string Static4 = "static_4";
            public const string Static5 = "static_5";
            public const string Static6 = "static_6";
            public const string Static7 = "static_7";
            public const string Static8 = "static_8";
            public const string Anim0 = "anim_0";
            public const string Anim1 = "anim_1";
            public const string Anim2 = "anim_2";
            public const string Anim3 = "anim_3";
            public const string Anim4 = "anim_4";
            public const string Anim5 = "anim_5";
            public const string Anim6 = "anim_6";
            public const string Anim7 = "anim_7";
            public const string Anim8 = "anim_8";
            public const string Anim9 = "anim_9";
            /// <summary>
            /// Only index 0 has hide_ and show_ variants.
            /// </summary>
            public const string Hide0 = "hide_0";
            public const string Show0 = "show_0";
            /// <summary>
            /// A plain on/off pair, separate from the numbered groups above.
            /// </summary>
            public const string Off = "off";
            public const string On = "on";
        }
    }
}
