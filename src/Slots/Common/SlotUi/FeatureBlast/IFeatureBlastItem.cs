using System;
using Monosyne.Scene.V3;

namespace Slots.Common.SlotUi.FeatureBlast
{
    /// <summary>
    /// The feature blast panel of a machine: its container, button and tooltip, driven through their state machines.
    /// </summary>
    public interface IFeatureBlastItem : IFeatureBlastTooltipItem
    {
        event Action ButtonClicked;

        event Action LogoClicked;

        /// <summary>Raised when the container enters its start state.</summary>
        event Action StartActionDone;

        /// <summary>The node the panel shows in its holder.</summary>
        AbstractNode Root { get; }

        /// <summary>Finds the panel's nodes and subscribes to them.</summary>
        void Load();

        void FeatureBlastContainer_Active();

        void FeatureBlastContainer_Start();

        void FeatureBlastContainer_Inactive();

        void FeatureBlastButton_Disable();

        void FeatureBlastButton_Up();
    }
}
