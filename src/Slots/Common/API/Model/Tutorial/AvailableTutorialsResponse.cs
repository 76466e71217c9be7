/*
 * Lists the tutorial names that are available and those that are in process.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Tutorial
{
    public class AvailableTutorialsResponse
    {
        public List<string> Available { get; set; }
        public List<string> InProcess { get; set; }
    }
}
