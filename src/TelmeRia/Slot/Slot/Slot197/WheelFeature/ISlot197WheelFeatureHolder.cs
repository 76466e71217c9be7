using TelmeRia.Slot.Components.RandomFeature.Holder;

namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    /// <summary>
    /// A wheel holder that reports the enabled or disabled feature state and can be made ready for
    /// the mini game.
    /// </summary>
    internal interface ISlot197WheelFeatureHolder :
        IWheelFeatureHolder<IWheelFeatureItem>,
        IRandomFeatureHolder<IWheelFeatureItem>
    {
        /// <summary>
        /// Takes current random feature state id (Enabled or Disabled) for Wheel-Holder object
        /// </summary>
        /// <returns>Current state id</returns>
        string GetFeatureState();

        void SetReadyForMiniGame();
    }
}
