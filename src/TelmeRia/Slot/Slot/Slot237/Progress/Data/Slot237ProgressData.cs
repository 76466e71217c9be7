/*
 * Packs the reel view and the progressive states of the latest spin into one object for the
 * progress steps. The provider reads the current spin response and falls back to the spin response
 * inside the start-game response when there is no current one.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Data {
    using Shared.Slot.Components.ProgressAccumulator;
    using Core.ReelNetAPI;
    using Monosyne;
    using Shared;
    using Shared.Slot.EnvironmentComponents.Decorators;
    using System.Collections.Generic;
    using Slots.Common.API.Model.Machine;
                
    /// <summary>
    /// Данные прогресса
    /// </summary>
    public class Slot237ProgressData {
        /// <summary>
        /// Иконки барабанов
        /// </summary>
        public List<List<int>> ViewReels { get; set; }
                
        /// <summary>
        /// Состояние работы прогрессивы
        /// </summary>
        public IList<ProgressiveState> ProgressiveStates { get; set; }
    }

    /// <summary>
    /// Провайдер данных прогресса
    /// </summary>
    public class Slot237ProgressDataProvider : IProgressDataProvider<Slot237ProgressData> {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;

        public Slot237ProgressDataProvider(
            IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider startGameResponseProvider) {
            _responseProvider = responseProvider;
            _startGameResponseProvider = startGameResponseProvider;
        }

        /// <inheritdoc />        
        public Slot237ProgressData GetData() {
            // The `??` switches to the start-game response only when Current is null.
            var spinResponse = _responseProvider.Current ?? _startGameResponseProvider.Response.SpinResponse;
            // ViewReels is the response's own list reference, not a copy, so the steps search the
            // same grid the response holds when they look for accumulator wild ids.
            return new Slot237ProgressData {
                ViewReels = spinResponse.ViewReels,
                ProgressiveStates = spinResponse.GetProgressiveStates()
            };
        }
    }
}
