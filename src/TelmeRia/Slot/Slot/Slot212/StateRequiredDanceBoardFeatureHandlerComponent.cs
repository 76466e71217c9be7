/*
 * A base for dance board feature handlers that need fresh server state before they run. When a
 * FeatureTriggered message carries one of its feature ids, it registers the handler and requests
 * the state. It then waits for both the state request and the message's own task. If the state
 * response is not null, subclasses apply it through ApplyStateResponse, and then the base feature
 * handling runs.
 */
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.BoardGame;
using TelmeRia.Slot.Components.BoardGame.DanceBoardEvents;
using TelmeRia.Shared.Slot.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot212
{
    public abstract class StateRequiredDanceBoardFeatureHandlerComponent : DanceBoardFeatureHandlerComponent
    {
        protected readonly IStateRequestHelper StateRequestHelper;

        public StateRequiredDanceBoardFeatureHandlerComponent(IStateRequestHelper stateRequestHelper, params int[] featureIds)
            : base(featureIds)
        {
            StateRequestHelper = stateRequestHelper;
        }

        /// <summary>
        /// Called only with a non-null response, and always before HandleFeatureAsync.
        /// </summary>
        protected abstract void ApplyStateResponse(SpinResponse stateResponse);

        public override async void Handle(FeatureTriggered message)
        {
            if (FeatureIds.Contains(message.FeatureId))
            {
                AddFeatureHandler();
                // The state request is started before waiting, so it runs while the message's task
                // is still in progress.
                var stateTask = StateRequestHelper.GetStateAsync();
                await Task.WhenAll(stateTask, message.Task);
                var stateResponse = stateTask.Result;

                // A null state response ends handling after AddFeatureHandler has already run, and
                // the feature is not handled.
                if (stateResponse == null)
                    return;

                ApplyStateResponse(stateResponse);
                await HandleFeatureAsync(LastResponse);
            }
        }
    }
}
