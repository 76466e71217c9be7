/*
 * Holds the values the star converter tutorial is shown with: reward, spares count, first-time
 * flag and convert price.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Tutorial
{
    public class StarConverterTutorialData
    {
        public double StarConverterReward { get; set; }
        public int SparesCount { get; set; }
        public bool FirstTimeTutorial { get; set; }
        public int ConvertPrice { get; set; }

        /// <summary>
        /// Every parameter is optional, so new StarConverterTutorialData() yields a zero reward,
        /// count and price and a false first-time flag.
        /// </summary>
        public StarConverterTutorialData(double starConverterReward = 0, int sparesCount = 0, bool firstTimeTutorial = false, int convertPrice = 0)
        {
            StarConverterReward = starConverterReward;
            SparesCount = sparesCount;
            FirstTimeTutorial = firstTimeTutorial;
            ConvertPrice = convertPrice;
        }
    }
}
