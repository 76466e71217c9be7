/*
 * Holds the fixed icon ids, engine indexes and id lists that the other Slot155 classes share. It
 * also has a check that tells respin engines apart from the regular and animation engines. Every
 * member is static, and LandedIcons builds a new array on each read.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Minigame.Minigame;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using static TelmeRia.Shared.Utils;
using ContentSystem.Bets;
using Monosyne;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Core;
using Monosyne.Ext;
using Monosyne.SceneManager;
using Monosyne.SceneManager.HL;
using Monosyne.Scene.V2;
using Monosyne.Scene.Common;
using Monosyne.Tools;
using Monosyne.Utils.Tweeners;
using Monosyne.Utils;
using Monosyne.Input;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine;
using Slots.Common.API.Model.Machine;
using Slots.Common;
using System.Linq;
using XLog;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155Helper
    {
        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        public const int RegularEngineIndex = 0;
        public const int AnimEngineIndex = 4;
        public const int SwitchIconsCount = 12;
        
        /// <summary>
        /// These are the five ids of the StickyStatic, StickyAnim, StickyTransform, StickyFrameBack
        /// and StickyAnimGold constants below, in the order 44, 45, 46, 48, 47.
        /// </summary>
        public static readonly int[] TransformIcons =
        {
            44, 45, 46, 48, 47
        };

        public static readonly int[] JackpotStickyIconsIds =
        {
            34, 35, 36
        };

        public static readonly int[] RoseStickyIconsIds =
        {
            12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33
        };

        /// <summary>
        /// The rose ids 12 to 33 come first, then the jackpot ids 34 to 36, for 25 entries in all.
        /// </summary>
        public static readonly int[] AllStickyIconsIds = 
            new[]
                {
                    12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36
                };

        /// <summary>
        /// Each entry is a rose sticky id plus IconsOffest, from 12 + 37 = 49 up to 33 + 37 = 70.
        /// Slot155IconsValueProvider.RegisterTextIcon subtracts the offset again to find the pay
        /// table row.
        /// </summary>
        public static readonly int[] DigitStickyIcons =
        {
            49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 70
        };
        
        /// <summary>
        /// Any index other than 0 and 4 counts as a respin engine. So 1, 2 or 3 return true, and
        /// negative or out-of-range indexes also return true.
        /// </summary>
        public static bool IsRespinEngine(int index)
        {
            return index != RegularEngineIndex && index != AnimEngineIndex;
        }
        
        public const int StickyStaticRedRoseIconId = 44;
        public const int StickyAnimRedRoseIconId = 45;
        public const int StickyTransformRedRoseIconId = 46;
        public const int StickyAnimGoldRoseIconId = 47;
        public const int StickyFrameBackIconId = 48;
        public const int EmptyIconId = 43;
        public const int IconsOffest = 37;
        
        /// <summary>
        /// The scatter id comes first, then the jackpot ids, then the rose ids: 1, 34, 35, 36, 12 …
        /// 33, for 26 entries. A fresh array is allocated on every access.
        /// </summary>
        public static int[] LandedIcons => new[] { ScatterIconId }.Concat(JackpotStickyIconsIds).Concat(RoseStickyIconsIds).ToArray();
        public static readonly int[] LowIcons = { 5, 6, 7, 8, 9, 10, 11 };
    }
}
