using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Slot178Helper
    /// </summary>
    public class Slot178Helper
    {
        /// <summary>
        /// Activate object
        /// </summary>
        /// <param name="item">Object</param>
        public static void ActivateObject(GameComponent item)
        {
            // Initialized before being shown so it never appears in an uninitialized state.
            item.Initialize();
            item.Hidden = false;
        }

        /// <summary>
        /// Deactivate object
        /// </summary>
        /// <param name="item">Object</param>
        public static void DeactivateObject(GameComponent item)
        {
            // Hidden before deinitializing so it is not drawn mid-teardown.
            item.Hidden = true;
            item.Deinitialize();
        }
    }
}
