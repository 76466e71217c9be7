using System;
using Monosyne;
using Monosyne.Models;

namespace ZALVETIA.Common.UI.UserInterface.Wheel
{
    public interface IWheelScreen
    {
        event Action Spin;

        event Action Collect;

        /// <summary>
        /// Gets the sectors count.
        /// </summary>
        /// <value>
        /// The sectors count.
        /// </value>
        int SectorsCount { get; }

        /// <summary>
        /// Gets the wheel transform.
        /// </summary>
        /// <value>
        /// The wheel transform.
        /// </value>
        TransformModel WheelTransform { get; }

        /// <summary>
        /// Angle of the sector at the index. The valid range is 0 to SectorsCount minus 1.
        /// </summary>
        float GetSectorAngle(int sectorIndex);
    }
}
