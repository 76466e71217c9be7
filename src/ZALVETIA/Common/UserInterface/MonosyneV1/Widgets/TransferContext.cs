/*
 * Represents one batch request. It holds the set of requested indices and a cancellation token,
 * and turns a fetcher's Transfer and End calls into Transfered and EndingTransfer events.
 * Duplicate indices in the input collapse into one entry in the set.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using Monosyne.Sprite;

namespace ZALVETIA.Common.UserInterface.MonosyneV1.Widgets
{
    public class TransferContext<T>
    {
        public event Action<T, Index> Transfered;
        public event Action EndingTransfer;

        private CancellationToken token;
        private HashSet<Index> requestedIndexes;

        public TransferContext(IEnumerable<Index> list, CancellationToken token)
        {
            this.token = token;
            requestedIndexes = new HashSet<Index>(list);
        }

        public CancellationToken CancellationToken
        {
            get { return token; }
        }

        /// <summary>
        /// Copies into a new array on every read. The order follows HashSet enumeration, not the
        /// order of the input list.
        /// </summary>
        public Index[] Indices
        {
            get 
            { 
                Index[] indexArray = new Index[requestedIndexes.Count];
                requestedIndexes.CopyTo(indexArray);
                return indexArray;
            }
        }

        public bool Contains(Index index)
        {
            return (requestedIndexes.Contains(index));
        }

        /// <summary>
        /// Neither membership in the batch nor the token is checked, and nothing happens when there
        /// are no subscribers.
        /// </summary>
        public void Transfer(T item, Index index)
        {
            if (Transfered != null)
                Transfered(item, index);
        }

        /// <summary>
        /// Signals that the batch is finished. CachedLayer needs this call before it can start
        /// another batch.
        /// </summary>
        public void End()
        {
            if (EndingTransfer != null)
                EndingTransfer();
        }
    }
}
