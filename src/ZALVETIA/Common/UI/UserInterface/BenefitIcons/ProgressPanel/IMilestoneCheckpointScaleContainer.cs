/*
 * Exposes a container node and a separate scale node for a milestone checkpoint.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.ProgressPanel
{
	public interface IMilestoneCheckpointScaleContainer
	{
		ContainerNode Container { get; }
		
		ContainerNode ScaleNode { get; }
	}
}
