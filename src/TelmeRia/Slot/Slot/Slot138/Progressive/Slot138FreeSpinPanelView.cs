/*
 * Draws the free-spin progress bar, a row of scene nodes named step_N, some of which are picture
 * steps listed in _iconsStepIndexes. InitProgress sets every step's state directly.
 * IncrementProgress builds one action list per call: for each progress icon it animates the reel
 * cell, flies a particle from the cell to its step, swaps the cell to a blank icon, and lights the
 * step. The action launcher plays the list and pauses while the scene is inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Extensions;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using Slots.Common.Utils;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Index = Monosyne.Entities.Index;

namespace TelmeRia.Slot.Slot.Slot138.Progressive
{
	internal class Slot138FreeSpinPanelView : IProgressPanelView
	{
		/// <summary>
		/// These are the picture steps in picture order; each Step value cast to int is used as a
		/// position in _steps.
		/// </summary>
		private readonly Step[] _iconsStepIndexes = { Step.Fairy, Step.Hat, Step.SmokingPipe, Step.Horseshoe };
		private const string InProgressState = "progress";
		private const int IncrementPictureDelay = 300;
		private const int GoldenLeprechaunIconId = 16;
		private const int GoldenLeprechaunBlankIconId = 5;

		private ReelEngine _reelEngine;
		private ActionLauncher _actionLauncher;
		private MachineEnvironment _machineEnvironment;
		private ControlNode _panel;
		private ControlNode[] _steps;
		private ControlNode _flyingProgressive;
		private int _goldenLeprechaunStateDuration;
		private Index _drawableIndex;

		public void Initialize (ProgressPanelViewParameters parameters)
		{
			_machineEnvironment = parameters.MachineEnvironment;
			_reelEngine = _machineEnvironment.ReelEngine;
			_actionLauncher = new ActionLauncher (parameters.FramePulse, parameters.CancellationTokenSource);
			_flyingProgressive = parameters.GameScene.FindById<ControlNode> ("progressive_particles");
			_panel = parameters.GameScene.FindById<ControlNode> ("progressive_panel");
			// Step nodes are collected by name from index 0, and the Step casts treat these array
			// positions as step numbers.
			_steps = TelmeRia.Shared.Utils.FindAllByPattern<ControlNode> (_panel, "step_{0}", 0).ToArray();
			_drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex (ComponentNames.DrawableIndex);
			var goldenLeprechaunState = _reelEngine.IconModel.Icon (GoldenLeprechaunIconId);
			// This is the length of the golden icon's default (empty-key) action, truncated to
			// whole milliseconds. The particle waits this long before it shows.
			_goldenLeprechaunStateDuration = (int)goldenLeprechaunState.GetActions()[string.Empty].DurationInMilliseconds;
			parameters.GameScene.ActiveChanged += GameSceneActiveChanged;
		}

		/// <summary>
		/// The launcher is paused while the scene is inactive and resumed when it returns, but only
		/// once it has started.
		/// </summary>
		private void GameSceneActiveChanged (GameComponent obj)
		{
			if (_actionLauncher != null && _actionLauncher.Started)
			{
				_actionLauncher.Pause = !obj.Active;
			}
		}

		public void InitProgress (int value, int size, double coins)
		{
			// This holds the picture index of the last lit picture step, or -1 if none is lit, so
			// the next picture after it gets the in-progress state.
			var iconCurrentPictureIndex = -1;
			
			for (var i = 0; i < _steps.Length; i++)
			{
				if (!IsStepIcon (i))
				{
					_steps[i].PostStateMachineEvent (i < value ? "on" : "default");
				}
				else if (i < value)
				{
					_steps[i].PostStateMachineEvent ("on");
					iconCurrentPictureIndex = GetCurrentPictureIndex (i);
				}
				else
				{
					// If pictures 0 and 1 are lit, picture 2 shows progress and picture 3 shows
					// off. If none are lit, picture 0 shows progress.
					_steps[i].PostStateMachineEvent (GetCurrentPictureIndex(i) == iconCurrentPictureIndex+1 ? InProgressState : "off");
				}
			}
		}

		public Task IncrementProgress (int value, int size, double coins, List<IconIndex> icons)
		{
			// The zero-length first action means the list is never empty, even when every icon is
			// skipped.
			var actions = new List<AbstractIntervalAction> { new EmptyIntervalAction(0) };

			// A value of 0 means nothing to light, so no animation runs.
			if (value == 0)
			{
				return Task.CompletedTask;
			}

			for (var step = 0; icons != null && step < icons.Count; step++)
			{
				// The icons map onto the last icons.Count steps ending at value - 1. For example,
				// value 5 with 2 icons gives steps 3 and 4.
				var i = value - icons.Count + step;
				var closureIcon = step;
				// A cell with no stopped entity is skipped, and its step is not lit in this call.
				var entity = _reelEngine.GetStopedEntity (icons[step].Reel, icons[step].Line);

				if (entity == null)
				{
					continue;
				}
				
				actions.Add (new FuncIntervalAction (() => _reelEngine.StopAllAnimations()));
				
				actions.Add (ProgressPanelHelper.GetStartIconAction (_machineEnvironment, entity));
				actions.Add (new FuncIntervalAction (() => _flyingProgressive.TransformModel.Position = _reelEngine.GetIconMiddlePosition (entity)));

				// The flight waits for the golden icon animation, shows the particle, then moves
				// it linearly to the step over the show state's duration.
				var flyingAnimationAction = new SeriesAction
				(
					new EmptyIntervalAction (_goldenLeprechaunStateDuration),
					new FuncIntervalAction (() => _flyingProgressive.PostStateMachineEvent ("show")),
					new MoveToObjectV3 (_flyingProgressive,_steps[i])
					{
						DurationInMilliseconds = _flyingProgressive.FindStateDuration ("show")
					}.WithInterpolateFunction(Monosyne.Vector2D.LinearInterpolation)
				);

				// The cell swap and the flight run side by side, so the step lights only after
				// both finish.
				actions.Add (new ParallelInterval(
					new SeriesAction (
						ProgressPanelHelper.GetStartIconAction (_machineEnvironment, entity),
						new FuncIntervalAction (() =>
						{
							// closureIcon copies step because a for-loop variable is shared by
							// every lambda; capturing step directly would read its final value
							// when the action runs.
							_machineEnvironment.ReelEngine.SubstituteEntity (icons[closureIcon].Reel, icons[closureIcon].Line, GoldenLeprechaunIconId, GoldenLeprechaunBlankIconId, false);
							entity.Set (_drawableIndex, GoldenLeprechaunBlankIconId);
						}),
						new FuncIntervalAction (() => _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker))
					),
					flyingAnimationAction
				));

				if (IsStepIcon (i))
				{
					IncrementPictureStepProgress (actions, i, GetCurrentPictureIndex (i));
				}
				else
				{
					IncrementSimpleStepProgress (actions, i);
				}
			}
			
			return _actionLauncher.StartActionsAsync (actions);
		}

		/// <summary>
		/// This lights a picture step and, unless it is the last picture, marks the next picture as
		/// in progress after a 300 ms pause.
		/// </summary>
		private void IncrementPictureStepProgress (ICollection<AbstractIntervalAction> actions, int stepIndex, int pictureStep)
		{
			actions.Add (new FuncIntervalAction (() => _steps[stepIndex].PostStateMachineEvent ("on")));

			if (pictureStep != _iconsStepIndexes.Length - 1)
			{
				var nextIconStep = (int)_iconsStepIndexes[pictureStep + 1];
				actions.Add (new EmptyIntervalAction (IncrementPictureDelay));
				actions.Add (new FuncIntervalAction (() => _steps[nextIconStep].PostStateMachineEvent (InProgressState)));
			}
		}

		private void IncrementSimpleStepProgress (ICollection<AbstractIntervalAction> actions, int stepIndex)
		{
			actions.Add (new FuncIntervalAction (() => _steps[stepIndex].PostStateMachineEvent ("on")));
		}

		public void SetActive (bool isEnable)
		{
			_panel.PostStateMachineEvent (isEnable ? "show" : "default");
		}

		public void Skip()
		{			
		}

		/// <summary>
		/// Returns the position in _iconsStepIndexes, or -1 for a step that is not a picture step.
		/// </summary>
		private int GetCurrentPictureIndex (int step)
		{
			return Array.IndexOf (_iconsStepIndexes, (Step)step);
		}

		private bool IsStepIcon (int step)
		{
			return _iconsStepIndexes.Contains ((Step)step);
		}
	}
}
