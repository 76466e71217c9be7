/*
 * Answers whether a tutorial type may be shown, using the available and in-process lists from a
 * server response.
 */
namespace ZALVETIA.Common.UI.Model.Tutorial
{
    using System.Collections.Generic;
    using System.Linq;
    using Slots.Common.API.Model.Tutorial;

    public class AvailableTutorialsInfo
    {
        private readonly IList<string> _availableTutorialsList;
        private readonly IList<string> _inProcessTutorialsList;

        public AvailableTutorialsInfo(AvailableTutorialsResponse response)
        {
            // ToList copies both sequences, so later changes to the response don't affect answers.
            _availableTutorialsList = response.Available.ToList();
            _inProcessTutorialsList = response.InProcess.ToList();
        }

        public bool IsTutorialAvailable(string tutorialType)
        {
            // Exact, case-sensitive match against either list.
            return _availableTutorialsList.Contains(tutorialType) || _inProcessTutorialsList.Contains(tutorialType);
        }
    }
}
