using TelmeRia.Core.BaseGame;
using Monosyne.Scene.V3;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199
{
    /// <summary>
    /// Provide gettings of sticky icons by <see cref="SpecialAbility"/>.
    /// Mutable unlike config.
    /// </summary>
    internal interface IStickyIconsStateProvider
    {
        /// <summary>
        /// State of sticky icons that can be changed.
        /// </summary>
        IList<IconIndex> UpdateStickyIcons { get; }
        /// <summary>
        /// State of sticky icons that is returning to default value.
        /// </summary>
        IList<IconIndex> DefaultStickyIcons { get; }
        /// <summary>
        /// All state of sticky icons..
        /// </summary>
        IList<IconIndex> AllStickyIcons { get; }
        /// <summary>
        /// Update current state before inpect it. 
        /// </summary>
        /// <param name="icons">New state</param>
        void Update(IList<IconIndex> icons);
        /// <summary>
        /// Reset all states to default.
        /// </summary>
        void Reset();
    }
}
