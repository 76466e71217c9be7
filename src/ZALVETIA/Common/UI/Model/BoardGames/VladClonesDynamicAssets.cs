namespace ZALVETIA.Common.UI.Model.BoardGames
{
    /// <summary>
    /// Names of the remote assets that the board games cloned from the Vlad challenge share: the lobby
    /// preview background and the intro logo. Asset names end in "Url", as the other dynamic assets'.
    /// </summary>
    public static class VladClonesDynamicAssets
    {
        public const string BackgroundName = "backgroundUrl";

        public const string LogoName = "logoUrl";
    }
}
