/*
 * Wraps an optional callback that runs once when the object is disposed, so a using block can
 * trigger cleanup.
 */
using System;

namespace Ixritra.Client.Global.Models
{
    public class DisposableAction : IDisposable
    {
        private bool _disposed;
        private readonly Action _action;
        public DisposableAction(Action action = default)
        {
            _action = action;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops, so the action runs at most once.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _action?.Invoke();
            }

            _disposed = true;
        }
    }
}
