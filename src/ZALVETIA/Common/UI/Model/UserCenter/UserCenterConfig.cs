/*
 * Per-tab position and priority maps, keyed by tab button type; both are null until assigned.
 */
namespace ZALVETIA.Common.UI.Model.UserCenter
{
    using System.Collections.Generic;

    public class UserCenterConfig
    {
        public Dictionary<UserCenterTabButtonType, int> Positions { get; set; }

        public Dictionary<UserCenterTabButtonType, int> Priority { get; set; }
    }
}
