/*
 * Stages and plays the rise of winning base-game icons into the respin prize grid.
 * PrepareIconsForMovingAsync must run first: it clears the respin field, collects the icons to
 * move, and builds the grid. It then creates an icehouse control under each source cell, showing
 * that cell's prize, and stores it by source position. MoveIconsAsync moves all of these controls
 * to their target cells in parallel and removes them afterwards. It then clears both collections
 * and writes the moved icons onto the respin reels.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers
{
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Configuration;
using Slots.Common.Helpers;
using TelmeRia.Shared;
using ReelsEngine.V2ToV3Migration;
using Slot197.Scoops;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UI;

    public class Slot278IconsMoveController
	{
		private readonly IFramePulse _pulse;
		private readonly Slot278RespinConfig _config;
		private readonly SlotUiControlFactory _factory;
		private readonly Slot278PrizeGridDataProvider _dataProvider;
		private readonly Slot278PrizeGridController _gridController;
		private readonly Slot278IconReplaceController _replaceController;
		
		private IList<Slot197FallenIcon> _iconsToMove = new List<Slot197FallenIcon>();
		private IDictionary<int, Slot278IcehouseUiControl> _preparedIcons = new Dictionary<int, Slot278IcehouseUiControl>();

		public Slot278IconsMoveController(
			SlotUiControlFactory factory, 
			IFramePulse pulse, 
			Slot278RespinConfig config, 
			Slot278IconReplaceController replaceController, 
			Slot278PrizeGridController gridController, 
			Slot278PrizeGridDataProvider dataProvider)
        {
			_replaceController = replaceController;
			_gridController = gridController;
			_dataProvider = dataProvider;
			_factory = factory;
			_config = config;
			_pulse = pulse;
		}

		private Task<Slot278IcehouseUiControl> CreateIcehouseAsync(ContainerNode holder, CancellationToken token)
        {
			return _factory.CreateAndInitializeAsync<Slot278IcehouseUiControl>(holder, token).WithCancellation(token);
        }

		public async Task PrepareIconsForMovingAsync(CancellationToken token)
        {
			// Prizes are read before the grid is built, and each source position must have a prize
			// entry or First throws.
			var prizes = _dataProvider.GetUpdatedValues(true);
			_replaceController.ClearRespinField();
			_iconsToMove = _replaceController.GetIconsForMovingFromBaseGame();
			await _gridController.CreateGridAsync(token);
			foreach (var icon in _iconsToMove)
			{
				var holder = _gridController.GetItem(icon.PositionFrom);
				var icehouse = await CreateIcehouseAsync(holder, token);
				// Keyed by source position, so two icons with the same PositionFrom make Add
				// throw.
				_preparedIcons.Add(icon.PositionFrom, icehouse);

				var prize = prizes.First(x => x.Position == icon.PositionFrom);
				icehouse.Show(prize);
			}
		}
		public async Task MoveIconsAsync(CancellationToken token)
		{
			var tasks = new List<Task>();
			foreach (var icon in _iconsToMove)
			{
				// Duration grows with the number of rows travelled, using integer division by the
				// reel count. For example, with 3 reels, from 7 to 1 gives (2 - 0) *
				// ReelRiseTimePerCell.
				var time = ((icon.PositionFrom / _config.RespinReelsCount) - (icon.PositionTo / _config.RespinReelsCount)) * _config.ReelRiseTimePerCell;
				var reelHolder = _gridController.GetItem(icon.PositionTo);
				var action = new MoveToObjectV3(_preparedIcons[icon.PositionFrom], reelHolder).WithDuration(time).WithInterpolateFunction(Vector2D.LinearInterpolationDelegate);
				tasks.Add(_pulse.StartActionAsync(action, token));								 
			}
			// All flights finish before any control is hidden or detached.
			await Task.WhenAll(tasks);
			foreach (var icon in _iconsToMove)
			{
				var img = _preparedIcons[icon.PositionFrom];
				img.Hide();
				((GameComponent)(img.Parent)).RemoveChild(img);
			}
			_iconsToMove.Clear();
			_preparedIcons.Clear();
			// The real icons replace the animated ones only after the animated controls are
			// removed.
			_replaceController.MoveIconsFromBaseGame();
		}
	}
}
