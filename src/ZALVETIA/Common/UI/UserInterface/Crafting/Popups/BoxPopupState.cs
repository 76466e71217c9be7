namespace ZALVETIA.Common.UI.UserInterface.Crafting.Popups
{
    /// <summary>
    /// States of the box popup; the explicit values put Previous before BoxedOut before Next, so
    /// ordering comparisons follow the box's appearance.
    /// </summary>
    public enum BoxPopupState
    {
        /// <summary>
        /// До появления коробки
        /// </summary>
        Previous = -1,

        /// <summary>
        /// Коробка появилась из под ниоткуда и распаковалась
        /// </summary>
        BoxedOut = 0,

        /// <summary>
        /// Коробка исчезла
        /// </summary>
        Next = 1,
    }
}
