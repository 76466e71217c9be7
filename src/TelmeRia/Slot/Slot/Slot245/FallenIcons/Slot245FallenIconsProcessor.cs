/*
 * Runs each iteration of a fallen-icons model through one iteration processor, in order, and waits
 * for each before starting the next.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconsProcessor
    {
        #region Fields

        private readonly ISlot245FallenIconsIterationProcessor _iterationProcessor;

        #endregion

        #region Ctors

        public Slot245FallenIconsProcessor ( ISlot245FallenIconsIterationProcessor iterationProcessor )
        {
            _iterationProcessor = iterationProcessor;
        }

        #endregion

        #region Methods

        public async Task ProcessAsync ( Slot245FallenIconsModel model,
            CancellationToken token )
        {
            try
            {
                foreach ( var iteration in model.Iterations )
                {
                    // Cancellation is checked before each iteration, so a cancelled run stops
                    // between iterations. The exception, whether thrown here or by the iteration
                    // processor, is caught, and the method returns normally.
                    token.ThrowIfCancellationRequested ( );
                    await _iterationProcessor.ProcessAsync (iteration, token);
                }
            }
            catch ( OperationCanceledException ) { }
        }

        #endregion
    }
}
