namespace TelmeRia
{
    /// <summary>
    /// How a machine's scatter game is played: whether the player touches icons to pick, which icon
    /// is the scatter, the text shown while it runs and the name of its back button.
    /// </summary>
    public class ScatterType
    {
        public bool IsTouchable { get; }
        public int IconId { get; }
        public string ScatterInfo { get; }
        public string BackButtonName { get; }

        public ScatterType(bool isTouchable, int iconId = 0, string scatterInfo = null, string backButtonName = null)
        {
            IsTouchable = isTouchable;
            IconId = iconId;
            ScatterInfo = scatterInfo;
            BackButtonName = backButtonName;
        }
    }
}
