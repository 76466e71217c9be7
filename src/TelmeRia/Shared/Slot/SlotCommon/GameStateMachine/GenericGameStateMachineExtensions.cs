using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Fsm;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine
{
    /// <summary>
    /// Shortcuts that look up states and transitions of a game state machine by fixed string ids.
    /// Each shortcut only passes a literal id and a result type to GetState or GetTransition. The
    /// literal has to match, character for character, the id the state was registered under. For
    /// example, the respin states use "BeginRespins", "Respins" and "EndOfRespins" with a
    /// lower-case s, even where the method name spells it ReSpins.
    /// </summary>
    public static class GenericGameStateMachineExtensions
    {
        #region Shortcut functions
        /// <summary>
        /// Get the bonus state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetBonus<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetResponseState<TResponse>("Bonus");
        }

        /// <summary>
        /// Get the bonus recovery state. Some games need one, some don't.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetBonusRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The id is only valid in games that register a "BonusRecovery" state.
            return stm.GetResponseState<TResponse>("BonusRecovery");
        }

        /// <summary>
        /// Get the free spin state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetResponseState<TResponse>("FreeSpin");
        }

        /// <summary>
        /// Get the free spin recovery state. Some games need one, some don't.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetFreeSpinRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The id is only valid in games that register a "FreeSpinRecovery" state.
            return stm.GetResponseState<TResponse>("FreeSpinRecovery");
        }

        /// <summary>
        /// Get the idle state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetResponseState<TResponse>("Idle");
        }

        /// <summary>
        /// Get the init state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetInitGame<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The init state id is "InitGame". The Init... transition shortcuts below use the same
            // id as their source.
            return stm.GetResponseState<TResponse>("InitGame");
        }

        /// <summary>
        /// Get the make request state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequest<TResponse> GetMakeRequest<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // MakeRequest is fetched as its own type rather than through GetResponseState, so
            // callers get MakeRequest members directly.
            return stm.GetState<MakeRequest<TResponse>>("MakeRequest");
        }

        /// <summary>
        /// Get the regular spin state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetRegularSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetResponseState<TResponse>("RegularSpin");
        }

        /// <summary>
        /// Get the stop state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopState<TResponse> GetStop<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Stop is fetched as StopState, not ResponseState, so it goes through GetState
            // directly rather than through GetResponseState.
            return stm.GetState<StopState<TResponse>>("Stop");
        }

        /// <summary>
        /// Get the immediately stop state. Some games need one, some don't.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetImmediatelyStop<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The id is only valid in games that register an "ImmediatelyStop" state.
            return stm.GetResponseState<TResponse>("ImmediatelyStop");
        }

        /// <summary>
        /// Get the begin free spin state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetBeginFreeSpins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The id is plural, "BeginFreeSpins". The transitions that name BeginFreeSpin use this
            // same id.
            return stm.GetResponseState<TResponse>("BeginFreeSpins");
        }

        /// <summary>
        /// Get the end free spin state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetEndOfFreeSpins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The id is "EndOfFreeSpins". Transition shortcuts named EndFreeSpin use it as well.
            return stm.GetResponseState<TResponse>("EndOfFreeSpins");
        }

        /// <summary>
        /// Get the begin re spin state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetBeginReSpins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The id is "BeginRespins" with a lower-case s, despite the ReSpins method name.
            return stm.GetResponseState<TResponse>("BeginRespins");
        }

        /// <summary>
        /// Get the respin state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetReSpins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetResponseState<TResponse>("Respins");
        }

        /// <summary>
        /// Get the respin recovery state. Some games need one, some don't.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetReSpinsRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
             where TResponse : SpinResponse
        {
            // The id is "RespinsRecovery", plural and lower-case s, and it is only valid in games
            // that register it.
            return stm.GetResponseState<TResponse>("RespinsRecovery");
        }

        /// <summary>
        /// Get the end of respin state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetEndOfReSpins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The id is "EndOfRespins". Transition shortcuts named EndRespins or EndOfReSpins use
            // it as well.
            return stm.GetResponseState<TResponse>("EndOfRespins");
        }

        /// <summary>
        /// Get the scatter state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetResponseState<TResponse>("Scatter");
        }

        /// <summary>
        /// Get the response state by the id.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetResponseState<TResponse>(this IGameStateMachine<TResponse> stm, string id)
            where TResponse : SpinResponse
        {
            // Every ResponseState shortcut above funnels through here. The id must match the
            // registered state id exactly, and the state is requested as ResponseState of the same
            // TResponse the machine uses.
            return stm.GetState<ResponseState<TResponse>>(id);
        }

        /// <summary>
        /// Get the big win state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetBigWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Calls GetState directly with the same type GetResponseState would use, so the result
            // matches GetResponseState("BigWin").
            return stm.GetState<ResponseState<TResponse>>("BigWin");
        }

        /// <summary>
        /// Get the mega win state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetMegaWin<TResponse>(this IGameStateMachine<TResponse> stm) 
            where TResponse : SpinResponse
        {
            // Equivalent to GetResponseState("MegaWin").
            return stm.GetState<ResponseState<TResponse>>("MegaWin");
        }

        /// <summary>
        /// Get the super win state.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ResponseState<TResponse> GetSuperWin<TResponse>(this IGameStateMachine<TResponse> stm) 
            where TResponse : SpinResponse
        {
            // Equivalent to GetResponseState("SuperWin").
            return stm.GetState<ResponseState<TResponse>>("SuperWin");
        }
        #endregion

        #region Shortcut functions for GetTransition

        /// <summary>
        /// Get transition from BeginFreeSpin to FreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BeginFreeSpinToFreeSpin<TResponse> GetBeginFreeSpinToFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source id is the plural "BeginFreeSpins".
            return stm.GetTransition<BeginFreeSpinToFreeSpin<TResponse>>("BeginFreeSpins", "FreeSpin");
        }

        /// <summary>
        /// Get transition from Bonus to FreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusToFreeSpin<TResponse> GetBonusToFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<BonusToFreeSpin<TResponse>>("Bonus", "FreeSpin");
        }

        /// <summary>
        /// Get transition from Bonus to BeginFreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusToBeginFreeSpin<TResponse> GetBonusToBeginFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is "BeginFreeSpins", not "BeginFreeSpin" as in the type name.
            return stm.GetTransition<BonusToBeginFreeSpin<TResponse>>("Bonus", "BeginFreeSpins");
        }

        /// <summary>
        /// Get transition from Bonus to EndOfFreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusToEndFreeSpin<TResponse> GetBonusToEndFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is "EndOfFreeSpins".
            return stm.GetTransition<BonusToEndFreeSpin<TResponse>>("Bonus", "EndOfFreeSpins");
        }

        /// <summary>
        /// Get transition from EndOfRespins to Idle.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToIdle<TResponse> GetEndOfReSpinsToIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Asks for the same ids and type as GetEndRespinsToIdle.
            return stm.GetTransition<EndRespinsToIdle<TResponse>>("EndOfRespins", "Idle");
        }

        /// <summary>
        /// Get transition from EndOfRespins to FreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToFreeSpin<TResponse> GetEndReSpinsToFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Asks for the same ids and type as GetEndRespinsToFreeSpin.
            return stm.GetTransition<EndRespinsToFreeSpin<TResponse>>("EndOfRespins", "FreeSpin");
        }

        /// <summary>
        /// Get transition from EndOfRespins to Scatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToScatter<TResponse> GetEndReSpinsToScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Asks for the same ids and type as GetEndRespinsToScatter.
            return stm.GetTransition<EndRespinsToScatter<TResponse>>("EndOfRespins", "Scatter");
        }

        /// <summary>
        /// Get transition from EndOfRespins to SuperWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToExtraWinTransition<TResponse> GetEndReSpinsToSuperWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The end-of-respins win transitions share EndRespinsToExtraWinTransition. Only the
            // target id, here "SuperWin", differs.
            return stm.GetTransition<EndRespinsToExtraWinTransition<TResponse>>("EndOfRespins", "SuperWin");
        }

        /// <summary>
        /// Get transition from EndOfRespins to MegaWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToExtraWinTransition<TResponse> GetEndReSpinsToMegaWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Same type as GetEndReSpinsToSuperWin, with target id "MegaWin".
            return stm.GetTransition<EndRespinsToExtraWinTransition<TResponse>>("EndOfRespins", "MegaWin");
        }

        /// <summary>
        /// Get transition from EndOfRespins to BigWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToExtraWinTransition<TResponse> GetEndReSpinsToBigWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Same type as GetEndReSpinsToSuperWin, with target id "BigWin".
            return stm.GetTransition<EndRespinsToExtraWinTransition<TResponse>>("EndOfRespins", "BigWin");
        }

        /// <summary>
        /// Get transition from Bonus to RegularSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusToRegularSpin<TResponse> GetBonusToRegularSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<BonusToRegularSpin<TResponse>>("Bonus", "RegularSpin");
        }

        /// <summary>
        /// Get transition from Bonus to Scatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusToScatter<TResponse> GetBonusToScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<BonusToScatter<TResponse>>("Bonus", "Scatter");
        }

        /// <summary>
        /// Get transition from EndOfFreeSpin to Idle.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndFreeSpinToIdle<TResponse> GetEndFreeSpinToIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source id is "EndOfFreeSpins".
            return stm.GetTransition<EndFreeSpinToIdle<TResponse>>("EndOfFreeSpins", "Idle");
        }

        /// <summary>
        /// Get transition from Stop to EndOfFreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToEndFreeSpin<TResponse> GetStopToEndFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is "EndOfFreeSpins".
            return stm.GetTransition<StopToEndFreeSpin<TResponse>>("Stop", "EndOfFreeSpins");
        }

        /// <summary>
        /// Get transition from MakeRequest to StopBeginFreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequestToStopBeginFreeSpin<TResponse> GetMakeRequestToStopBeginFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The ids "MakeRequest" to "Stop" are shared with the other MakeRequestToStop...
            // shortcuts. Only the requested type differs, so the result depends on how that one
            // registered transition relates to MakeRequestToStopBeginFreeSpin.
            return stm.GetTransition<MakeRequestToStopBeginFreeSpin<TResponse>>("MakeRequest", "Stop");
        }

        /// <summary>
        /// Get transition from MakeRequest to StopScatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequestToStopScatter<TResponse> GetMakeRequestToStopScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Same "MakeRequest" to "Stop" pair as the BeginFreeSpin, Bonus, FreeSpin,
            // RegularSpin, BeginRespins, Respins and EndRespins shortcuts. Only the type argument
            // selects MakeRequestToStopScatter.
            return stm.GetTransition<MakeRequestToStopScatter<TResponse>>("MakeRequest", "Stop");
        }

        /// <summary>
        /// Get transition from Scatter to Bonus.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ScatterToBonus<TResponse> GetScatterToBonus<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<ScatterToBonus<TResponse>>("Scatter", "Bonus");
        }

        /// <summary>
        /// Get transition from Scatter to RegularSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ScatterToRegularSpin<TResponse> GetScatterToRegularSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<ScatterToRegularSpin<TResponse>>("Scatter", "RegularSpin");
        }

        /// <summary>
        /// Get transition from Scatter to FreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ScatterToFreeSpin<TResponse> GetScatterToFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<ScatterToFreeSpin<TResponse>>("Scatter", "FreeSpin");
        }

        /// <summary>
        /// Get transition from Scatter to EndFreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ScatterToEndFreespin<TResponse> GetScatterToEndFreespin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The type spells Freespin with a lower-case s, while the target id is
            // "EndOfFreeSpins".
            return stm.GetTransition<ScatterToEndFreespin<TResponse>>("Scatter", "EndOfFreeSpins");
        }

        /// <summary>
        /// Get transition from Stop to BeginFreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBeginFreeSpin<TResponse> GetStopToBeginFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is the plural "BeginFreeSpins".
            return stm.GetTransition<StopToBeginFreeSpin<TResponse>>("Stop", "BeginFreeSpins");
        }

        /// <summary>
        /// Get transition from Stop to Scatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToScatter<TResponse> GetStopToScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<StopToScatter<TResponse>>("Stop", "Scatter");
        }

        /// <summary>
        /// Get transition from FreeSpin to MakeRequest.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static FreeSpinToMakeRequest GetFreeSpinToMakeRequest<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // FreeSpinToMakeRequest is not generic, unlike most transition types here. TResponse
            // only picks the IGameStateMachine overload for the extension call.
            return stm.GetTransition<FreeSpinToMakeRequest>("FreeSpin", "MakeRequest");
        }

        /// <summary>
        /// Get transition from Idle to MakeRequest.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static IdleToMakeRequest GetIdleToMakeRequest<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // IdleToMakeRequest is not generic. TResponse only binds the extension to
            // IGameStateMachine of that response type.
            return stm.GetTransition<IdleToMakeRequest>("Idle", "MakeRequest");
        }

        /// <summary>
        /// Get transition from Stop to ImmediatelyStop.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToImmediatelyStop<TResponse> GetStopToImmediatelyStop<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<StopToImmediatelyStop<TResponse>>("Stop", "ImmediatelyStop");
        }

        /// <summary>
        /// Get transition from ImmediatelyStop to Stop.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static ImmediatelyStopToStop<TResponse> GetImmediatelyStopToStop<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<ImmediatelyStopToStop<TResponse>>("ImmediatelyStop", "Stop");
        }

        /// <summary>
        /// Get transition from Init to BonusRecovery.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static InitToBonusRecovery<TResponse> GetInitToBonusRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source id is "InitGame", the same one GetInitGame uses.
            return stm.GetTransition<InitToBonusRecovery<TResponse>>("InitGame", "BonusRecovery");
        }

        /// <summary>
        /// Get transition from Init to Scatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static InitToScatter<TResponse> GetInitToScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source id is "InitGame".
            return stm.GetTransition<InitToScatter<TResponse>>("InitGame", "Scatter");
        }

        /// <summary>
        /// Get transition from Init to Idle.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static InitToIdle<TResponse> GetInitToIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source id is "InitGame".
            return stm.GetTransition<InitToIdle<TResponse>>("InitGame", "Idle");
        }

        /// <summary>
        /// Get transition from Init to FreeSpinRecovery.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static InitToFreeSpinRecovery<TResponse> GetInitToFreeSpinRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source id is "InitGame", and the target is only present in games with a
            // FreeSpinRecovery state.
            return stm.GetTransition<InitToFreeSpinRecovery<TResponse>>("InitGame", "FreeSpinRecovery");
        }

        /// <summary>
        /// Get transition from Init to BeginFreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static InitToBeginFreeSpin<TResponse> GetInitToBeginFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source id is "InitGame", and the target is "BeginFreeSpins".
            return stm.GetTransition<InitToBeginFreeSpin<TResponse>>("InitGame", "BeginFreeSpins");
        }

        /// <summary>
        /// Get transition from MakeRequest to StopBonus.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequestToStopBonus<TResponse> GetMakeRequestToStopBonus<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Same id pair as the other MakeRequest shortcuts. The type argument
            // MakeRequestToStopBonus is the only thing that tells this call apart.
            return stm.GetTransition<MakeRequestToStopBonus<TResponse>>("MakeRequest", "Stop");
        }

        /// <summary>
        /// Get transition from MakeRequest to StopFreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequestToStopFreeSpin<TResponse> GetMakeRequestToStopFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // "MakeRequest" to "Stop" again, requested as MakeRequestToStopFreeSpin.
            return stm.GetTransition<MakeRequestToStopFreeSpin<TResponse>>("MakeRequest", "Stop");
        }

        /// <summary>
        /// Get transition from MakeRequest to StopRegularSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequestToStopRegularSpin<TResponse> GetMakeRequestToStopRegularSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // "MakeRequest" to "Stop" again, requested as MakeRequestToStopRegularSpin.
            return stm.GetTransition<MakeRequestToStopRegularSpin<TResponse>>("MakeRequest", "Stop");
        }

        /// <summary>
        /// Get transition from RegularSpin to Idle.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static RegularSpinToIdle<TResponse> GetRegularSpinToIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<RegularSpinToIdle<TResponse>>("RegularSpin", "Idle");
        }
        
        /// <summary>
        /// Get transition from Stop to Bonus.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBonus<TResponse> GetStopToBonus<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<StopToBonus<TResponse>>("Stop", "Bonus");
        }

        /// <summary>
        /// Get transition from Stop to FreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToFreeSpin<TResponse> GetStopToFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<StopToFreeSpin<TResponse>>("Stop", "FreeSpin");
        }

        /// <summary>
        /// Get transition from Stop to RegularSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToRegularSpin<TResponse> GetStopToRegularSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<StopToRegularSpin<TResponse>>("Stop", "RegularSpin");
        }

        /// <summary>
        /// Get transition from BonusRecovery to Bonus.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusRecoveryToBonus<TResponse> GetBonusRecoveryToBonus<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<BonusRecoveryToBonus<TResponse>>("BonusRecovery", "Bonus");
        }

        /// <summary>
        /// Get transition from BonusRecovery to InitGame.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusRecoveryToInit<TResponse> GetBonusRecoveryToInit<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Goes back to "InitGame" from BonusRecovery.
            return stm.GetTransition<BonusRecoveryToInit<TResponse>>("BonusRecovery", "InitGame");
        }

        /// <summary>
        /// Get transition from FreeSpinRecovery to FreeSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static FreeSpinRecoveryToFreeSpin<TResponse> GetFreeSpinRecoveryToFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<FreeSpinRecoveryToFreeSpin<TResponse>>("FreeSpinRecovery", "FreeSpin");
        }

        /// <summary>
        /// Get transition from MakeRequest to StopBeginRespins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequestToStopBeginRespins<TResponse> GetMakeRequestToStopBeginRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // "MakeRequest" to "Stop" again, requested as MakeRequestToStopBeginRespins.
            return stm.GetTransition<MakeRequestToStopBeginRespins<TResponse>>("MakeRequest", "Stop");
        }

        /// <summary>
        /// Get transition from Stop to BeginRespins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBeginRespins<TResponse> GetStopToBeginRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<StopToBeginRespins<TResponse>>("Stop", "BeginRespins");
        }

        /// <summary>
        /// Get transition from BeginRespins to Respins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BeginRespinsToRespins<TResponse> GetBeginRespinsToRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<BeginRespinsToRespins<TResponse>>("BeginRespins", "Respins");
        }

        /// <summary>
        /// Get transition from MakeRequest to StopRespins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequestToStopRespins<TResponse> GetMakeRequestToStopRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // "MakeRequest" to "Stop" again, requested as MakeRequestToStopRespins.
            return stm.GetTransition<MakeRequestToStopRespins<TResponse>>("MakeRequest", "Stop");
        }

        /// <summary>
        /// Get transition from Stop to Respins
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToRespins<TResponse> GetStopToRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<StopToRespins<TResponse>>("Stop", "Respins");
        }

        /// <summary>
        /// Get transition from Respins to MakeRequest.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static RespinsToMakeRequest GetRespinsToMakeRequest<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // RespinsToMakeRequest is not generic. TResponse only binds the extension to
            // IGameStateMachine of that response type.
            return stm.GetTransition<RespinsToMakeRequest>("Respins", "MakeRequest");
        }

        /// <summary>
        /// Get transition from MakeRequest to StopEndRespins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static MakeRequestToEndRespins<TResponse> GetMakeRequestToEndRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is "Stop", not "EndOfRespins". The end of respins is reached
            // afterwards through "Stop" to "EndOfRespins" (GetStopToEndRespins).
            return stm.GetTransition<MakeRequestToEndRespins<TResponse>>("MakeRequest", "Stop");
        }

        /// <summary>
        /// Get transition from Stop to EndRespins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToEndRespins<TResponse> GetStopToEndRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is "EndOfRespins".
            return stm.GetTransition<StopToEndRespins<TResponse>>("Stop", "EndOfRespins");
        }

        /// <summary>
        /// Get transition from EndRespins to Idle.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToIdle<TResponse> GetEndRespinsToIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Asks for the same ids and type as GetEndOfReSpinsToIdle.
            return stm.GetTransition<EndRespinsToIdle<TResponse>>("EndOfRespins", "Idle");
        }

        /// <summary>
        /// Get transition from EndRespins to FreeSpin
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToFreeSpin<TResponse> GetEndRespinsToFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Asks for the same ids and type as GetEndReSpinsToFreeSpin.
            return stm.GetTransition<EndRespinsToFreeSpin<TResponse>>("EndOfRespins", "FreeSpin");
        }

        /// <summary>
        /// Get transition from EndRespins to EndOfFreeSpins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToEndFreeSpin<TResponse> GetEndRespinsToEndFreeSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Both ids use the EndOf form: "EndOfRespins" to "EndOfFreeSpins".
            return stm.GetTransition<EndRespinsToEndFreeSpin<TResponse>>("EndOfRespins", "EndOfFreeSpins");
        }

        /// <summary>
        /// Get transition from EndRespins to Scatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndRespinsToScatter<TResponse> GetEndRespinsToScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Asks for the same ids and type as GetEndReSpinsToScatter.
            return stm.GetTransition<EndRespinsToScatter<TResponse>>("EndOfRespins", "Scatter");
        }

        /// <summary>
        /// Get transition from Init to RespinsRecovery.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static InitToRespinsRecovery<TResponse> GetInitToRespinsRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Both ids must exist, and "RespinsRecovery" is registered only by games that use it.
            return stm.GetTransition<InitToRespinsRecovery<TResponse>>("InitGame", "RespinsRecovery");
        }

        /// <summary>
        /// Get transition from FreeSpinRecovery to RespinRecovery.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static FreeSpinRecoveryToRespinsRecovery<TResponse> GetFreeSpinRecoveryToRespinsRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Needs both the FreeSpinRecovery and RespinsRecovery states to be registered.
            return stm.GetTransition<FreeSpinRecoveryToRespinsRecovery<TResponse>>("FreeSpinRecovery", "RespinsRecovery");
        }

        /// <summary>
        /// Get transition from EndFreeSpin to RespinRecovery.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndFreeSpinToRespinRecovery<TResponse> GetEndFreeSpinToRespinRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "EndOfFreeSpins" and the target is "RespinsRecovery".
            return stm.GetTransition<EndFreeSpinToRespinRecovery<TResponse>>("EndOfFreeSpins", "RespinsRecovery");
        }

        /// <summary>
        /// Get transition from BeginFreeSpin to RespinRecovery.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BeginFreeSpinToRespinRecovery<TResponse> GetBeginFreeSpinToRespinRecovery<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "BeginFreeSpins" and the target is "RespinsRecovery".
            return stm.GetTransition<BeginFreeSpinToRespinRecovery<TResponse>>("BeginFreeSpins", "RespinsRecovery");
        }

        /// <summary>
        /// Get transition from RespinsRecovery to Respin
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static RespinsRecoveryToRespin<TResponse> GetRespinsRecoveryToRespin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is "Respins", plural, unlike the singular Respin in the type name.
            return stm.GetTransition<RespinsRecoveryToRespin<TResponse>>("RespinsRecovery", "Respins");
        }

        /// <summary>
        /// Get transition from Bonus to BeginRespins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusToBeginRespins<TResponse> GetBonusToBeginRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<BonusToBeginRespins<TResponse>>("Bonus", "BeginRespins");
        }

        /// <summary>
        /// Get transition from Bonus to Respins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusToRespins<TResponse> GetBonusToRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            return stm.GetTransition<BonusToRespins<TResponse>>("Bonus", "Respins");
        }

        /// <summary>
        /// Get transition from Bonus to EndRespins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static BonusToEndRespins<TResponse> GetBonusToEndRespins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is "EndOfRespins".
            return stm.GetTransition<BonusToEndRespins<TResponse>>("Bonus", "EndOfRespins");
        }

        /// <summary>
        /// Get transition from EndOfFreeSpins to BigWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndOfFreeSpinExtraWinTransition<TResponse> GetEndOfFreeSpinsToBigWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // BigWin, MegaWin and SuperWin after free spins share the type
            // EndOfFreeSpinExtraWinTransition. Only the target id differs.
            return stm.GetTransition<EndOfFreeSpinExtraWinTransition<TResponse>>("EndOfFreeSpins", "BigWin");
        }

        /// <summary>
        /// Get transition from EndOfFreeSpins to MegaWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndOfFreeSpinExtraWinTransition<TResponse> GetEndOfFreeSpinsToMegaWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Same type as GetEndOfFreeSpinsToBigWin, with target id "MegaWin".
            return stm.GetTransition<EndOfFreeSpinExtraWinTransition<TResponse>>("EndOfFreeSpins", "MegaWin");
        }

        /// <summary>
        /// Get transition from EndOfFreeSpins to SuperWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndOfFreeSpinExtraWinTransition<TResponse> GetEndOfFreeSpinsToSuperWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Same type as GetEndOfFreeSpinsToBigWin, with target id "SuperWin".
            return stm.GetTransition<EndOfFreeSpinExtraWinTransition<TResponse>>("EndOfFreeSpins", "SuperWin");
        }

        /// <summary>
        /// Get transition from Stop to BigWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToExtraWin<TResponse> GetStopToBigWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // BigWin, MegaWin and SuperWin from "Stop" all share the type StopToExtraWin. Only the
            // target id separates them.
            return stm.GetTransition<StopToExtraWin<TResponse>>("Stop", "BigWin");
        }

        /// <summary>
        /// Get transition from Stop to MegaWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToExtraWin<TResponse> GetStopToMegaWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Same type as GetStopToBigWin, with target id "MegaWin".
            return stm.GetTransition<StopToExtraWin<TResponse>>("Stop", "MegaWin");
        }

        /// <summary>
        /// Get transition from Stop to SuperWin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToExtraWin<TResponse> GetStopToSuperWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // Same type as GetStopToBigWin, with target id "SuperWin".
            return stm.GetTransition<StopToExtraWin<TResponse>>("Stop", "SuperWin");
        }

        /// <summary>
        /// Get transition from SuperWin to BeginReSpins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBeginRespins<TResponse> GetSuperWinToBeginReSpins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The target id is "BeginRespins", matching GetBeginReSpins, and not "BeginReSpins" as
            // in this method's name. The transition is requested as StopToBeginRespins even though
            // its source is "SuperWin", so callers receive that class for this pair.
            return stm.GetTransition<StopToBeginRespins<TResponse>>("SuperWin", "BeginRespins");
        }

        /// <summary>
        /// Get transition from MegaWin to BeginReSpins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBeginRespins<TResponse> GetMegaWinToBeginReSpins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "MegaWin" but the requested type is StopToBeginRespins, the same class
            // GetStopToBeginRespins returns for "Stop" to "BeginRespins".
            return stm.GetTransition<StopToBeginRespins<TResponse>>("MegaWin", "BeginRespins");
        }

        /// <summary>
        /// Get transition from BigWin to BeginReSpins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBeginRespins<TResponse> GetBigWinToBeginReSpins<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "BigWin" with the requested type StopToBeginRespins, as in the
            // SuperWin and MegaWin variants above. The three differ only in the source id.
            return stm.GetTransition<StopToBeginRespins<TResponse>>("BigWin", "BeginRespins");
        }

        /// <summary>
        /// Get transition from Stop to SuperWin before BeginReSpins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBeginReSpinsExtraWin<TResponse> GetStopToBeginReSpinsSuperWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The pair "Stop" to "SuperWin" is the same one GetStopToSuperWin uses. Only the type
            // StopToBeginReSpinsExtraWin differs from StopToExtraWin.
            return stm.GetTransition<StopToBeginReSpinsExtraWin<TResponse>>("Stop", "SuperWin");
        }

        /// <summary>
        /// Get transition from Stop to MegaWin before BeginReSpins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBeginReSpinsExtraWin<TResponse> GetStopToBeginReSpinsMegaWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The pair "Stop" to "MegaWin" matches GetStopToMegaWin, requested here as
            // StopToBeginReSpinsExtraWin.
            return stm.GetTransition<StopToBeginReSpinsExtraWin<TResponse>>("Stop", "MegaWin");
        }

        /// <summary>
        /// Get transition from Stop to BigWin before BeginReSpins.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBeginReSpinsExtraWin<TResponse> GetStopToBeginReSpinsBigWin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The pair "Stop" to "BigWin" matches GetStopToBigWin, requested here as
            // StopToBeginReSpinsExtraWin.
            return stm.GetTransition<StopToBeginReSpinsExtraWin<TResponse>>("Stop", "BigWin");
        }

        /// <summary>
        /// Get transition from BigWin to Idle.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndFreeSpinToIdle<TResponse> GetEndFreeSpinBigWinToIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "BigWin" while the requested type is EndFreeSpinToIdle, the class also
            // used for "EndOfFreeSpins" to "Idle".
            return stm.GetTransition<EndFreeSpinToIdle<TResponse>>("BigWin", "Idle");
        }

        /// <summary>
        /// Get transition from MegaWin to Idle.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndFreeSpinToIdle<TResponse> GetEndFreeSpinMegaWinToIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "MegaWin", requested as EndFreeSpinToIdle like the BigWin and SuperWin
            // variants.
            return stm.GetTransition<EndFreeSpinToIdle<TResponse>>("MegaWin", "Idle");
        }

        /// <summary>
        /// Get transition from SuperWin to Idle.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static EndFreeSpinToIdle<TResponse> GetEndFreeSpinSuperWinToIdle<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "SuperWin", requested as EndFreeSpinToIdle like the BigWin and MegaWin
            // variants.
            return stm.GetTransition<EndFreeSpinToIdle<TResponse>>("SuperWin", "Idle");
        }

        /// <summary>
        /// Get transition from BigWin to Scatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToScatter<TResponse> GetStopBigWinToScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "BigWin", requested as StopToScatter, the class GetStopToScatter uses
            // for "Stop" to "Scatter".
            return stm.GetTransition<StopToScatter<TResponse>>("BigWin", "Scatter");
        }

        /// <summary>
        /// Get transition from MegaWin to Scatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToScatter<TResponse> GetStopMegaWinToScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "MegaWin", requested as StopToScatter.
            return stm.GetTransition<StopToScatter<TResponse>>("MegaWin", "Scatter");
        }

        /// <summary>
        /// Get transition from SuperWin to Scatter.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToScatter<TResponse> GetStopSuperWinToScatter<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "SuperWin", requested as StopToScatter.
            return stm.GetTransition<StopToScatter<TResponse>>("SuperWin", "Scatter");
        }

        /// <summary>
        /// Get transition from BigWin to Bonus.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBonus<TResponse> GetStopBigWinToBonus<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "BigWin", requested as StopToBonus, the class GetStopToBonus uses for
            // "Stop" to "Bonus".
            return stm.GetTransition<StopToBonus<TResponse>>("BigWin", "Bonus");
        }

        /// <summary>
        /// Get transition from MegaWin to Bonus.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBonus<TResponse> GetStopMegaWinToBonus<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "MegaWin", requested as StopToBonus.
            return stm.GetTransition<StopToBonus<TResponse>>("MegaWin", "Bonus");
        }

        /// <summary>
        /// Get transition from SuperWin to Bonus.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToBonus<TResponse> GetStopSuperWinToBonus<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "SuperWin", requested as StopToBonus.
            return stm.GetTransition<StopToBonus<TResponse>>("SuperWin", "Bonus");
        }

        /// <summary>
        /// Get transition from BigWin to RegularSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToRegularSpin<TResponse> GetBigWinToRegularSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "BigWin", requested as StopToRegularSpin, the class
            // GetStopToRegularSpin uses for "Stop" to "RegularSpin".
            return stm.GetTransition<StopToRegularSpin<TResponse>>("BigWin", "RegularSpin");
        }

        /// <summary>
        /// Get transition from MegaWin to RegularSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToRegularSpin<TResponse> GetMegaWinToRegularSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "MegaWin", requested as StopToRegularSpin.
            return stm.GetTransition<StopToRegularSpin<TResponse>>("MegaWin", "RegularSpin");
        }

        /// <summary>
        /// Get transition from SuperWin to RegularSpin.
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static StopToRegularSpin<TResponse> GetSuperWinToRegularSpin<TResponse>(this IGameStateMachine<TResponse> stm)
            where TResponse : SpinResponse
        {
            // The source is "SuperWin", requested as StopToRegularSpin.
            return stm.GetTransition<StopToRegularSpin<TResponse>>("SuperWin", "RegularSpin");
        }
        #endregion

        #region Dirty solution
        /// <summary>
        /// Get a state of the state machine by its id as a BaseState.
        /// </summary>
        /// <param name="stm"></param>
        /// <param name="stateId"></param>
        /// <returns></returns>
        public static BaseState GetState(this IGameStateMachine stm, string stateId)
        {
            // This overload works on the non-generic IGameStateMachine, so it can be used without
            // knowing TResponse. It returns the state only as BaseState, and callers have to cast
            // for anything more specific.
            return stm.GetState<BaseState>(stateId);
        }
        #endregion
    }
}
