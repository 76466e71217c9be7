/*
 * Can play a "show" animation on a scene node each time MakeRequest is entered. A random roll must
 * fall below the chance given to the constructor. The current response must also have a won wheel
 * feature, and the previous response must have no respins.
 */
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot197
{
	internal class Slot197LuckyComponent : SlotComponent
	{
		private readonly int _chance;
		private readonly string _luckyId;

		private ControlNode _luckyObject;

		public Slot197LuckyComponent(int chance, string luckyId = "lucky")
		{
			_luckyId = luckyId;
			_chance = chance;
		}

		public override void Initialize()
		{
			base.Initialize();
			_luckyObject = MachineEnvironment.SlotScene.FindById<ControlNode>(_luckyId);
		}

		public override void Subscribe()
		{
			base.Subscribe();
			GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
		}

		public override void Unsubscribe()
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
			}
			base.Unsubscribe();
		}

		private void OnMakeRequest(SpinResponse current, SpinResponse previous)
		{
			// The strict comparison means a chance of 65 passes a roll of 64 but not a roll of 65.
			// A chance of 0 or less never shows the animation.
			var chance = RandomUtils.Next(0, 100);

			if (_chance > chance && GetConditionsMet(current, previous))
			{
				ShowLuckyAnimation();
			}
		}

		private bool GetConditionsMet(SpinResponse current, SpinResponse previous)
		{
			return current.GetWheelFeature().Any(x => x.Won) && previous.ReSpinCount == 0;
		}

		private void ShowLuckyAnimation()
		{
			_luckyObject.PostStateMachineEvent("show");
		}
	}
}
