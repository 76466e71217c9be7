/*
 * Shows and hides the total reward tooltip through the shared auto-close tooltip base, with auto
 * close turned off and a click on the tooltip both closing it and handling the click. Initialize
 * must run first, because the scene comes from the factory given to the constructor and is added
 * to the holder node, while the parent node becomes ParentScene.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Tooltips.Abstract;
using Monosyne.Scene.V3;
using Core.Utils;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins
{
	public class TotalRewardTooltipController : TooltipControllerWithAutoCloseBase<TotalRewardTooltipControl>
	{
		private readonly Func<Task<TotalRewardTooltipControl>> _tooltipFunc;
		private ContainerNode _holder;
		
		protected override bool NeedAutoClose => false;
		protected override CloseTooltipType CloseOnTooltipClickType => CloseTooltipType.CloseAndHandleClick;
		
		public TotalRewardTooltipController(Func<Task<TotalRewardTooltipControl>> tooltipFunc)
		{
			_tooltipFunc = tooltipFunc;
		}

		public void Initialize(ContainerNode parent, ContainerNode holder)
		{
			_holder = holder;
			ParentScene = parent;
		}

		protected override async Task<TotalRewardTooltipControl> InitializeSceneAsync()
		{
			var tooltip = await _tooltipFunc.Invoke();
			_holder.AddChild(tooltip);

			return tooltip;
		}

		protected override Task ShowStateAsync(TotalRewardTooltipControl tooltipScene)
		{
			tooltipScene.TrTooltip_Show();
			return TaskUtils.CompletedTask;
		}

		protected override void HideState(TotalRewardTooltipControl tooltipScene)
		{
			tooltipScene.TrTooltip_Hide();
		}
	}
}
