using System.Threading;
using System.Threading.Tasks;
using Monosyne.Threading;

namespace ZALVETIA.Common.Utils
{
    /// <summary>
    /// Shows the platform's exit prompt on the given thread (the UI thread on Android), whichever
    /// thread asks for it.
    /// </summary>
    public class ApplicationExitDecorator : IApplicationExit
    {
        private readonly IApplicationExit _applicationExit;
        private readonly IThreadEnvironment _threadEnvironment;

        public ApplicationExitDecorator(IApplicationExit applicationExit, IThreadEnvironment threadEnvironment)
        {
            _applicationExit = applicationExit;
            _threadEnvironment = threadEnvironment;
        }

        public Task<bool> PromptExit()
        {
            return Task.Factory.StartNew(_applicationExit.PromptExit, CancellationToken.None, TaskCreationOptions.None,
                _threadEnvironment.TaskScheduler).Unwrap();
        }
    }
}
