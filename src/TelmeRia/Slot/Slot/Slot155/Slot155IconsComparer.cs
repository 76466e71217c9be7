/*
 * Orders icons by where their id sits in a sticky id list. When both positions match, it falls
 * back to the default comparison.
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
using Monosyne.Ext;
using Monosyne.Content;
using Monosyne.Core;
using Monosyne.SceneManager;
using Monosyne.SceneManager.HL;
using Monosyne.Scene.V2;
using Monosyne.Scene.Common;
using Monosyne.Utils;
using Monosyne.Tools;
using Monosyne.Utils.Tweeners;
using Monosyne.Input;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine;
using Slots.Common.API.Model.Machine;
using Slots.Common;
using System.Collections.Generic;
using System;
using XLog;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155IconsComparer : DefaultIconsComparer
    {
        private readonly IList<int> _stickyIndexes;
        
        public Slot155IconsComparer(List<int> upperDrawOrderIcons, IList<int> stickyIndexes) : base(upperDrawOrderIcons)
        {
            _stickyIndexes = stickyIndexes;
        }

        public override int Compare(IconsInfo a, IconsInfo b)
        {
            // IndexOf gives -1 for ids outside the list. So two non-sticky icons tie and go to
            // CompareTo, and a non-sticky icon sorts before any sticky one.
            int indexA = _stickyIndexes.IndexOf(a.Id);
            int indexB = _stickyIndexes.IndexOf(b.Id);

            if (indexA == indexB)
                return CompareTo(a, b);

            // Equal indexes were handled above, so this is effectively a strict less-than. For
            // example, an icon at index 0 sorts before one at index 3.
            if (indexA <= indexB)
                return -1;

            return 1;
        }
    }
}
