/*
 * Exposes badge groups through a read-only collection, so callers cannot add or remove groups
 * through it.
 */
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.Model.UserCenter.BadgesAndMedals
{
	public interface IBadgesInfo
	{
		IReadOnlyCollection<BadgesGroupInfo> BadgesGroups { get; }
	}
}
