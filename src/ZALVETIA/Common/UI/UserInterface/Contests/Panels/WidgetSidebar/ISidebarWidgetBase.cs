namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar
{
    /// <summary>
    /// Common states of a sidebar widget: available, maintenance and loading, plus opening and
    /// closing a toaster.
    /// </summary>
    public interface ISidebarWidgetBase
    {
        #region Public functions

        /// <summary>
        /// Активное состояние
        /// </summary>
        void SetAvailableState();

        /// <summary>
        /// Лобби под техническим обслуживанием
        /// </summary>
        void SetMaintenanceState();

        /// <summary>
        /// Состояние загрузки
        /// </summary>
        void SetLoadingState();

        /// <summary>
        /// Добавить тостер
        /// </summary>
        void OpenToaster();

        /// <summary>
        /// Counterpart of OpenToaster.
        /// </summary>
        void CloseToaster();

        #endregion
    }
}
