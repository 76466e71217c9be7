namespace ZALVETIA.Common.UI.UserInterface.Crafting.Interfaces
{
    /// <summary>
    /// Per-dot title states for a four-dot navigation; each dot has the same set of nine switches,
    /// so adding a cuisine means adding it to all four dots.
    /// </summary>
    public interface IDotsNavigationUi
    {
        #region Public functions

        /// <summary>
        /// Сбросить до состояния по умолчанию (прятанья тайтлов национальностей)
        /// </summary>
        void Dot1_Default();

        /// <summary>
        /// Выбрать состояние с тайтлами
        /// </summary>
        void Dot1_CountrysFlag();

        /// <summary>
        /// Выбрать состояние с тайтлами (Американская кухня)
        /// </summary>
        void Dot1flags_American();

        /// <summary>
        /// Выбрать состояние с тайтлами (Итальянская кухня)
        /// </summary>
        void Dot1flags_Italian();

        /// <summary>
        /// Выбрать состояние с тайтлами (Мексиканская кухня)
        /// </summary>
        void Dot1flags_Mexican();

        /// <summary>
        /// Выбрать состояние с тайтлами (Пустыня)
        /// </summary>
        void Dot1flags_Deserts();

        /// <summary>
        /// Выбрать состояние с тайтлами (Средиземноморская кухня)
        /// </summary>
        void Dot1flags_Mediterranean();

        /// <summary>
        /// Выбрать состояние с тайтлами (Японская кухня)
        /// </summary>
        void Dot1flags_Japanese();

        /// <summary>
        /// Выбрать состояние с тайтлами (Французская кухня)
        /// </summary>
        void Dot1flags_French();

        /// <summary>
        /// Сбросить до состояния по умолчанию (прятанья тайтлов национальностей)
        /// </summary>
        void Dot2_Default();

        /// <summary>
        /// Выбрать состояние с тайтлами
        /// </summary>
        void Dot2_CountrysFlag();

        /// <summary>
        /// Выбрать состояние с тайтлами (Американская кухня)
        /// </summary>
        void Dot2flags_American();

        /// <summary>
        /// Выбрать состояние с тайтлами (Итальянская кухня)
        /// </summary>
        void Dot2flags_Italian();

        /// <summary>
        /// Выбрать состояние с тайтлами (Мексиканская кухня)
        /// </summary>
        void Dot2flags_Mexican();

        /// <summary>
        /// Выбрать состояние с тайтлами (Пустыня)
        /// </summary>
        void Dot2flags_Deserts();

        /// <summary>
        /// Выбрать состояние с тайтлами (Средиземноморская кухня)
        /// </summary>
        void Dot2flags_Mediterranean();

        /// <summary>
        /// Выбрать состояние с тайтлами (Японская кухня)
        /// </summary>
        void Dot2flags_Japanese();

        /// <summary>
        /// Выбрать состояние с тайтлами (Французская кухня)
        /// </summary>
        void Dot2flags_French();

        /// <summary>
        /// Сбросить до состояния по умолчанию (прятанья тайтлов национальностей)
        /// </summary>
        void Dot3_Default();

        /// <summary>
        /// Выбрать состояние с тайтлами
        /// </summary>
        void Dot3_CountrysFlag();

        /// <summary>
        /// Выбрать состояние с тайтлами (Американская кухня)
        /// </summary>
        void Dot3flags_American();

        /// <summary>
        /// Выбрать состояние с тайтлами (Итальянская кухня)
        /// </summary>
        void Dot3flags_Italian();

        /// <summary>
        /// Выбрать состояние с тайтлами (Мексиканская кухня)
        /// </summary>
        void Dot3flags_Mexican();

        /// <summary>
        /// Выбрать состояние с тайтлами (Пустыня)
        /// </summary>
        void Dot3flags_Deserts();

        /// <summary>
        /// Выбрать состояние с тайтлами (Средиземноморская кухня)
        /// </summary>
        void Dot3flags_Mediterranean();

        /// <summary>
        /// Выбрать состояние с тайтлами (Японская кухня)
        /// </summary>
        void Dot3flags_Japanese();

        /// <summary>
        /// Выбрать состояние с тайтлами (Французская кухня)
        /// </summary>
        void Dot3flags_French();

        /// <summary>
        /// Сбросить до состояния по умолчанию (прятанья тайтлов национальностей)
        /// </summary>
        void Dot4_Default();

        /// <summary>
        /// Выбрать состояние с тайтлами
        /// </summary>
        void Dot4_CountrysFlag();

        /// <summary>
        /// Выбрать состояние с тайтлами (Американская кухня)
        /// </summary>
        void Dot4flags_American();

        /// <summary>
        /// Выбрать состояние с тайтлами (Итальянская кухня)
        /// </summary>
        void Dot4flags_Italian();

        /// <summary>
        /// Выбрать состояние с тайтлами (Мексиканская кухня)
        /// </summary>
        void Dot4flags_Mexican();

        /// <summary>
        /// Выбрать состояние с тайтлами (Пустыня)
        /// </summary>
        void Dot4flags_Deserts();

        /// <summary>
        /// Выбрать состояние с тайтлами (Средиземноморская кухня)
        /// </summary>
        void Dot4flags_Mediterranean();

        /// <summary>
        /// Выбрать состояние с тайтлами (Японская кухня)
        /// </summary>
        void Dot4flags_Japanese();

        /// <summary>
        /// Выбрать состояние с тайтлами (Французская кухня)
        /// </summary>
        void Dot4flags_French();

        #endregion
    }
}
