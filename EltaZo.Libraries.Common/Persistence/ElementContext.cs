/*
 * Returned by Element.Set so a using block undoes the cursor move; when no node was found nothing
 * moved, so Dispose skips the callback.
 */
using System;

namespace EltaZo.Libraries.Common.Persistence
{
    public class ElementContext : IDisposable
    {
        private readonly bool _nodeExists;
        private readonly Action _onDispose;

        public ElementContext(bool nodeExists, Action onDispose)
        {
            _nodeExists = nodeExists;
            _onDispose = onDispose;
        }

        public bool NodeExists => _nodeExists;

        public void Dispose()
        {
            if (!_nodeExists)
                return;

            _onDispose?.Invoke();
        }
    }
}
