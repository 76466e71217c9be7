namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI
{
    /// <summary>
    /// The result a board panel screen closes with. The board screens close through their CloseButtonClicked
    /// handler and no caller reads anything from the result, so it carries nothing yet.
    /// </summary>
    public class InfinityChallengeBoardCloseParams
    {
    }
}
