/*
 * Holds the per-engine icon settings a mode configuration yields: which icon file and extra icons
 * an engine's icon model uses, and which icon ids it shows before and after landing.
 */
namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations
{
    using System.Collections.Generic;
    using TelmeRia.Slot.Slot.Slot280.IconModel;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

    internal class Slot280IconModelConfiguration
    {
        #region [ Constructor ]

        public string IconsFileName { get; }
        public bool IsIconsUnique { get; }
        public IList<Slot280AdditionalIcons> AdditionalIcons { get; }

        public Slot280IconModelConfiguration(
            string iconsFileName,
            bool isIconsUnique,
            IList<Slot280AdditionalIcons> additionalIcons = null)
        {
            IconsFileName = iconsFileName;
            IsIconsUnique = isIconsUnique;

            // A null list is replaced by an empty one, so AdditionalIcons is never null for
            // readers.
            AdditionalIcons = additionalIcons ?? new List<Slot280AdditionalIcons>();
        }

        #endregion [ Constructor ]
    }

    internal class Slot280IconsConfiguration
    {
        #region [ Constructor ]

        public Slot280SlotType SlotType { get; }

        /// <summary>
        /// This is filled from the fakeIconsIds argument, and ReSpinsMode1 passes only the empty
        /// icon id here.
        /// </summary>
        public IList<int> FakeInitialIconsIds { get; }
        public IList<int> LandedIconsIds { get; }

        public Slot280IconsConfiguration(
            Slot280SlotType slotType,
            IList<int> fakeIconsIds,
            IList<int> landedIconsIds)
        {
            SlotType = slotType;
            FakeInitialIconsIds = fakeIconsIds;
            LandedIconsIds = landedIconsIds;
        }

        #endregion [ Constructor ]
    }
}
