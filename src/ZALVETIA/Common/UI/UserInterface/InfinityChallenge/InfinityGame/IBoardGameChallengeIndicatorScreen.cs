/*
 * Indicator screen contract that takes everything from IChallengesIndicatorScreen and adds only a
 * skip event.
 */
using Autofac;
using Monosyne;
using Monosyne.Scene.Common.PopupTooltip;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Helpers;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Challenges;
using Slots.Common.StagesBase;
using System;
using Monosyne.Scene.V3.Layout;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.InfinityGame
{
    public interface IBoardGameChallengeIndicatorScreen : IChallengesIndicatorScreen
    {
        /// <summary>
        /// It carries no arguments, so a handler learns that skip was pressed but not from where.
        /// </summary>
        event Action OnSkipClicked;
    }
}
