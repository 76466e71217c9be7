/*
 * Shared message keys. ButtonsComponent writes the selection keys into round messages, prefixed
 * with its Name and a dot when it has one, and RoundMessage stores the current selection under the
 * same currentSelectedIndex key.
 */
namespace MinigameEngine.Infrastructure
{
    public static class Constants
    {
        /// <summary>
        /// This key carries the whole SelectionInfo object rather than one of its lists.
        /// </summary>
        public const string SelectionInfo = "SelectionInfo";

        public const string StartRoundAnimation = "StartAnimation";
        public const string FinishRoundAnimation = "FinishAnimation";

        #region Selection keys

        public const string AllIndexKey = "allIndex";

        public const string AllIdKey = "allId";

        public const string CurrentSelectedIdKey = "currentSelectedId";

        public const string AllSelectedIdKey = "allSelectedId";

        public const string NotSelectedIdKey = "notSelectedId";

        public const string CurrentSelectedIndexKey = "currentSelectedIndex";

        public const string AllSelectedIndexKey = "allSelectedIndex";

        public const string NotSelectedIdexKey = "notSelectedIndex";

        #endregion
    }
}
