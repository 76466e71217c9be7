/*
 * Popup shown when free spins end, bound to its scene file through SceneResource.
 * InitializeComponents looks up the page node and its children by id before base initialization
 * runs. The setters write the spin count, total win and killed-monster count into bitmap texts.
 * The page and leaderboard-status nodes change look through state-machine events. Win and lose can
 * be posted asynchronously with the popup's cancellation token through ShowStateAsync, or sent
 * directly through Page_Win and Page_Lose.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Ext;
using System.Linq;
using Slots.Common.StagesBase;
using TelmeRia.Shared;
using System.Threading.Tasks;
using Slots.Common.Controllers;
using System;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Popups
{
    [SceneResource("game272/slot/popups/freespins/scene.object", SceneAspect.Wide43)]
    public class Slot272EndFreeSpinsPopup : PopupV3Layout<Monosyne.Unit>, IEndFreeSpinsPopup
    {
        /// <summary>
        /// Assigned in InitializeComponents and null until then, so every setter and state method
        /// needs initialization first.
        /// </summary>
        protected ControlNode _page;
        protected ControlNode _leaderBoardStatus;
        protected BitmapTextNode _spinsWin_text;
        protected BitmapTextNode _battleWinTxt;
        protected BitmapTextNode _totalwin_text;
        protected ButtonNode _back_button;

        [System.Obsolete("Will be removed after full step out from V2")]
        public GameComponent RootAsGameComponent => Root;

        public Slot272EndFreeSpinsPopup(ContainerNode node)
            : base(node) { }

        public void SetFreeSpinCount(int count)
        {
            _spinsWin_text.TextRenderer.Text = count.ToString();
        }

        public void SetWinAmount(double amount)
        {
            // Zero and negative amounts both show "0". A positive amount such as 1234.5 goes
            // through ToCommaSeparatedString.
            _totalwin_text.TextRenderer.Text = amount > 0 ? amount.ToCommaSeparatedString() : "0";
        }

        /// <summary>
        /// Because this method is async void, the caller cannot await the state change, and an
        /// exception from the posted event, cancellation included, does not reach the caller.
        /// </summary>
        public virtual async void ShowWinState()
        {
            await ShowStateAsync("win");
        }

        public virtual async void ShowLoseState()
        {
            await ShowStateAsync("lose");
        }

        private Task ShowStateAsync(string stateId)
        {
            // _cancelationToken is not declared here, so it comes from the PopupV3Layout base.
            return _page.PostStateMachineEventAsync(stateId, _cancelationToken);
        }

        public void SetLeaderBoardActive(bool isActive)
        {
            if(isActive)
            {
                LeaderBoardStatus_Active();
            }
            else
            {
                LeaderBoardStatus_Inactive();
            }
        }

        public void SetKilledMonstersCount(int count)
        {
            _battleWinTxt.TextRenderer.Text = count.ToString();
        }

        public void Page_Win()
        {
            _page.StateMachine.SendEvent("win");
        }

        public void Page_Lose()
        {
            _page.StateMachine.SendEvent("lose");
        }
        public void LeaderBoardStatus_Inactive()
        {
            _leaderBoardStatus.StateMachine.SendEvent("inactive");
        }

        public void LeaderBoardStatus_Active()
        {
            _leaderBoardStatus.StateMachine.SendEvent("active");
        }

        public void BackButton_Up()
        {
            _back_button.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // Only "page" is searched in the whole scene object. Every other node is searched
            // under page and must sit below it.
            _page = _sceneObject.FindById<ControlNode>("page");
            _leaderBoardStatus = _page.FindById<ControlNode>("leaderBoardStatus");
            _spinsWin_text = _page.FindById<BitmapTextNode>("spinsWin_text");
            _battleWinTxt = _page.FindById<BitmapTextNode>("battleWinTxt");
            _totalwin_text = _page.FindById<BitmapTextNode>("totalwin_text");
            _back_button = _page.FindById<ButtonNode>("back_button");
            // The fields are assigned before the base initialization runs, so they are already set
            // when it executes.
            base.InitializeComponents();
        }

        /// <summary>
        /// These names match the string literals used above. The methods send the literals rather
        /// than these constants, so editing one does not change the other.
        /// </summary>
        public static class States
        {
            public const string Win = "win";
            public const string Lose = "lose";
            public const string Inactive = "inactive";
            public const string Active = "active";
            public const string Up = "up";
        }
    }
}
