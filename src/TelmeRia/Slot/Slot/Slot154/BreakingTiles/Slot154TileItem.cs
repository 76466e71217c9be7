/*
 * One breaking tile at a grid position p, which maps to reel p % ReelCount and line p / ReelCount.
 * The cell centre and a draw priority are computed once in the constructor. The lower scene
 * switches between show, anim and hide states, while the upper scene plays the break. IsBroken is
 * set by the break action and by Restore, and cleared by Reset.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Components.BreakingTiles;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;


namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
	public class Slot154TileItem : ITileItem
	{
		private const int PriorityMultiplier = 10;
		protected readonly GameComponent _scene;
		protected readonly GameComponent _upperScene;
		private readonly ISoundPlayerWrapper _sound;
		/// <summary>
		/// These are protected so derived tiles can change which states Show, Reset and the
		/// background action use.
		/// </summary>
		protected string _showState = "default";
		protected string _animState = "anim";

		public int Position { get; }

		public Vector2D MiddlePoint { get; }

		public bool IsBroken { get; set; }

		public int Priority { get; set; }

		public Slot154TileItem(GameComponent gameScene, IReelsConfig reelConfig, int position, GameComponent scene, GameComponent upperScene, ISoundPlayerWrapper sound)
		{
			_scene = scene;
			_upperScene = upperScene;
			_sound = sound;
			Position = position;
			MiddlePoint = GetMiddlePoint(gameScene, reelConfig, position);
			Priority = GetPriority(reelConfig, position);
		}

		public AbstractIntervalAction GetBackgroundAction()
		{
			return _scene.PostStateMachineEventAndWait(_animState, 0);
		}

		public AbstractIntervalAction GetBreakAction(int offset)
		{
			AbstractIntervalAction soundAction;
			// Only offset 0 plays the break sound. Any other offset gets an empty action, so no
			// sound plays.
			if (offset != 0)
			{
				soundAction = new EmptyIntervalAction(0);
			}
			else
			{
				soundAction = new FuncIntervalAction(() => _sound.Play());
			}

			// IsBroken turns true when the sequence reaches its first step, before the upper
			// scene's break animation plays.
			return new SequenceInterval(
				new FuncIntervalAction(() => IsBroken = true),
				soundAction,
				_upperScene.PostStateMachineEventAndWait("anim", 0)
			);
		}

		public void Restore()
		{
			// Restore hides the tile and marks it broken without playing the break animation.
			_scene.PostStateMachineEvent("hide");
			IsBroken = true;
		}

		public void Hide()
		{
			_scene.PostStateMachineEvent("hide");
		}

		public void Show()
		{
			_scene.PostStateMachineEvent(_showState);
		}

		public void Reset()
		{
			_scene.PostStateMachineEvent(_showState);
			IsBroken = false;
		}

		private Vector2D GetMiddlePoint(GameComponent gameScene, IReelsConfig reelConfig, int position)
		{
			var reelId = position % reelConfig.ReelCount;
			var lineId = position / reelConfig.ReelCount;
			var x = reelConfig.SymbolSize.X * (reelId) + reelConfig.SymbolSize.X / 2.0f;
			var y = reelConfig.SymbolSize.Y * (lineId) + reelConfig.SymbolSize.Y / 2.0f;
			// On iPad the centre is multiplied by the game scene's scale.
			if (Shared.Utils.IsIPad)
			{
				var scaleVector = gameScene.GetTransformModel().Scale;
				x *= scaleVector.X;
				y *= scaleVector.Y;
			}
			return new Vector2D(x, y);
		}

		private int GetPriority(IReelsConfig reelConfig, int position)
		{
			var reelId = position % reelConfig.ReelCount;
			var lineId = position / reelConfig.ReelCount;
			// For example, with ReelCount 5 and LineCount 3, position 7 gives 2 * 10 + (3 - 1) =
			// 22. Priority rises with the reel and, within a reel, is higher for upper lines.
			return (reelId) * PriorityMultiplier + (reelConfig.LineCount - lineId);
		}
	}
}
