/*
 * Supplies a milestone checkpoint scale container. The control itself serves as the container, and
 * its ScaleHolder child serves as the node to scale; that child is found during initialization.
 */
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.ProgressPanel;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.DragonRun.TopPanel.Milestone
{
	[NotUniquePerMoment(3)]
	[SceneResource("DragonRun/TimePressureGame/milestoneScaleHolder.object", SceneAspect.Default)]
	public class DragonRunCheckPointScaleHolderUiControl : UiControl, IMilestoneCheckpointScaleContainer
	{
		protected Monosyne.Scene.V3.ControlNode _scaleHolder;

		/// <summary>
		/// The control itself is returned, so items go into the root node this class wraps.
		/// </summary>
		public Monosyne.Scene.V3.ContainerNode Container => this;
		public Monosyne.Scene.V3.ContainerNode ScaleNode => _scaleHolder;

		public DragonRunCheckPointScaleHolderUiControl(Monosyne.Scene.V3.AbstractNode rootNode) : base(rootNode) { }

		protected override void InitializeComponents()
		{
			_scaleHolder = _sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("ScaleHolder");
			base.InitializeComponents();
		}
	}
}
