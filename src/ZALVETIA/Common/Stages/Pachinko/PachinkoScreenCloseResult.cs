/*
 * Result data for closing the pachinko screen, carrying an optional exception.
 */
using System;

namespace ZALVETIA.Common.Stages.Pachinko
{
    public class PachinkoScreenCloseResult
    {
        public Exception Exception { get; set; }
    }
}
