/*
 * Runs a game's spin flow as one flat state machine, with events applied in the order they are
 * posted. The constructor builds a root ExclusiveState and its child states and makes Idle the
 * starting state. It then wires each allowed move as a RuleTransition whose ParameterRule is built
 * from a ReelsStates string. Callers post events through PostEvent, and each Update call passes at
 * most one queued event to the root, one per frame. WillNextEvent shows the head of the queue
 * without consuming it. AddParallelAction and AddSequenceAction attach interval actions to a
 * transition after construction and combine them with any action already on it.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.Rules;

namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    /// FSM GameLogic.
    /// 
    /// States: 
    /// 
    /// Idle: game in idle, waiting game request and reels result update.
    /// MakeRequest: manipulate game credit and request reels result and game status.
    /// RegularSpins: handle reel result update, wrap reels string.
    ///          	  States accessable in sequences are inside (AutoSpins, YieldToPlayerPrior, YieldToPlayer)
    /// AutoSpins: sequentially automatically requesting for game status updating during player yielding.
    /// FreeSpins: same thing with RegularSpins, but game settle is different.
    /// StartFreeSpins: interpolator for FreeSpins, performs initial credit transfer (may not be applicable to all games though).
    /// EndFreeSpins: performs final credit transfer (only applicable to free spins ending after final free spin in normal sequence).
    /// Bonus: performs bonus game logic.
    /// Stopping: checks availability of NextProcess requests, if true - requests for NextProcess, if false - returns back.
    /// NextProcess: determines next state flow in order of: 1 ReSpins, 2 Scatter, 3 BonusGame, 4 FreeSpins.
    /// Scatter: plays scatter animation sequences. 
    /// </summary>
    public class BaseGameLogic : AbstractGameLogic
    {
        #region States

        /// <summary>
        /// Root state machine.
        /// </summary>
        public ExclusiveState StateMachine { get; set; }

        /// <summary>
        /// Idle state - when game left unattended.
        /// </summary>
        public BaseState Idle { get; set; }

        /// <summary>
        /// FreeSpinRecovery state - when discrepancy state detected requesting free spin recovery.
        /// </summary>
        public BaseState FreeSpinRecovery { get; set; }

        /// <summary>
        /// MakeRequest state.
        /// </summary>
        public BaseState MakeRequest { get; set; }

        /// <summary>
        /// RegularSpins sequence.
        /// </summary>
        public BaseState RegularSpin { get; set; }

        /// <summary>
        /// AutoSpins sequence.
        /// </summary>
        public BaseState AutoSpin { get; set; }

        /// <summary>
        /// FreeSpins sequence.
        /// </summary>
        public BaseState FreeSpin { get; set; }

        /// <summary>
        /// State interpolator into FreeSpins sequence, which performs initial credit transfer.
        /// </summary>
        public BaseState StartFreeSpin { get; set; }

        /// <summary>
        /// State interpolator before Idle, which performs final credit transfer.
        /// </summary>
        public BaseState EndFreeSpin { get; set; }

        /// <summary>
        /// BonusGame state.
        /// </summary>
        public BaseState Bonus { get; set; }

        /// <summary>
        /// Scatter state.
        /// </summary>
        public BaseState Scatter { get; set; }

        /// <summary>
        /// Stopping sequence.
        /// </summary>
        public BaseState Stopping { get; set; }

        /// <summary>
        /// NextProcess state.
        /// </summary>
        public BaseState NextProcess { get; set; }

        /// <summary>
        /// ReSpin state.
        /// </summary>
        public BaseState ReSpin { get; set; }

        /// <summary>
        /// StartRespin state.
        /// </summary>
        public BaseState StartReSpin { get; set; }

        /// <summary>
        /// EndRespin state.
        /// </summary>
        public BaseState EndReSpin { get; set; }

        /// <summary>
        /// ReSpinRecovery state
        /// </summary>
        public BaseState ReSpinRecovery { get; set; }

        /// <summary>
        /// LastRespin state.
        /// </summary>
        public BaseState LastReSpin { get; set; }

        #endregion

		#region Transitions

        /// <summary>
        /// Each transition property holds the object the constructor creates, so outside code can
        /// reach a single edge, for example to attach actions to it. Most names read
        /// source-to-target, but the rule key does not always match the target's name: see
        /// RegularSpinsToAutoSpins and MakeRequestToStoppingNextProcess.
        /// </summary>
        public AbstractTransition IdleToMakeRequest { get; set; }

        public AbstractTransition IdleToBonus { get; set; }

        public AbstractTransition IdleToFreeSpinsRecovery { get; set; }

        public AbstractTransition IdleToStartReSpin { get; set; }

        public AbstractTransition IdleToReSpinRecovery { get; set; }

        public AbstractTransition IdleToLastReSpin { get; set; }

        public AbstractTransition IdleToEndReSpin { get; set; }

        public AbstractTransition IdleToEndFreeSpins { get; set; }

        public AbstractTransition IdleToScatter { get; set; }


        public AbstractTransition StoppingToRegularSpin { get; set; }

        public AbstractTransition EndFreeSpinToRegularSpin { get; set; }

        public AbstractTransition EndReSpinToRegularSpin { get; set; }


        public AbstractTransition EndFreeSpinToIdle { get; set; }

        public AbstractTransition EndReSpinToIdle { get; set; }

        public AbstractTransition EndReSpinToFreeSpin { get; set; }

        public AbstractTransition EndReSpinToEndFreeSpin { get; set; }

        public AbstractTransition StoppingToNextProcess { get; set; }


        public AbstractTransition NextProcessToScatter { get; set; }

        public AbstractTransition NextProcessToBonus { get; set; }

        public AbstractTransition NextProcessToStartFreeSpin { get; set; }

        public AbstractTransition NextProcessToStartReSpin { get; set; }

        public AbstractTransition NextProcessToLastReSpin { get; set; }

        public AbstractTransition NextProcessToEndReSpin { get; set; }

        public AbstractTransition NextProcessToFreeSpin { get; set; }

        public AbstractTransition NextProcessToReSpin { get; set; }

        public AbstractTransition NextProcessToRegularSpins { get; set; }


        public AbstractTransition ScatterToNextProcess { get; set; }

        public AbstractTransition ScatterToFreeSpin { get; set; }
        public AbstractTransition ScatterToIdle { get; set; }

        public AbstractTransition ScatterToMakeRequest { get; set; }


        public AbstractTransition RegularSpinToBonus { get; set; }

        public AbstractTransition FreeSpinToBonus { get; set; }

        public AbstractTransition BonusToNextProcess { get; set; }


        public AbstractTransition BonusToIdle { get; set; }

        public AbstractTransition RegularSpinsToIdle { get; set; }

        public AbstractTransition RegularSpinsToEndFreeSpin { get; set; }

        /// <summary>
        /// Despite the name, this edge is keyed by ReelsStates.MakeRequest, so in RegularSpin a
        /// MakeRequest-keyed event leads to AutoSpin rather than straight to MakeRequest.
        /// </summary>
        public AbstractTransition RegularSpinsToAutoSpins { get; set; }


        public AbstractTransition AutoSpinsToMakeRequest { get; set; }

        public AbstractTransition AutoSpinsToIdle { get; set; }


        public AbstractTransition FreeSpinToIdle { get; set; }

        public AbstractTransition StartFreeSpinToFreeSpin { get; set; }
        public AbstractTransition StartReSpinToReSpin { get; set; }

        public AbstractTransition FreeSpinToMakeRequest { get; set; }

        public AbstractTransition ReSpinToMakeRequest { get; set; }

        public AbstractTransition LastReSpinToMakeRequest { get; set; }


        public AbstractTransition BonusRecoveryToNextProcess { get; set; }

        public AbstractTransition BonusRecoveryToBonus { get; set; }

        public AbstractTransition FreeSpinRecoveryToIdle { get; set; }

        public AbstractTransition FreeSpinRecoveryToStartReSpin { get; set; }

        public AbstractTransition FreeSpinRecoveryToReSpin { get; set; }

        public AbstractTransition FreeSpinRecoveryToLastReSpin { get; set; }

        public AbstractTransition FreeSpinRecoveryToReSpinRecovery { get; set; }

        public AbstractTransition FreeSpinRecoveryToMakeRequest { get; set; }

        public AbstractTransition ReSpinRecoveryToMakeRequest { get; set; }


        /// <summary>
        /// Points at Stopping, not NextProcess, even though its rule key is
        /// ReelsStates.NextProcess.
        /// </summary>
        public AbstractTransition MakeRequestToStoppingNextProcess { get; set; }

        /// <summary>
        /// Like MakeRequestToStoppingNextProcess, this edge targets Stopping; here the source is
        /// Stopping as well.
        /// </summary>
        public AbstractTransition StoppingToStop { get; set; }

        #endregion

        

        /// <summary>
        /// Holds posted events until Update consumes them. PostEvent appends, Update removes one
        /// per call and WillNextEvent only peeks, so this queue is the only hand-off between
        /// callers and the state machine.
        /// </summary>
        private readonly Queue<Event> EventQueue = new Queue<Event>();

        public event Action<BaseGameLogic> UpdateOrderChanged;

        public event Action<BaseGameLogic> ActiveChanged;

        public bool Active { get; set; }

        public int UpdateOrder { get; set; }

        /// <summary>
        /// Builds the whole graph up front. The framePulse goes only to the root, and no transition
        /// carries an action until AddParallelAction or AddSequenceAction gives it one.
        /// </summary>
        public BaseGameLogic(IFramePulse framePulse)
        {
            #region StateMachine Initialization

            // Root of the graph and the only object Update sends events to; each child state below
            // is constructed with it.
            StateMachine = new ExclusiveState(0)
            {
                FramePulse = framePulse
            };

            // Each child's Id comes from the matching ReelsStates constant, the same strings that
            // key the transitions below.
            Idle = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.Idle
            };

            FreeSpinRecovery = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.FreeSpinRecovery
            };

            MakeRequest = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.MakeRequest
            };

            RegularSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.RegularSpin
            };

            AutoSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.AutoSpin
            };

            FreeSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.FreeSpin
            };

            Bonus = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.Bonus
            };

            Scatter = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.Scatter
            };

            Stopping = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.Stopping
            };

            StartFreeSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.StartFreeSpin
            };

            EndFreeSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.EndFreeSpin
            };

            NextProcess = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.NextProcess
            };

            ReSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.ReSpin
            };

            StartReSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.StartReSpin
            };

            EndReSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.EndReSpin
            };

            ReSpinRecovery = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.ReSpinRecovery
            };

            LastReSpin = new ExclusiveState(StateMachine)
            {
                Id = ReelsStates.LastReSpin
            };

            // The machine starts in Idle, which has edges for nine keys: MakeRequest, Bonus,
            // FreeSpinRecovery, StartReSpin, ReSpinRecovery, LastReSpin, EndReSpin, EndFreeSpin
            // and Scatter.
            StateMachine.InitialState = Idle;

            #endregion

            #region Idle transitions
            
            // Each edge follows this pattern: create it with its target state, guard it with a
            // ParameterRule built from a ReelsStates string, then register it with AddTransition
            // on the source state it belongs to.
            IdleToMakeRequest = new RuleTransition(MakeRequest)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            Idle.AddTransition(IdleToMakeRequest);

            IdleToBonus = new RuleTransition(Bonus)
            {
                Rule = new ParameterRule<string>(ReelsStates.Bonus)
            };
            Idle.AddTransition(IdleToBonus);

            // Idle is the only state with an edge into FreeSpinRecovery.
            IdleToFreeSpinsRecovery = new RuleTransition(FreeSpinRecovery)
            {
                Rule = new ParameterRule<string>(ReelsStates.FreeSpinRecovery)
            };
            Idle.AddTransition(IdleToFreeSpinsRecovery);

            IdleToStartReSpin = new RuleTransition(StartReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.StartReSpin)
            };
            Idle.AddTransition(IdleToStartReSpin);

            // ReSpinRecovery is entered from Idle here and from FreeSpinRecovery further down.
            IdleToReSpinRecovery = new RuleTransition(ReSpinRecovery)
            {
                Rule = new ParameterRule<string>(ReelsStates.ReSpinRecovery)
            };
            Idle.AddTransition(IdleToReSpinRecovery);

            IdleToLastReSpin = new RuleTransition(LastReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.LastReSpin)
            };
            Idle.AddTransition(IdleToLastReSpin);

            IdleToEndReSpin = new RuleTransition(EndReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.EndReSpin)
            };
            Idle.AddTransition(IdleToEndReSpin);

            // EndFreeSpin can be entered from Idle, RegularSpin and EndReSpin.
            IdleToEndFreeSpins = new RuleTransition(EndFreeSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.EndFreeSpin)
            };
            Idle.AddTransition(IdleToEndFreeSpins);

            IdleToScatter = new RuleTransition(Scatter)
            {
                Rule = new ParameterRule<string>(ReelsStates.Scatter)
            };
            Idle.AddTransition(IdleToScatter);

            #endregion

            #region Stopping transitions

            // Stopping ends up with three keyed edges: RegularSpin back to RegularSpin,
            // NextProcess on to NextProcess, and Stop back to Stopping itself.
            StoppingToRegularSpin = new RuleTransition(RegularSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.RegularSpin)
            };
            Stopping.AddTransition(StoppingToRegularSpin);
            
            #endregion

            #region EndFreeSpin transitions

            // EndFreeSpin has two exits, this one to RegularSpin and the Idle-keyed one below; the
            // key of the event decides which is taken.
            EndFreeSpinToRegularSpin = new RuleTransition(RegularSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.RegularSpin)
            };
            EndFreeSpin.AddTransition(EndFreeSpinToRegularSpin);

            #endregion

            #region EndReSpin transitions

            // EndReSpin has four exits in all, keyed RegularSpin, Idle, FreeSpin and EndFreeSpin,
            // each leading to the state of the same name.
            EndReSpinToRegularSpin = new RuleTransition(RegularSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.RegularSpin)
            };
            EndReSpin.AddTransition(EndReSpinToRegularSpin);

            #endregion

            #region EndFreeSpin transitions

            EndFreeSpinToIdle = new RuleTransition(Idle)
            {
                Rule = new ParameterRule<string>(ReelsStates.Idle)
            };
            EndFreeSpin.AddTransition(EndFreeSpinToIdle);

            #endregion

            #region EndReSpin transitions

            EndReSpinToIdle = new RuleTransition(Idle)
            {
                Rule = new ParameterRule<string>(ReelsStates.Idle)
            };
            EndReSpin.AddTransition(EndReSpinToIdle);

            #endregion

			#region EndReSpin transitions

            EndReSpinToFreeSpin = new RuleTransition(FreeSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.FreeSpin)
            };
            EndReSpin.AddTransition(EndReSpinToFreeSpin);

            #endregion

			#region EndReSpin transitions

            EndReSpinToEndFreeSpin = new RuleTransition(EndFreeSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.EndFreeSpin)
            };
            EndReSpin.AddTransition(EndReSpinToEndFreeSpin);

            #endregion

            #region Scatter transitions

            // Scatter gets four exits in total: FreeSpin and Idle here, and NextProcess and
            // MakeRequest further down. It is entered from Idle and from NextProcess.
            ScatterToFreeSpin = new RuleTransition(FreeSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.FreeSpin)
            };
            Scatter.AddTransition(ScatterToFreeSpin);

            ScatterToIdle = new RuleTransition(Idle)
            {
                Rule = new ParameterRule<string>(ReelsStates.Idle)
            };
            Scatter.AddTransition(ScatterToIdle);

            #endregion

            #region RegularSpin transitions

            // Bonus is entered from Idle, RegularSpin, FreeSpin and NextProcess. It leaves only to
            // Idle or NextProcess.
            RegularSpinToBonus = new RuleTransition(Bonus)
            {
                Rule = new ParameterRule<string>(ReelsStates.Bonus)
            };
            RegularSpin.AddTransition(RegularSpinToBonus);
            
            #endregion

            #region FreeSpin transitions

            FreeSpinToBonus = new RuleTransition(Bonus)
            {
                Rule = new ParameterRule<string>(ReelsStates.Bonus)
            };
            FreeSpin.AddTransition(FreeSpinToBonus);

            #endregion

            #region Bonus transitions

            BonusToIdle = new RuleTransition(Idle)
            {
                Rule = new ParameterRule<string>(ReelsStates.Idle)
            };
            Bonus.AddTransition(BonusToIdle);

            #endregion

            #region RegularSpins transitions

            // RegularSpin has four exits: Bonus, Idle, EndFreeSpin, and AutoSpin through the
            // MakeRequest key.
            RegularSpinsToIdle = new RuleTransition(Idle)
            {
                Rule = new ParameterRule<string>(ReelsStates.Idle)
            };
            RegularSpin.AddTransition(RegularSpinsToIdle);

            #endregion

            #region RegularSpins transitions

            RegularSpinsToEndFreeSpin = new RuleTransition(EndFreeSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.EndFreeSpin)
            };
            RegularSpin.AddTransition(RegularSpinsToEndFreeSpin);

            #endregion

            #region RegularSpins transitions

            // Worked trace: in RegularSpin, one MakeRequest-keyed event moves to AutoSpin. A
            // second MakeRequest-keyed event moves AutoSpin on to MakeRequest, while an Idle-keyed
            // event moves AutoSpin back to Idle instead.
            RegularSpinsToAutoSpins = new RuleTransition(AutoSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            RegularSpin.AddTransition(RegularSpinsToAutoSpins);

            #endregion

            #region AutoSpins transitions

            AutoSpinsToMakeRequest = new RuleTransition(MakeRequest)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            AutoSpin.AddTransition(AutoSpinsToMakeRequest);

            AutoSpinsToIdle = new RuleTransition(Idle)
            {
                Rule = new ParameterRule<string>(ReelsStates.Idle)
            };
            AutoSpin.AddTransition(AutoSpinsToIdle);
            
            #endregion

            #region FreeSpin transitions

            // FreeSpin leaves only to Idle, Bonus or MakeRequest. It has no edge to EndFreeSpin,
            // which is reached from RegularSpin, Idle or EndReSpin.
            FreeSpinToIdle = new RuleTransition(Idle)
            {
                Rule = new ParameterRule<string>(ReelsStates.Idle)
            };
            FreeSpin.AddTransition(FreeSpinToIdle);

            #endregion

            #region StartFreeSpin transitions

            // StartFreeSpin's only exit is FreeSpin, and NextProcess is the only state with an
            // edge into StartFreeSpin.
            StartFreeSpinToFreeSpin = new RuleTransition(FreeSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.FreeSpin)
            };
            StartFreeSpin.AddTransition(StartFreeSpinToFreeSpin);

            #endregion

			#region StartReSpin transitions

            // StartReSpin's only exit is ReSpin. It is entered from Idle, FreeSpinRecovery and
            // NextProcess.
            StartReSpinToReSpin = new RuleTransition(ReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.ReSpin)
            };
            StartReSpin.AddTransition(StartReSpinToReSpin);

            #endregion

            #region FreeSpin transitions

            FreeSpinToMakeRequest = new RuleTransition(MakeRequest)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            FreeSpin.AddTransition(FreeSpinToMakeRequest);

            #endregion

			#region ReSpin transitions

            // ReSpin and LastReSpin each leave only to MakeRequest, so each respin step goes back
            // through a new request. ReSpin is entered from StartReSpin, FreeSpinRecovery and
            // NextProcess.
            ReSpinToMakeRequest = new RuleTransition(MakeRequest)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            ReSpin.AddTransition(ReSpinToMakeRequest);

            #endregion

			#region LastReSpin transitions

            LastReSpinToMakeRequest = new RuleTransition(MakeRequest)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            LastReSpin.AddTransition(LastReSpinToMakeRequest);

            #endregion

            #region FreeSpinRecovery transitions

            // FreeSpinRecovery fans out to six targets, each keyed by its own name: Idle, ReSpin,
            // StartReSpin, LastReSpin, ReSpinRecovery and MakeRequest.
            FreeSpinRecoveryToIdle = new RuleTransition(Idle)
            {
                Rule = new ParameterRule<string>(ReelsStates.Idle)
            };
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToIdle);

			FreeSpinRecoveryToReSpin = new RuleTransition(ReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.ReSpin)
            };
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToReSpin);

			FreeSpinRecoveryToStartReSpin = new RuleTransition(StartReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.StartReSpin)
            };
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToStartReSpin);

			FreeSpinRecoveryToLastReSpin = new RuleTransition(LastReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.LastReSpin)
            };
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToLastReSpin);

            FreeSpinRecoveryToReSpinRecovery = new RuleTransition(ReSpinRecovery)
            {
                Rule = new ParameterRule<string>(ReelsStates.ReSpinRecovery)
            };
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToReSpinRecovery);

            FreeSpinRecoveryToMakeRequest = new RuleTransition(MakeRequest)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToMakeRequest);

            #endregion

            #region ReSpinRecovery transitions

            // ReSpinRecovery's single exit is MakeRequest.
            ReSpinRecoveryToMakeRequest = new RuleTransition(MakeRequest)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            ReSpinRecovery.AddTransition(ReSpinRecoveryToMakeRequest);

            #endregion

            #region MakeRequest transitions

            // MakeRequest has only this exit. Worked trace: from MakeRequest, a NextProcess-keyed
            // event moves to Stopping, and a second NextProcess-keyed event moves Stopping to
            // NextProcess, so getting from MakeRequest to NextProcess takes two such events.
            MakeRequestToStoppingNextProcess = new RuleTransition(Stopping)
            {
                Rule = new ParameterRule<string>(ReelsStates.NextProcess)
            };
            MakeRequest.AddTransition(MakeRequestToStoppingNextProcess);

            #endregion

            #region Stopping transitions

            StoppingToNextProcess = new RuleTransition(NextProcess)
            {
                Rule = new ParameterRule<string>(ReelsStates.NextProcess)
            };
            Stopping.AddTransition(StoppingToNextProcess);
            
            #endregion

            #region NextProcess transitions

            // NextProcess gets nine exits here and below: RegularSpin, Scatter, Bonus,
            // StartReSpin, LastReSpin, EndReSpin, StartFreeSpin, FreeSpin and ReSpin, each keyed
            // by its target's name. It is entered from Stopping, Scatter and Bonus.
            NextProcessToRegularSpins = new RuleTransition(RegularSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.RegularSpin)
            };
            NextProcess.AddTransition(NextProcessToRegularSpins);

            NextProcessToScatter = new RuleTransition(Scatter)
            {
                Rule = new ParameterRule<string>(ReelsStates.Scatter)
            };
            NextProcess.AddTransition(NextProcessToScatter);

			#endregion

            #region Scatter transitions

            // Scatter and NextProcess link both ways, so alternating Scatter-keyed and
            // NextProcess-keyed events move the machine back and forth between them.
            ScatterToNextProcess = new RuleTransition(NextProcess)
            {
                Rule = new ParameterRule<string>(ReelsStates.NextProcess)
            };
            Scatter.AddTransition(ScatterToNextProcess);

            // Scatter can also go straight to a new request, bypassing NextProcess.
            ScatterToMakeRequest = new RuleTransition(MakeRequest)
            {
                Rule = new ParameterRule<string>(ReelsStates.MakeRequest)
            };
            Scatter.AddTransition(ScatterToMakeRequest);

            #endregion
            
            #region NextProcess transitions

            NextProcessToBonus = new RuleTransition(Bonus)
            {
                Rule = new ParameterRule<string>(ReelsStates.Bonus)
            };
            NextProcess.AddTransition(NextProcessToBonus);

            #endregion

            #region BonusGame transitions

            // Bonus and NextProcess also link both ways, through NextProcessToBonus above and this
            // edge.
            BonusToNextProcess = new RuleTransition(NextProcess)
            {
                Rule = new ParameterRule<string>(ReelsStates.NextProcess)
            };
            Bonus.AddTransition(BonusToNextProcess);

            #endregion

            #region NextProcess transitions

            NextProcessToStartReSpin = new RuleTransition(StartReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.StartReSpin)
            };
            NextProcess.AddTransition(NextProcessToStartReSpin);
            
            NextProcessToLastReSpin = new RuleTransition(LastReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.LastReSpin)
            };
            NextProcess.AddTransition(NextProcessToLastReSpin);

            NextProcessToEndReSpin = new RuleTransition(EndReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.EndReSpin)
            };
            NextProcess.AddTransition(NextProcessToEndReSpin);

            NextProcessToStartFreeSpin = new RuleTransition(StartFreeSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.StartFreeSpin)
            };
            NextProcess.AddTransition(NextProcessToStartFreeSpin);

            NextProcessToFreeSpin = new RuleTransition(FreeSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.FreeSpin)
            };
            NextProcess.AddTransition(NextProcessToFreeSpin);

            NextProcessToReSpin = new RuleTransition(ReSpin)
            {
                Rule = new ParameterRule<string>(ReelsStates.ReSpin)
            };
            NextProcess.AddTransition(NextProcessToReSpin);

            #endregion

            #region Stopping transitions

            // Source and target are both Stopping, and the Stop key guards no other edge in the
            // graph.
            StoppingToStop = new RuleTransition(Stopping)
            {
                Rule = new ParameterRule<string>(ReelsStates.Stop)
            };
            Stopping.AddTransition(StoppingToStop);
            
            #endregion
        }

        /// <summary>
        /// Sends at most one event per call. For example, three events posted in the same frame
        /// reach the machine over three Update calls, and a call with an empty queue does nothing.
        /// The time argument is not read.
        /// </summary>
        public override void Update(GameTime time)
        {
            if (EventQueue.Count > 0)
            {
                // The event leaves the queue before SendEvent runs, so if SendEvent throws, that
                // event is not sent again on the next call.
                var ev = EventQueue.Dequeue();
                StateMachine.SendEvent(ev);
            }
        }

        /// <summary>
        /// Only enqueues; nothing reaches the state machine until a later Update. Several events
        /// posted together are therefore applied in posting order, one per Update.
        /// </summary>
        public override void PostEvent(Event e)
        {
            EventQueue.Enqueue(e);
        }

        public override Event WillNextEvent()
        {
            // Returns the event the next Update would send, without removing it, or null when the
            // queue is empty.
            return EventQueue.Count > 0 ? EventQueue.Peek() : null;
        }

        /// <inheritdoc />
        public override void AddParallelAction(AbstractTransition transition, AbstractIntervalAction action)
        {
            // Combining example: with action A already on the transition, adding B stores
            // ParallelInterval(A, B), and adding C next stores
            // ParallelInterval(ParallelInterval(A, B), C). If the transition has no action yet,
            // the new action is stored as is, with no wrapper.
            transition.Action = transition.Action != null 
                ? new ParallelInterval(transition.Action, action) 
                : action;
        }

        /// <inheritdoc />
        public override void AddSequenceAction(AbstractTransition transition, AbstractIntervalAction action)
        {
            // Same nesting with SequenceInterval, with the existing action first and the new one
            // second. Mixing the two methods nests in call order: starting empty,
            // AddSequenceAction(A) stores A, AddParallelAction(B) gives ParallelInterval(A, B),
            // and AddSequenceAction(C) gives SequenceInterval(ParallelInterval(A, B), C).
            transition.Action = transition.Action != null
                ? new SequenceInterval(transition.Action, action)
                : action;
        }
    }
}
