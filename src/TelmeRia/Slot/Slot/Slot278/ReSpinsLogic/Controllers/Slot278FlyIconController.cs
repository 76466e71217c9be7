/*
 * Animates a win value flying from a prize-grid cell to the footer's win holder and then books
 * that value as the total win. CreateFlyAsync must run first: it builds the shared fly control
 * that MoveToFooterAsync reuses on every call. For each flight the control is moved from the grid
 * into the holder, placed over the grid item, moved to the holder, and plays its win state. It is
 * then hidden and put back under the grid so the next flight can take it from there again.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers
{
using TelmeRia.Slot.Footer;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Shared;
using Slot197.Scoops;
using System;
using System.Threading.Tasks;
using CancellationToken = System.Threading.CancellationToken;
using UI;

    public class Slot278FlyIconController
	{
		private const int FlyDuration = 500;
		private readonly IFramePulse _pulse;
		private readonly ISpinStopFooter _footer;
		private readonly SlotUiControlFactory _factory;
		private readonly Slot278RespinPanelUpdater _panel;

		/// <summary>
		/// Read again on each access, so it is null whenever the footer or its SlotFooter is
		/// missing; the reparenting helpers guard that with ?.
		/// </summary>
		private ContainerNode Holder => _footer?.SlotFooter?.WinHolder;
		private Slot278FlyUiControl _fly;

		public Slot278FlyIconController(ISpinStopFooter footer, SlotUiControlFactory factory, IFramePulse pulse, Slot278RespinPanelUpdater panel)
		{
			_pulse = pulse;
			_panel = panel;
			_footer = footer;
			_factory = factory;
		}
		/// <summary>
		/// A cancelled creation is swallowed, so _fly keeps its previous value, which may be null.
		/// </summary>
		public async Task CreateFlyAsync(Slot278PrizeGridUiControl grid, CancellationToken token)
        {
			try
			{
				_fly = await _factory.CreateAndInitializeAsync<Slot278FlyUiControl>(token, grid);
			}
			catch (OperationCanceledException){}
			
		}

		public async Task MoveToFooterAsync(Slot278PrizeGridUiControl grid, int position, long value, bool isGold, CancellationToken token)
		{
			// Nothing is animated when the token is already cancelled or the footer is gone or
			// disposed.
			if (token.IsCancellationRequested || _footer?.SlotFooter == null || _footer.IsDisposed)
			{
				return;
			}
			// The control is reparented before it is placed, so the position below is set relative
			// to the grid item while it sits in the holder, and the flight starts over that cell.
			MoveToFooter(grid);
			var item = grid.GetItem(position);
			var diff = _fly.GetPositionRelativeTo(item);
			_fly.TransformModel.Position = diff;
			_fly.Show();
			var moveAction = new MoveToObjectV3(_fly, Holder).WithDuration(FlyDuration).WithInterpolateFunction(Vector2D.LinearInterpolationDelegate);
			await _pulse.StartActionAsync(moveAction, token);
			// Gold prizes also refresh the respin panel once the flight has landed and before the
			// win state plays.
			if (isGold)
			{
				_panel.Update();
			}
			await _fly.ShowWinAsync(token);
			_footer.SetTotalWin(value);
			_fly.Hide();
			// Putting the control back under the grid keeps the precondition MoveToFooter relies
			// on, which removes it from the grid.
			MoveToGrid(grid);
		}

		private void MoveToFooter(Slot278PrizeGridUiControl grid)
		{
			grid.RemoveChild(_fly);
			Holder?.AddChild(_fly);
		}

		private void MoveToGrid(Slot278PrizeGridUiControl grid)
		{
			Holder?.RemoveChild(_fly);
			grid.AddChild(_fly);
		}

		/// <summary>
		/// Detaches the fly control from whatever parent currently holds it, and does nothing if it
		/// has none or the footer is unavailable.
		/// </summary>
		public void RemoveFromHolder(CancellationToken token)
		{
			if (token.IsCancellationRequested || _footer?.SlotFooter == null || _footer.IsDisposed || _fly?.Parent == null)
			{
				return;
			}
			((GameComponent)_fly.Parent).RemoveChild(_fly);
		}
	}

}
