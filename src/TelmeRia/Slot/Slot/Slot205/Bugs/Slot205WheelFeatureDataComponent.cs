/*
 * Keeps the wheel feature provider's data in step with the game flow and tidies win lines before
 * they are shown. Two game state machine entries (InitGame, MakeRequest) and three bus messages
 * (free spins start close, free spins end, bet change) each choose a WheelFeatureMode and a bet
 * id. Each stores the mode in _currentState and asks the provider to rebuild its set from a spin
 * response. Most of these paths then pass the provider's set to the synchronizer. Provider
 * failures arrive as InvalidOperationException and are turned into a SlotCanceled message. On each
 * spin request the component also strips wild cells and cells on full-wild reels from the
 * response's win lines.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.SoundEvents;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    class Slot205WheelFeatureDataComponent : ListenerSlotComponent, Slots.Common.IListener<Core.EventArgs.FreeSpins.End>, Slots.Common.IListener<StartFreeSpinsClose>, Slots.Common.IListener<BetChanged>
    {
        private readonly IWheelFeatureDataProvider _provider;
        private readonly IWheelDataSynchronizer _synchronizer;
        private readonly Slot205ProgressiveComponent _progressive;
        /// <summary>
        /// Last mode chosen. MakeRequest reuses it, so a mode set by a free-spins or bet event
        /// carries over to later spins until another event changes it.
        /// </summary>
        private WheelFeatureMode _currentState;

        private int BetId
        {
            get
            {
                return MachineEnvironment.BetManager.BetId;
            }
        }

        public Slot205WheelFeatureDataComponent(IWheelFeatureDataProvider provider, IWheelDataSynchronizer synchronizer, Slot205ProgressiveComponent progressive)
        {
            _provider = provider;
            _synchronizer = synchronizer;
            _progressive = progressive;
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            
            GameStateMachine.InitGame.ParamedEntered += OnInitGame;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            // Teardown can run when the state machine is no longer set; in that case the handlers
            // are simply not detached.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnInitGame;
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            }
            
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            
            // At start-up the provider is filled from the start-game spin response with bet id 0,
            // using whatever mode _currentState holds at that point, and the synchronizer is not
            // called.
            var response = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            UpdateSafe(response, _currentState, 0);
        }

        private void OnInitGame(SpinResponse current, SpinResponse previous)
        {
            // A restored game that still has free spins goes straight to Bonus mode. Otherwise
            // Regular is chosen only if the server has a Regular set for the current bet.
            if (current.FreeSpins.Count > 0)
            {
                UpdateFeatureData(WheelFeatureMode.Bonus);
                return;          
            }
            
            SetRegularIfExist();            
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // When the mode is None, it is inferred from the previous response: free spins in it
            // mean Bonus, otherwise Regular.
            if (_currentState == WheelFeatureMode.None)
            {
                _currentState = previous.FreeSpins.Count > 0 ? WheelFeatureMode.Bonus : WheelFeatureMode.Regular;
            }

            UpdateSafe(current, _currentState, BetId);
            // Win-line cleanup runs after the provider update and changes the current response in
            // place. Unlike UpdateFeatureData, this path does not call the synchronizer.
            ClearWinLines(current, previous);
        }

        /// <summary>
        /// Bet id defaults to 0, which only matters for Regular mode because the provider ignores
        /// the bet id for other modes. The synchronizer runs whether or not UpdateSafe caught a
        /// failure.
        /// </summary>
        private void UpdateFeatureData(WheelFeatureMode state, int betId = 0)
        {
            _currentState = state;
            UpdateSafe(CurrentResponse, _currentState, betId);
            _synchronizer.Synchronize(_provider.CurrentSet);
        }

        public void Handle(StartFreeSpinsClose message)
        {            
            UpdateFeatureData(WheelFeatureMode.Bonus);
        }
        
        public void Handle(Core.EventArgs.FreeSpins.End message)
        {
            UpdateFeatureData(WheelFeatureMode.Regular, BetId);
        }
        
        public void Handle(BetChanged message)
        {
            SetRegularIfExist();
        }
        
        private void SetRegularIfExist()
        {
            bool exists;
            // CheckSetExist throws when the response has no feature data. In that case the slot is
            // canceled and the mode is left unchanged.
            try
            {
                exists = _provider.CheckSetExist(CurrentResponse, BetId);
            }
            catch (InvalidOperationException)
            {
                MachineEnvironment.EventAggregator.SendMessage<SlotCanceled>();
                return;
            }

            // If there is no Regular set for this bet id, the mode becomes None, which the next
            // MakeRequest replaces with Bonus or Regular.
            if (exists == false)
            {
                UpdateFeatureData(WheelFeatureMode.None);
                return;
            }
            
            UpdateFeatureData(WheelFeatureMode.Regular, BetId);
        }

        private void ClearWinLines(SpinResponse current, SpinResponse previous)
        {
            if (current == null || previous == null)
            {
                return;
            }

            // Line index 0 is dropped when the previous spin had free spins or the progressive
            // feature is not active. Removing it before the loop below keeps the list unchanged
            // while it is enumerated.
            var wildLine = current.WinLines.FirstOrDefault(x => x.LineIndex == 0);

            if (wildLine != null)
            {
                if (previous.FreeSpins.Count > 0 || _progressive.IsFeatureActive == false)
                {
                    current.WinLines.Remove(wildLine);
                }
            }
            
            // Positions are cell indexes read as reel = index % 5 and row = index / 5. Each line
            // keeps only cells that are neither a wild nor on a reel made entirely of wilds, so a
            // line can end up with an empty index list.
            foreach (var line in current.WinLines)
            {
                var cleared = new List<int>();
                foreach (var icon in line.IconsIndexes)
                {                    
                    if (IsWild(current.ViewReels, icon) == false && IsOnFullStack(current.ViewReels, icon) == false)
                    {
                        cleared.Add(icon);
                    }
                }

                line.IconsIndexes = cleared;                
            }
        }

        private bool IsWild(List<List<int>> viewReels, int position)
        {
            // Position 7 reads reel 7 % 5 = 2 and row 7 / 5 = 1.
            var iconId = viewReels[position % 5][position / 5];
            // Icon id 2 never counts as wild here even if it is in WildIconIds, so such cells stay
            // on the line unless their reel is fully wild.
            return Slot205Constants.WildIconIds.Contains(iconId) && iconId != 2;   
        }

        private bool IsOnFullStack(List<List<int>> viewReels, int position)
        {
            var reel = position % 5;
            // All checks every row of the reel, so a reel is full only if each row holds an id
            // from WildIconIds, including id 2.
            return viewReels[reel].All(x => Slot205Constants.WildIconIds.Contains(x));
        }

        private void UpdateSafe(SpinResponse response, WheelFeatureMode mode, int betId)
        {
            // Only InvalidOperationException is caught, which the provider throws for missing or
            // inconsistent feature data; any other exception propagates.
            try
            {
                _provider.Update(response, mode, betId);
            }
            catch (InvalidOperationException)
            {
                MachineEnvironment.EventAggregator.SendMessage<SlotCanceled>();
            }
        }        
    }
}
