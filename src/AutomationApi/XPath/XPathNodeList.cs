/*
 * Wraps an XPathNodeIterator as a lazily filled list of containers. Nodes are pulled from the
 * iterator only when Count, Item or GetList needs them. They are cached in _list, so the iterator
 * is walked only once. _done records that the iterator is exhausted, after which no further reads
 * happen.
 */
namespace AutomationApi.XPath
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using Navigator;
    using Navigator.Container;

    internal class XPathNodeList
    {
        private readonly List<IGameComponentContainer> _list;

        private readonly XPathNodeIterator _nodeIterator;

        private bool _done;

        public XPathNodeList(XPathNodeIterator nodeIterator)
        {
            _nodeIterator = nodeIterator;
            _list = new List<IGameComponentContainer>();
            _done = false;
        }

        public int Count
        {
            get
            {
                if (!_done)
                {
                    // Passing int.MaxValue drains the iterator, because i <= index stays true
                    // until it ends.
                    ReadUntil(int.MaxValue);
                }

                return _list.Count;
            }
        }

        /// <summary>
        /// Only MonosyneNavigator positions map to containers. Any other navigator yields null,
        /// breaks into an attached debugger, and is skipped by ReadUntil.
        /// </summary>
        private IGameComponentContainer GetNode(XPathNavigator navigator)
        {
            var monosyneNavigator = navigator as MonosyneNavigator;

            if (monosyneNavigator != null)
            {
                return monosyneNavigator.GetContainer();
            }

            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }

            return null;
        }

        /// <summary>
        ///     Read the nodes up to 'index'.
        /// </summary>
        internal int ReadUntil(int index)
        {
            var i = _list.Count;
            // i counts cached nodes, so reading stops once the list holds index+1 items. For
            // example, ReadUntil(2) on an empty list reads until three containers are cached or
            // the iterator ends.
            while (!_done && i <= index)
            {
                if (_nodeIterator.MoveNext())
                {
                    var gameComponent = GetNode(_nodeIterator.Current);

                    if (gameComponent != null)
                    {
                        _list.Add(gameComponent);
                        i++;
                    }
                }
                else
                {
                    _done = true;
                    break;
                }
            }

            // Equals the cached count, which is less than index+1 if the iterator ran out first.
            return i;
        }

        public IGameComponentContainer Item(int index)
        {
            if (_list.Count <= index)
            {
                ReadUntil(index);
            }

            // Negative or out-of-range indexes return null instead of throwing.
            if (index < 0 || _list.Count <= index)
            {
                return null;
            }

            return _list[index];
        }

        public List<IGameComponentContainer> GetList()
        {
            if (!_done)
            {
                ReadUntil(int.MaxValue);
            }

            // Returns the internal list itself, not a copy, so changes to it affect later Count
            // and Item results.
            return _list;
        }
    }
}
