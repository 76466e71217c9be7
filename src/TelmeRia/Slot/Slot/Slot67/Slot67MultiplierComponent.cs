/*
 * Plays a multiplier animation on winning free-spin results and flies a glow particle to the
 * footer's win holder. Initialize moves the "glow_particle" node into the win holder. Run skips
 * losing spins, multipliers of 1 or less and autospins. Otherwise it finds the first block of
 * special icons, builds its animated object, and starts a sequence for each object. The sequence
 * plays the object, moves the particle to the win holder, then sets the footer win and releases
 * the awaiter. Only one activator field is kept, so Unload stops the latest run, and Done clears
 * the field when the run ends.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot47;
using TelmeRia.Slot.Slot.Slot96;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.V3.MigrationV2OverV3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot67
{
	class Slot67MultiplierComponent : Slot67BigIconAnimationComponent
	{
		private readonly FooterComponent _footer;
		private Slot67ReelsGame _slot67ReelsGame;
		private ActionActivator _flyingObjActivator;
		private AbstractNode _flyingObject;
		private ContainerNode _winHolderBridge;
		private Awaiter<bool> _animAwaiter;
		private int _freeSpinsMultiplier;
		private long _winAmount;
		/// <summary>
		/// Length of the particle's flight to the win holder, in milliseconds.
		/// </summary>
		private readonly int _flyingObjectTime = 600;
		/// <summary>
		/// This list and the next are read in pairs by index in Run: entry i here gives the size
		/// and position for animated object i.
		/// </summary>
		private readonly List<BigIconData> _bigWildsIconsData = new List<BigIconData>();
		private readonly List<ControlNode> _wildAnimatedObjects = new List<ControlNode>();

		public Slot67MultiplierComponent(FooterComponent footer, string scenePathPattern) :
			base(scenePathPattern)
		{
			this._footer = footer;
		}
		
		public override void Initialize()
		{
			base.Initialize();

			if (this._footer != null)
			{
				this._footer.Footer.SetPaysBothWaysEnable(true, false);

				// The particle is reparented, not copied, so its later position can be set in the
				// win holder's local space.
				this._flyingObject = this._gameScene.FindById<AbstractNode>("glow_particle");
				(this._flyingObject.Parent as ContainerNode).RemoveChild(this._flyingObject, ComponentRemoveMode.ByReparent);
				this._winHolderBridge = _footer.Footer.SlotFooter.WinHolder;
				this._winHolderBridge.AddChild(this._flyingObject);
			}
		}

		public override void Load(LoadContext context)
		{
			base.Load(context);

			// The as-cast gives null when the reels game is another type; Run then skips the
			// autospin check.
			this._slot67ReelsGame = this._reelsGame as Slot67ReelsGame;
		}

		public override void Unload(LoadContext context)
		{
			// Stops a flight that is still running so it does not keep pulsing after unload.
			if(this._flyingObjActivator != null)
				this._flyingObjActivator.Stop();

			base.Unload(context);
		}

		protected override void OnSpin()
		{
			this._footer.Footer.SetPaysBothWaysEnable(false, true);
			
			base.OnSpin();
		}

		/// <summary>
		/// Загоняет все большие иконы в пул анимируемых и запускает процесс ожидания анимации
		/// </summary>
		/// <param name="awaiter">Это ожидатель окончания работы что-либо</param>
		public override void Run(Awaiter<bool> awaiter = null)
		{
			if (this._responseWrapper == null)
				return;

			// Если ничего не выигрыша, то ничего не анимируем
			if (this.SpinResult.winLines.Count == 0 || this.SpinResult.freeSpinsMultiplier <= 1 || this.SpinResult.winAmount == 0)
				return;

			if (this._slot67ReelsGame != null && this._slot67ReelsGame.GetAutoSpinsCount() > 0)
				return;

			this._winAmount = this.SpinResult.winAmount;
			this._freeSpinsMultiplier = (int)this.SpinResult.freeSpinsMultiplier;

			// FindBigIcons returns after its first add, so there is at most one block.
			this.FindBigIcons(this.SpinResult.viewReels, this.SpinResult.winLines);
			this.BuildSpecialObjects(this._bigWildsIconsData, this._wildAnimatedObjects);

			this._animAwaiter = awaiter;

			// Each pass replaces the activator field, so only the last sequence can be stopped by
			// Unload.
			for (int i = 0; i < this._wildAnimatedObjects.Count; ++i)
			{
				this.SetFlyingObjectPosition(this._wildAnimatedObjects[i], this._bigWildsIconsData[i]);
				this.CreateAnimationSequence(_wildAnimatedObjects[i]);
				if (this._flyingObjActivator != null)
					this._flyingObjActivator.Start();
			}
		}

		private void SetFlyingObjectPosition(AbstractNode animObject, BigIconData iconData)
		{
			// The particle starts at the block's centre. This is the object's position plus the
			// anchor's world position plus half the block's extent. A block of size 2 with 100×100
			// icons adds 100 on each axis. The point is then turned into the win holder's local
			// space.
			Vector2D iconPos = new Vector2D(animObject.TransformModel.Position.X + _bigIconAnimationPosition.TransformModel.WorldTransform.Position.X + (iconData.Size  * this._iconSize.X) / 2,
											animObject.TransformModel.Position.Y + _bigIconAnimationPosition.TransformModel.WorldTransform.Position.Y + (iconData.Size * this._iconSize.Y) / 2);
			this._flyingObject.TransformModel.Position = _footer.Footer.SlotFooter.WinHolder.CalculateWorldToLocal(iconPos);
		}
		private void CreateAnimationSequence(ControlNode animObject)
		{
			List<AbstractIntervalAction> sequence = new List<AbstractIntervalAction>();
			
			AbstractState playState = animObject.StateMachine.FindStateById<AbstractState>("play");
			// AddRef here is paired with Release in the final step, so the awaiter waits until the
			// footer win has been set.
			this._animAwaiter?.AddRef();

			// Sends "play", then waits for as long as the play state's enter action lasts.
			TimedIntervalAction firstDelay = new TimedIntervalAction(new FuncIntervalAction(() => animObject.StateMachine.SendEvent(new ParamEvent<string>("play")), true), playState.EnterAction.DurationInMilliseconds);
			sequence.Add(firstDelay);

			TimedIntervalAction secondDelay = new TimedIntervalAction(new FuncIntervalAction(() => {
				// The particle is drawn on top of other nodes before its flight animation starts.
				this._flyingObject.DrawOrder = 100;
				this._flyingObject.PostStateMachineEventAsync("anim");
			}, true), 100);
			sequence.Add(secondDelay);

			// Linear interpolation: at c = 0.5 the value is halfway between a and b.
			sequence.Add(new MoveToObjectV3(this._flyingObject,this._winHolderBridge) {DurationInMilliseconds = _flyingObjectTime}.WithInterpolateFunction((a, b, c) => a + (b - a) * c));
			sequence.Add(new FuncIntervalAction(() => {
				this._flyingObject.PostStateMachineEventAsync("default");
				this._footer.Footer.SetWin(this._winAmount, 0);
				this._animAwaiter?.Release();
			}, true));

			SequenceInterval seq = new SequenceInterval(sequence);
			this._flyingObjActivator = new ActionActivator(_scene.Game.FramePulse, seq);
			// Clearing the field on completion keeps Unload from stopping a sequence that has
			// already finished.
			this._flyingObjActivator.Action.Done += () => { this._flyingObjActivator = null; };
		}

		protected override string BuildScenePath(BigIconData data)
		{
			// The multiplier fills the first two format slots and the size fills the last two. A
			// multiplier of 3 and a size of 2 give 3, 3, 2, 2.
			return string.Format(this._scenePathPattern, _freeSpinsMultiplier, _freeSpinsMultiplier, data.Size, data.Size);
		}

		/// <summary>
		/// Scans for a block of the same special icon. Size counts matching cells along the row
		/// from i, and the rows below are walked to the block's end. Only the first valid block is
		/// stored, because it returns right after the first Add.
		/// </summary>
		protected override void FindBigIcons(List<List<int>> viewReels, List<WinLineResult> winLines)
		{
			if (viewReels == null)
				return;
			
			//поиск картинок с номерами из массива наборов больших иконок
			this._wildAnimatedObjects.Clear();
			this._bigWildsIconsData.Clear();

			// l walks the outer lists and i walks positions in each list. data.Reel is set from i,
			// and data.Line is set from the j reached.
			int reelCount = viewReels.Count;
			int lineCount = viewReels[0].Count;

			for (int l = 0; l < reelCount; ++l)
			{
				for (int i = 0; i < lineCount; ++i)
				{
					if (this._specialIcons.Contains(viewReels[l][i]))
					{
						BigIconData data = new BigIconData();
						data.Id = viewReels[l][i];
						data.Reel = i;
						data.Size = 1;

						bool flag = false;
						for (int j = l; j < reelCount; ++j)
						{
							if (!flag)
							{
								// The count runs only for the first j, the list where the icon was
								// found. It counts equal ids after i.
								for (int k = i+1; k < lineCount; ++k)
								{
									if (data.Id == viewReels[j][k])
										++data.Size;
									else
									{
										flag = true;
										data.Line = j;
										break;
									}
								}
								flag = true;
								data.Line = j;
							}

							// The block ends at the first list whose position i holds another id.
							// For id 13 at [1][1], [1][2], [2][1] and [2][2] with another id at
							// [3][1], the size is 2 and the line is 3 − 2 = 1.
							if (data.Id != viewReels[j][i])
							{
								data.Line = j - data.Size;
								l = j - 1;
								break;
							}
						}
						
						// The cells already counted in this list are skipped.
						i += data.Size - 1;
						
						// A block is stored only if it fits from the start of the outer range: in
						// the example above, 1 + 2 ≤ 6.
						if (data.Line >= 0 && data.Line + data.Size <= reelCount)
							if (!this._bigWildsIconsData.Contains(data))
							{
								this._bigWildsIconsData.Add(data);
								return;
							}
					}
				}
			}
		}

		public override void Deinitialize()
		{
			base.Deinitialize();

			// The particle is disposed only when Initialize moved it into the win holder.
			if (this._winHolderBridge != null)
				(this._flyingObject.Parent as ContainerNode)?.RemoveChild(this._flyingObject, ComponentRemoveMode.Dispose);
			this._winHolderBridge = null;
		}
	}
}
