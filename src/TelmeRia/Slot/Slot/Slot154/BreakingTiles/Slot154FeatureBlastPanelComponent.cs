/*
 * Feature-blast panel that supplies the item above, built on the game scene. It leaves the item in
 * place instead of adding it to a holder. It also suppresses the start animation on bonus
 * responses.
 */
#region using

using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.FeatureBlast;
using Slots.Common.SlotUi.FeatureBlast;

#endregion

namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
    internal class Slot154FeatureBlastPanelComponent : FeatureBlastPanelComponent
    {
        #region methods

        protected override IFeatureBlastItem GetFeatureBlast()
        {
            return new Slot154FeatureBlastItem(MachineEnvironment.GameScene);
        }

        protected override void AddFeatureBlastToHolder()
        {
        }

        protected override bool IsActiveStartAnimation(SpinResponse current, SpinResponse previous)
        {
            return !current.IsBonus && base.IsActiveStartAnimation(current, previous);
        }

        #endregion
    }
}
