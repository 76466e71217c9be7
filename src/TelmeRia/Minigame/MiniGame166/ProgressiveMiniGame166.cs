/*
 * Runs a pick-and-spin bonus: the player picks boosts from eight positions, the boosts change or
 * unlock prize wheels, and the active wheels then spin to the sectors the server response gives.
 * When the round starts or resumes, the boosts already picked are rebuilt from the response, and a
 * stack of wheel snapshots is built by stepping backwards from the final wheel values, so the
 * boosts can be replayed one at a time once the wheel scene has appeared. Each new pick becomes a
 * selection message; when the state is Start, a second message carries the spin and stop
 * animations. The wheel that is assigned the highest StopIndex triggers the closing big-win,
 * replay and finish messages when it stops.
 */
namespace TelmeRia.Minigame.MiniGame166
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TelmeRia.Minigame.MiniGamePluginV3;

    using TelmeRia.Slot.Actions;
    using TelmeRia.Slot.SlotCommon.Slot106;
    using TelmeRia.Slot.SlotCommon.Slot166;

    using MinigameEngine.Core.Messaging;
    using MinigameEngine.Infrastructure.Messaging;

    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Ext.Scene;
    using Monosyne.Ext.Utils;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;

    using ReelsEngine.V2ToV3Migration;

    using Slots.Common;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.Machines;
    using Slots.Common.Slot;
    using Slots.Common.Utils;

    public class ProgressiveMiniGame166 : MiniGamePluginV3<MiniGame166BonusLevelResponse, Slot166Config>
    {
        /// <summary>
        /// Message key used both when replaying wheel boosts and when reporting newly unlocked
        /// wheels after a pick.
        /// </summary>
        private const string ActivatedWheels = "ActivatedWheels";

        /// <summary>
        /// Wait per replayed boost before the round restarts; three boosts give a wait of 3 × 1100
        /// = 3300.
        /// </summary>
        private const int OneBoostShowDuration = 1100;

        /// <summary>
        /// Number of pick positions; the positions not yet picked are taken from the range 0..7.
        /// </summary>
        private const int PicksCount = 8;

        /// <summary>
        /// Wheel snapshots. The top is the state before any boost, and each entry below it holds
        /// the state after one more boost, in ascending priority order.
        /// </summary>
        private Stack<MiniGame166WheelsData> _wheelsData;

        private IList<MiniGame166BonusBoostItem> _boostItems;

        private ActionActivator _actionActivator;

        /// <summary>
        /// Pick positions still open; ConvertResponseToMessage shrinks it and the big-win message
        /// shows it dimmed.
        /// </summary>
        private List<int> _notSelectedIndexes;

        private IList<string> _starPrizes;

        private ButtonNode _backToGameButton;

        private ControlNode _wheelTickSound;

        private ControlNode _boostPopup;

        private GameComponent _fade;

        /// <summary>
        /// One entry per configured wheel, filled once in InitializeWheels; IsActive, SectorIndex
        /// and Controller change while the bonus runs.
        /// </summary>
        private readonly List<MiniGame166WheelInfo> _wheels = new List<MiniGame166WheelInfo>();

        public ProgressiveMiniGame166(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int subGameId = 166)
            : base(subGameId, gameService, startParams, game)
        {
        }

        protected override string GetConfigFileName()
        {
            return "bonus/config1.xml";
        }

        public override void CreateLoadingScreen()
        {
            this._actionActivator = new ActionActivator(this.SlotsGame.FramePulse);
        }

        public override void Initialize()
        {
            base.Initialize();

            // find WheelSpinSound ControlNode for playing sound events
            this._wheelTickSound = this.Scene.FindById<ControlNode>("wheel_spin_sound");

            ((AbstractState)this.MiniGameEngine.CurrentRound.Scene.GetStateMachine()).FindStateById("appear").Exited += OnBonusWheelShowed;

            // Default 0.8 fade laid over the whole scene at draw order 0.
            this.AddFadeToSceneObject(this.Scene);
        }

        public override void Stop()
        {
            base.Stop();
            this._actionActivator.Stop();
        }

        protected override void InitializeStartMessage(IRoundMessage message, MiniGame166BonusLevelResponse response)
        {
            base.InitializeStartMessage(message, response);

            // Order matters: the boosts must exist before the replay stack is built from them, and
            // the wheels pop the top of that stack.
            this.InitializeBoosts(message, response);
            this.InitializeReplayBoosts(response);
            this.InitializeStars(message, response);
            this.InitializeWheels(message, response);
        }

        private void InitializeBoosts(IRoundMessage message, MiniGame166BonusLevelResponse response)
        {
            this._boostItems = new List<MiniGame166BonusBoostItem>();

            // Each earlier choice is turned into a boost item, so a resumed round starts with its
            // picks already made.
            for (int j = 0; j < response.userChoices.Count; j++)
            {
                MiniGame166BonusBoostItem boostItem = GetBoostItem(response, j);

                this._boostItems.Add(boostItem);
            }

            int[] indexes = this._boostItems.Select(item => item.Index).ToArray();
            
            message.SelectionArgs = new SelectionEventArgs(indexes);
            this._notSelectedIndexes = Enumerable.Range(0, PicksCount).Except(indexes).ToList();
            // Picks left equals the open positions; for example, 3 earlier choices on distinct
            // positions leave 8 − 3 = 5.
            message.Picks = this._notSelectedIndexes.Count;
        }

        private void InitializeReplayBoosts(MiniGame166BonusLevelResponse response)
        {
            this._wheelsData = new Stack<MiniGame166WheelsData>();

            // Boosts are sorted highest priority first because the loop below steps backwards from
            // the final wheel values.
            var boostsWithPriorities = this._boostItems.Select(item => new { BoostItem = item, Priority = Slot166BoostsHelper.GetPriority(item.BoostType, item.BoostValue) }).OrderByDescending(item => item.Priority).ToArray();

            // Works on copies so the response arrays are not changed by the halving and star
            // steps.
            var wheels = this.CopyWheels(response.wheelMessages);

            foreach (var item in boostsWithPriorities)
            {
                // Saves the current values together with the boost, then derives the values from
                // before that boost; the highest-priority boost therefore ends up deepest in the
                // stack and is replayed last.
                this._wheelsData.Push(new MiniGame166WheelsData(wheels).SetBoost(item.BoostItem));
                wheels = this.GetWheels(wheels, item.BoostItem.BoostType);
            }

            // The top entry holds the values with every boost removed, so it carries no boost.
            this._wheelsData.Push(new MiniGame166WheelsData(wheels));
        }

        private void InitializeStars(IRoundMessage message, MiniGame166BonusLevelResponse response)
        {
            // Each prize is shortened for display before being passed to the scene as
            // "StarsValues".
            this._starPrizes = response.bonusGamePrizes.Select(prize => prize.ToShortenedString(3)).ToArray();
            message.SetValue("StarsValues", this._starPrizes);
        }

        private void InitializeWheels(IRoundMessage message, MiniGame166BonusLevelResponse response)
        {
            // Takes the boost-free snapshot, so only the boost entries remain for ReplayBoosts.
            var wheelsData = this._wheelsData.Pop();

            // Wheels follow the config order; wheelMessages and the snapshot arrays are indexed by
            // the same i.
            for (int i = 0; i < this.CustomConfig.ProgressBonusWheels.Length; i++)
            {
                WheelConfig wheelInfo = this.CustomConfig.ProgressBonusWheels[i];
                ProgressiveWheelStateProvider wheelState = new ProgressiveWheelStateProvider(wheelsData.Wheels[i]);
                this._wheels.Add(
                    new MiniGame166WheelInfo
                        {
                            Index = i,
                            StopIndex = this.GetStopIndex(i),
                            SectorsCount = wheelInfo.SectorsCount,
                            StartDuration = wheelInfo.StartDuration,
                            StopDuration = wheelInfo.StopDuration,
                            RotationDuration = wheelInfo.RotationDuration,
                            RotationFrequency = wheelInfo.RotationFrequency,
                            SectorChanged = i == 0 ? this.WheelSectorChangedMain : (Action<int>)this.WheelSectorChangedSmall,
                            IsActive = response.wheelMessages[i].active,
                            StateProvider = wheelState
                        });
            }

            this.InitializeWheelsData(message);
        }

        private int GetStopIndex(int i)
        {
            // Wheel 0 gets the last stop slot and the others move down one: with 3 wheels, wheel 0
            // gets 2, wheel 1 gets 0 and wheel 2 gets 1.
            if (i == 0)
            {
                return this.CustomConfig.ProgressBonusWheels.Length - 1;
            }
            return i - 1;
        }

        private void WheelSectorChangedMain(int sector)
        {
            this.WheelSectorChanged("play");
        }

        private void WheelSectorChangedSmall(int sector)
        {
            this.WheelSectorChanged("play2");
        }

        private void InitializeWheelsData(IRoundMessage message)
        {
            foreach (MiniGame166WheelInfo wheelInfo in _wheels)
            {
                List<string> states = new List<string>();
                List<string> values = new List<string>();

                IProgressiveWheelStateProvider wheelState = wheelInfo.StateProvider;

                // Every sector is sent at start, unlike SetWheelsData, which sends only the
                // sectors that changed.
                for (int j = 0; j < wheelInfo.SectorsCount; j++)
                {
                    states.Add(wheelState.GetState(j));
                    values.Add(wheelState.GetFormatedValue(j));
                }

                message.SetValue("Wheel" + wheelInfo.Index + "SectorsIndexes", Enumerable.Range(0, wheelInfo.SectorsCount).ToList());
                message.SetValue("Wheel" + wheelInfo.Index + "SectorsStates", states);
                message.SetValue("Wheel" + wheelInfo.Index + "SectorsValues", values);
            }
        }

        private WheelItem[] CopyWheels(WheelItem[] baseArray)
        {
            // The values array is copied as well, so ProcessCoins and ProcessStars can change the
            // result without touching their source.
            return baseArray.Select(item => new WheelItem { active = item.active, values = item.values.ToArray() }).ToArray();
        }

        private WheelItem[] GetWheels(WheelItem[] wheels, string boostType)
        {
            WheelItem[] result = this.CopyWheels(wheels);

            // A wheel boost does not change any values, so the copy is returned as it is.
            if (Slot166BoostsHelper.IsWheelBoost(boostType))
            {
                return result;
            }

            foreach (WheelItem item in result)
            {
                if (Slot166BoostsHelper.IsStarsBoost(boostType))
                {
                    ProcessStars(item);
                }
                else
                {
                    ProcessCoins(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Halves every positive value; for example, 40 becomes 20, while zero and negative values
        /// stay as they are.
        /// </summary>
        private void ProcessCoins(WheelItem wheel)
        {
            double[] values = wheel.values;

            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] > 0)
                {
                    values[i] /= 2;
                }
            }
        }

        /// <summary>
        /// Adds one to every negative value, which moves it toward zero; for example, −2 becomes −1
        /// and −1 becomes 0.
        /// </summary>
        private void ProcessStars(WheelItem wheel)
        {
            double[] values = wheel.values;

            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] < 0)
                {
                    values[i] += 1;
                }
            }
        }

        /// <summary>
        /// Calls the base start setup only, so no boosts or wheels are built here; the queued
        /// StopWheelAnimation message is sent through RestoreMessages.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(MiniGame166BonusLevelResponse restore)
        {
            RoundMessage startMessage = new RoundMessage(MessageResult.BonusTriggered);
            base.InitializeStartMessage(startMessage, restore);
            
            this.RestoreMessages.Add(new RoundMessage(MessageResult.BonusTriggered) { Result = (MessageResult)Slot106MessageType.StopWheelAnimation });
            
            return new NextRoundMessage(0, startMessage);
        }

        private void OnBonusWheelShowed()
        {
            // With no boosts there is nothing to show or replay, and the round is not paused.
            if (this._boostItems.Count == 0)
            {
                this.ProcessAfterReplayMessage();
                return;
            }

            this.MiniGameEngine.CurrentRound.Pause();

            // In Continue state the boosts are replayed at once, without the instruction popup.
            if (this.BonusGameState == BonusState.Continue)
            {
                this.ReplayBoosts();
                return;
            }

            this.CreateBoostsPopup();
        }

        private void CreateBoostsPopup()
        {
            this._boostPopup = this.MiniGameEngine.CurrentRound.Scene.BfSearch<ControlNode>("instruction");
            this._boostPopup.PostStateMachineEventAsync("show");
            // The fade is kept so it can be removed and disposed once the popup is closed.
            this._fade = this.AddFadeToSceneObject(this._boostPopup);

            this._backToGameButton = this.MiniGameEngine.CurrentRound.Scene.BfSearch<ButtonNode>("x_button");
            // The handler unsubscribes itself, so a second click does nothing.
            this._backToGameButton.Clicked += this.OnBackToGameClicked;
        }

        private GameComponent AddFadeToSceneObject(ContainerNode container, float fade = 0.8f)
        {
            FadeWidgetNode fadeNode = new FadeWidgetNode(container.Game, fade);
            // Draw order 0 keeps the fade below the container's other children that are drawn
            // later.
            fadeNode.Initialize();
            fadeNode.DrawOrder = 0;

            container.AddChild(fadeNode);
            return fadeNode;
        }

        private void OnBackToGameClicked()
        {
            this._backToGameButton.Clicked -= this.OnBackToGameClicked;
            this._boostPopup.PostStateMachineEventAsync("default");

            // Disposes the fade added in CreateBoostsPopup; the scene-wide fade from Initialize
            // stays.
            this._boostPopup.RemoveChild((AbstractNode)(object)this._fade, ComponentRemoveMode.Dispose);

            this.ReplayBoosts();
        }
        
        private void ReplayBoosts()
        {
            // Empties the stack, sending one activation message per boost, from the lowest to the
            // highest priority.
            while (this._wheelsData.Count != 0)
            {
                RoundMessage message = new RoundMessage(MessageResult.ProgressiveBonusBoostActivated);
                MiniGame166WheelsData data = this._wheelsData.Pop();
                message.SetValue("ActivatedIndex", data.Index);
                message.SetValue("ActivatedState", Slot166BoostsHelper.GetBoostId(data.BoostType, data.BoostValue));
                bool wheelBoost = Slot166BoostsHelper.IsWheelBoost(data.BoostType);
                // For a wheel boost, BoostValue is sent as the index of the unlocked wheel; every
                // other boost sends an empty array.
                message.SetValue(ActivatedWheels, wheelBoost ? new[] { (int)data.BoostValue } : new int[0]);

                // Each snapshot is compared against the wheel states, so only the sectors this
                // boost changed are listed.
                this.SetWheelsData(data.Wheels, message);

                this.MiniGameEngine.ProceedMessage(message);
            }

            // Runs without being awaited: the round stays paused while the activation messages
            // play out.
            this.UnlockAfterWait();
        }

        /// <summary>
        /// Async void, so any exception after the wait is not returned to ReplayBoosts.
        /// </summary>
        private async void UnlockAfterWait()
        {
            await GameTimer.Wait(this._boostItems.Count * OneBoostShowDuration);

            this.MiniGameEngine.CurrentRound.Start();
            // Restarts the paused round first, then sends the same BonusTriggered message that is
            // sent when there are no boosts.
            this.ProcessAfterReplayMessage();
        }

        private void ProcessAfterReplayMessage()
        {
            RoundMessage message = new RoundMessage(MessageResult.BonusTriggered);
            this.MiniGameEngine.ProceedMessage(message);
        }

        /// <summary>
        /// This is an iterator, so nothing here runs until the caller enumerates it, and the Start
        /// check runs only after the first message has been taken.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(MiniGame166BonusLevelResponse response, int localSelection)
        {
            // Removing a position that is not in the list does nothing, so Picks stays the same in
            // that case.
            this._notSelectedIndexes.Remove(localSelection);

            RoundMessage message = new RoundMessage(MessageResult.ProgressiveBonusBoostSelected);
            message.SelectionArgs = this.GetSelectionArgs(localSelection);
            message.Picks = this._notSelectedIndexes.Count;

            this.SetBoostData(response, message);
            this.SetWheelsData(response.wheelMessages, message);

            // Runs before the Start check, so a wheel unlocked by this pick spins in the same
            // turn.
            this.ActivateWheels(response, message);

            yield return message;

            if (this.BonusGameState == BonusState.Start)
            {
                RoundMessage message2 = new RoundMessage((MessageResult)Slot106MessageType.StartWheelAnimation);

                // The set of active wheels is fixed at this point, and both the start and stop
                // animations use the same array.
                MiniGame166WheelInfo[] wheelsData = this._wheels.Where(item => item.IsActive).ToArray();
                message2.DynamicActions.Add("StartWheel", this.GetStartWheelsAnimation(response, wheelsData));
                message2.DynamicActions.Add("StopWheel", this.GetStopWheelsAnimation(response, wheelsData));

                yield return message2;
            }
        }

        private void SetBoostData(MiniGame166BonusLevelResponse response, RoundMessage message)
        {
            // The newest pick is the last user choice in the response.
            MiniGame166BonusBoostItem boostItem = this.GetBoostItem(response, response.userChoices.Count - 1);
            message.SetValue("ActivatedState", boostItem.State);
            message.SetValue("ActivatedValue", boostItem.BoostValue);
        }

        private void SetWheelsData(WheelItem[] data, RoundMessage message)
        {
            bool hasChangedData = false;

            foreach (MiniGame166WheelInfo wheelInfo in this._wheels)
            {
                List<string> states = new List<string>();
                List<int> indexes = new List<int>();
                List<string> values = new List<string>();

                IProgressiveWheelStateProvider wheelState = wheelInfo.StateProvider;

                // Sectors are listed only when the provider accepts new data; otherwise the three
                // keys are sent as empty lists.
                if (wheelState.TrySetChangedWheelsData(data[wheelInfo.Index]))
                {
                    hasChangedData = true;

                    for (int j = 0; j < wheelInfo.SectorsCount; j++)
                    {
                        if (wheelState.IsSectorChanged(j))
                        {
                            states.Add(wheelState.GetWinState(j));
                            values.Add(wheelState.GetFormatedValue(j));
                            indexes.Add(j);
                        }
                    }
                }

                message.SetValue("Wheel" + wheelInfo.Index + "SectorsIndexes", indexes);
                message.SetValue("Wheel" + wheelInfo.Index + "SectorsValues", values);
                message.SetValue("Wheel" + wheelInfo.Index + "SectorsStates", states);
            }

            // When any wheel changed, every active wheel is reported, not just the wheels that
            // changed.
            int[] wheelIndexes = hasChangedData ? this._wheels.Where(wheel => wheel.IsActive).Select(item => item.Index).ToArray() : new int[0];

            message.SetValue("ActiveWheels", wheelIndexes);
        }

        private void ActivateWheels(MiniGame166BonusLevelResponse response, RoundMessage message)
        {
            int[] newIndexes =
                response.wheelMessages.Select((item, index) => new { Item = item, Index = index }).Where(a => a.Item.active).Select(a => a.Index).ToArray();

            // Only wheels becoming active for the first time are listed; this code never
            // deactivates a wheel.
            MiniGame166WheelInfo[] newWheels = this._wheels.Where(item => !item.IsActive && newIndexes.Contains(item.Index)).ToArray();

            foreach (MiniGame166WheelInfo wheel in newWheels)
            {
                wheel.IsActive = true;
            }

            message.SetValue(ActivatedWheels, newWheels.Select(item => item.Index).ToArray());
        }

        private MiniGame166BonusBoostItem GetBoostItem(MiniGame166BonusLevelResponse response, int index)
        {
            // userChoices gives the pick position and icons gives the boost id, both at the same
            // index; the definition comes from bonusGameBoostMessages, and First throws if no id
            // matches.
            int boostSelectionIndex = response.userChoices[index];
            int boostId = (int)response.icons[index];
            var boostItem = response.bonusGameBoostMessages.First(item => ((long)item.id) == boostId);

            return new MiniGame166BonusBoostItem(boostSelectionIndex, boostItem.boostType, boostItem.boostValue);
        }

        private void WheelSectorChanged(string state)
        {
            // Resetting to "default" first lets the same sound state run again on every sector
            // tick; nothing is played when the node was not found.
            this._wheelTickSound?.PostStateMachineEvent("default");
            this._wheelTickSound?.PostStateMachineEvent(state);
        }

        #region Start

        private AbstractIntervalAction GetStartWheelsAnimation(MiniGame166BonusLevelResponse response, IEnumerable<MiniGame166WheelInfo> wheels)
        {
            // All wheels start together; each one waits its own StartDuration.
            return new ParallelInterval(wheels.Select(wheel => this.GetStartWheelAnimation(response, wheel)).ToArray());
        }

        private AbstractIntervalAction GetStartWheelAnimation(MiniGame166BonusLevelResponse response, MiniGame166WheelInfo wheel)
        {
            FuncIntervalAction createStart = new FuncIntervalAction(
                () =>
                    {
                        // The controller is created only when the action runs, which is why
                        // Dispose has to allow for wheels with no controller.
                        wheel.Controller = this.CreateRotationController(wheel);
                        this.StartWheel(response, wheel);
                    }, true);

            // The instant action starts the spin, and the delay lasts for the spin-up.
            return new SequenceInterval(createStart, new DelayAction(wheel.StartDuration));
        }

        private RobinHoodWheelController CreateRotationController(WheelInfo wheel)
        {
            string wheelId = string.Format("wheel_{0}", wheel.Index);

            return new RobinHoodWheelController(this.MiniGameEngine.CurrentRound.Scene.FindById(wheelId), wheel.SectorsCount, 0f);
        }

        private void StartWheel(MiniGame166BonusLevelResponse response, MiniGame166WheelInfo wheel)
        {
            wheel.Controller.Start(wheel.StartDuration, wheel.RotationFrequency);

            // The handlers are added on each start and never removed here.
            wheel.Controller.WheelStopped += () => this.OnWheelStopped(response, wheel);
            wheel.Controller.SectorChanged += wheel.SectorChanged;
        }

        #endregion

        #region Stop

        private AbstractIntervalAction GetStopWheelsAnimation(MiniGame166BonusLevelResponse response, IEnumerable<MiniGame166WheelInfo> wheels)
        {
            // Numbers the active wheels 0, 1, 2… in wheel order; this number is each wheel's index
            // into response.values.
            int startIndex = 0;

            foreach (MiniGame166WheelInfo wheelInfo in wheels)
            {
                wheelInfo.SectorIndex = startIndex++;
            }

            // Stop order follows StopIndex: the position in that order sets the extra delay, for
            // example 0, 1 × delay and 2 × delay for three wheels.
            return new ParallelInterval(wheels.OrderBy(item => item.StopIndex).Select((wheel, index) => this.GetStopWheelAnimation(response, wheel, index)).ToArray());
        }

        private AbstractIntervalAction GetStopWheelAnimation(MiniGame166BonusLevelResponse response, MiniGame166WheelInfo wheel, int startIndex)
        {
            // The result sector for this wheel comes from the response, at the wheel's place among
            // the active wheels.
            int index = response.values[wheel.SectorIndex];

            // Turns the result sector into the controller's sector counted the other way; with 12
            // sectors, result 3 gives 9 and result 0 gives 0.
            int sectorForController = (wheel.SectorsCount - index) % wheel.SectorsCount;

            // Wheels later in the stop order get a longer stop: with StopDuration 1000 and
            // WheelStopDelay 300, position 2 gets 1600.
            int duration = wheel.StopDuration + startIndex * this.CustomConfig.WheelStopDelay;

            FuncIntervalAction stopRotation = new FuncIntervalAction(
                () =>
                    {
                        int delay;
                        wheel.Controller.Stop(sectorForController, duration, out delay);
                    }, true);

            // The wheel keeps spinning for RotationDuration before the stop is requested.
            return new SequenceInterval(this.GetRotateWheelAnimation(wheel), stopRotation);
        }

        private AbstractIntervalAction GetRotateWheelAnimation(WheelInfo wheel)
        {
            return new DelayAction(wheel.RotationDuration);
        }

        private void OnWheelStopped(MiniGame166BonusLevelResponse response, MiniGame166WheelInfo wheel)
        {
            RoundMessage message = new RoundMessage(MessageResult.ProgressiveBonusStopWheel);
            message.SetValue("SparkleIndex", wheel.Index);
            // The sparkle state is chosen from the sector the wheel landed on, using the same
            // response index as the stop.
            string state = wheel.StateProvider.GetSparkleState(response.values[wheel.SectorIndex]);
            message.SetValue("SparkleState", state);
            this.MiniGameEngine.ProceedMessage(message);

            // Only the wheel with the highest StopIndex among the active wheels ends the round; it
            // also gets the longest added stop delay.
            int maxStopIndex = this._wheels.Where(item => item.IsActive).Max(item => item.StopIndex);

            if (wheel.StopIndex != maxStopIndex)
            {
                return;
            }

            this.ProcessEndMessages(response);
        }

        #endregion

        private void ProcessEndMessages(MiniGame166BonusLevelResponse response)
        {
            // Negative sector values count as stars: landing on −2 and −1 gives 2 + 1 = 3 stars,
            // and positive values are ignored.
            int starsCount = this._wheels.Where(item => item.IsActive)
                .Select(wheelInfo => wheelInfo.StateProvider.GetValue(response.values[wheelInfo.SectorIndex]))
                .Where(value => value < 0)
                .Sum(value => (int)Math.Abs(value));

            this.ProcessBigWinMessage(response, starsCount);

            // The big win is sent first, then the replay, then the finish message.
            this.MiniGameEngine.ProceedMessage(new MinigameEngine.Core.Messaging.RoundMessage(MessageResult.ReplayAfterStop));
            this.ProcessLastRoundMessage(response);
        }

        private void ProcessBigWinMessage(MiniGame166BonusLevelResponse response, int starsCount)
        {
            RoundMessage message = new RoundMessage(MessageResult.ProgressiveBonusBigWin);
            message.SetValue("StarsCount", starsCount);

            // Boost definitions whose id was not among the picked icons are shuffled and shown on
            // the pick positions left open.
            string[] boostStates =
                response.bonusGameBoostMessages.Where(item => !response.icons.Contains(item.id)).Select(item => new MiniGame166BonusBoostItem(item.id, item.boostType, item.boostValue).State)
                    .Randomize().ToArray();
            message.SetValue("DimmedIndexes", this._notSelectedIndexes);
            message.SetValue("DimmedStates", boostStates);
            message.TotalWin = (long)response.totalWin;

            this.MiniGameEngine.ProceedMessage(message);
        }

        private void ProcessLastRoundMessage(MiniGame166BonusLevelResponse response)
        {
            // Uses the base finish message rather than this class's GetFinishMessage override, and
            // sends it as the last round.
            IRoundMessage finishMessage = base.GetFinishMessage(response);
            NextRoundMessage message = new NextRoundMessage(this.MiniGameEngine.LastRoundIndex, finishMessage);

            this.MiniGameEngine.ProceedMessage(message);
        }

        protected override IRoundMessage GetFinishMessage(MiniGame166BonusLevelResponse response, string formula = null)
        {
            RoundMessage message = new RoundMessage(MessageResult.BonusTriggered);
            // The finish message carries the total win, converted to a whole number.
            message.SetValue("TotalWinResult", (long)response.totalWin);
            return message;
        }

        public override void Dispose()
        {
            base.Dispose();

            // Only wheels that were spun have a controller, so the others are skipped.
            foreach (MiniGame166WheelInfo wheelInfo in this._wheels)
            {
                wheelInfo.Controller?.Dispose();
            }
        }
    }
}
