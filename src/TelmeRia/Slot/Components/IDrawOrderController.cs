namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Simple helper interface for all renders components that need to change thei position in back-front order
    /// </summary>
    public interface IDrawOrderController
    {
        /// <summary>
        /// Simple method for changing position 
        /// </summary>
        void BringToFront();
        /// <summary>
        /// Simple method to return object in base place
        /// </summary>
        void ReturnToBack();
    }
}
