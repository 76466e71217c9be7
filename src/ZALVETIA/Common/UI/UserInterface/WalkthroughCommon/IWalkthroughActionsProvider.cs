/*
 * Exposes a mutable list of walkthrough steps, each an asynchronous action that takes a
 * cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.WalkthroughCommon
{
    public interface IWalkthroughActionsProvider
    {
        List<Func<CancellationToken, Task>> WalkthroughActions { get; }
    }
}
