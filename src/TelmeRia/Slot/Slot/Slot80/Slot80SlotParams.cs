/*
 * Configures this slot's wild icons (index 2 and 11 through 23) and selects version V3 of the
 * scene format. It also supplies a Slot80IconEnumerator built from the reel and line counts.
 */
using ContentSystem.Scenes;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot80
{
    #region Using Directives

    using global::TelmeRia.Slot.SlotCommon;
    using System.Collections.Generic;
    using ReelsEngine;

    #endregion

    #region Class Definition

    /// <summary>
    /// Contains all necessary parameters to work with game.
    /// </summary>
    internal class Slot80SlotParams : DefaultGraphicsSlotParams
    {
        #region Public Constructors

        /// <summary>
        /// Create an instance of the <see cref="Slot80SlotParams"/> class.
        /// </summary>
        public Slot80SlotParams()
        {
            WildIcons = new List<IconDescr>
            {
                new IconDescr { IconIndex = 2 },
                new IconDescr { IconIndex = 11 },
                new IconDescr { IconIndex = 12 },
                new IconDescr { IconIndex = 13 },
                new IconDescr { IconIndex = 14 },
                new IconDescr { IconIndex = 15 },
                new IconDescr { IconIndex = 16 },
                new IconDescr { IconIndex = 17 },
                new IconDescr { IconIndex = 18 },
                new IconDescr { IconIndex = 19 },
                new IconDescr { IconIndex = 20 },
                new IconDescr { IconIndex = 21 },
                new IconDescr { IconIndex = 22 },
                new IconDescr { IconIndex = 23 },
            };

            SceneVersion = SceneVersion.V3;
        }
        #endregion

        /// <summary>
        /// ReelCount and LineCount come from the inherited parameters.
        /// </summary>
        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot80IconEnumerator(ReelCount, LineCount);
        }
    }
    #endregion
}
