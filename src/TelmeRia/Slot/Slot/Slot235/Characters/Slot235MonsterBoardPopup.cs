/*
 * Shows a board of three levels with seven monsters each, filling in the current stage's
 * bet-scaled monster values and, when a monster has just been defeated, playing its win state and
 * total. InitializeComponents caches the scene nodes by id into _levels and _monsters and wires
 * the buttons, the open handler and the award node's "shown" filter. InitPopup reads those
 * dictionaries, so it must run after InitializeComponents; it also stores the bet, stage and
 * defeated monster that OnStartAnimationShown uses later. Opening posts "show" to the scene, and
 * the award's "shown" event then starts the win display.
 */
using Monosyne;
using System.Linq;
using Monosyne.Ext;
using Monosyne.Events.Filters;
using Monosyne.Components;
using TelmeRia.Shared;
using Monosyne.Scene.V2.Resources;
using Monosyne.Scene.V3;
using System.Collections.Generic;
using Slots.Common;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
	[SlotResource("slot/popups/monsters_board/scene.object")]
	partial class Slot235MonsterBoardPopup : PopupV3Layout<Unit>
	{
		/// <summary>
		/// These counts must match the scene: ids level_0 to level_2, each holding monster_0 to
		/// monster_6.
		/// </summary>
		const int LevelsCount = 3;
		const int MonstersCount = 7;

		ButtonNode _backButton;
		BitmapTextNode _total;
		ControlNode _award, _title, _info;
		GameTimer _timer;

		long _bet;
		int _stage;
		int _autoCloseDelay;

		Monster _defeatedMonster;

		/// <summary>
		/// Keyed by stage id, and _monsters by stage then monster id, so InitPopup can index them
		/// with the stage and monster ids it is given.
		/// </summary>
		readonly IDictionary<int, AbstractNode> _levels = new Dictionary<int, AbstractNode>();
		readonly IDictionary<int, IDictionary<int, AbstractNode>> _monsters = new Dictionary<int, IDictionary<int, AbstractNode>>();

		public Slot235MonsterBoardPopup(ContainerNode node) : base(node)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			_title = _sceneObject.FindById<ControlNode>("title");
			_award = _sceneObject.FindById<ControlNode>("award");
			_info = _sceneObject.FindById<ControlNode>("info");
			_total = _award.FindById<BitmapTextNode>("total");

			for (int stageId = 0; stageId < LevelsCount; stageId++)
			{
				var level = _sceneObject.FindById<AbstractNode>($"level_{stageId}");
				_levels.Add(stageId, level);
				var levelMonsters = new Dictionary<int, AbstractNode>();
				for (var monsterId = 0; monsterId < MonstersCount; monsterId++)
				{
					var monster = level.FindById<AbstractNode>($"monster_{monsterId}");
					levelMonsters.Add(monsterId, monster);
				}

				_monsters.Add(stageId, levelMonsters);
			}

			var boardButton = _sceneObject.FindById<ButtonNode>("board_button");
			boardButton.Clicked += OnBoardButtonClicked;

			_backButton = _sceneObject.FindById<ButtonNode>("back_button");
			_backButton.Clicked += OnBackButtonClicked;

			OnOpened += OnSceneReady;

			// The defeated-monster win state and total are shown only once the award node reports
			// "shown".
			_award.EventFilters.Add(new EventFilterByEventName("shown", OnStartAnimationShown));
		}

		public void InitPopup(int stage, IList<Monster> monsters, long bet, Monster defeatedMonster, int autoCloseDelay)
		{
			_bet = bet;
			_stage = stage;
			_autoCloseDelay = autoCloseDelay;
			_defeatedMonster = defeatedMonster;

			// A defeated monster means the board opens as a result screen: the back button is
			// hidden and the level is turned on. Without one, it opens as a browsable info board.
			var isDefeated = defeatedMonster != null;

			if (isDefeated)
			{
				_backButton.PostStateMachineEvent("hide");
				_levels[stage].PostStateMachineEvent("on");
				_info.PostStateMachineEvent("off");
			}
			else
			{
				_title.PostStateMachineEvent("idle");
				_info.PostStateMachineEvent("on");
			}

			for (var monsterId = 0; monsterId < MonstersCount; monsterId++)
			{
				// First throws if the list lacks a monster for any id from 0 to 6 at this stage.
				var monster = monsters.First(x => x.StageId == stage && x.Id == monsterId);
				// For a bet of 1000 and a multiplier of 20, the slot shows 20000.
				var value = bet * monster.Multiplier;
				_monsters[stage][monsterId].FindById<BitmapTextNode>("value").TextRenderer.Text = value.ToCommaSeparatedString();

				// Earlier kills are set to "static". The monster defeated on this spin is left out
				// so it can play "win" later.
				if (monster.Defeated && (!isDefeated || defeatedMonster.Id != monster.Id))
				{
					_monsters[stage][monsterId].PostStateMachineEvent("static");
				}
			}
		}

		void OnSceneReady()
		{
			_sceneObject.PostStateMachineEvent("show");
		}

		void OnStartAnimationShown()
		{
			// With no defeated monster, nothing more happens after the start animation.
			if (_defeatedMonster != null)
			{
				_monsters[_stage][_defeatedMonster.Id].PostStateMachineEvent("win");
				_total.TextRenderer.Text = (_bet * _defeatedMonster.Multiplier).ToCommaSeparatedString();
				CreateTimer();
			}
		}

		void OnBoardButtonClicked()
		{
			_title.PostStateMachineEvent("static");
			_info.PostStateMachineEvent("off");
			_levels[_stage].PostStateMachineEvent("idle");
		}

		void OnBackButtonClicked()
		{
			Close();
		}
	}
}
