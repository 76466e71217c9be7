/*
 * Pet level-benefits popup with three level columns, a highlighted column, progress and the pet
 * level.
 */
using Monosyne;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3.Layout;

using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Popups
{
    public interface IPetLevelBenefitsPopup: IPopupV3<Unit>
    { 
        LinearLayoutGroupNode ItemsHolder { get; }

        NinePatchScrollBarNode ScrollBar { get; }

        void SetLeftColumnLevel(int level);

        void SetCentralColumnLevel(int level);

        void SetRightColumnLevel(int level);

        /// <summary>
        /// The highlighted column is chosen by a state string, not a column index.
        /// </summary>
        void SetHighlightedColumn(string state);

        void SetCurrentProgress(int currentProgress, int maxProgress);

        void SetPetLevel(int currentPetLevel);
    }
}
