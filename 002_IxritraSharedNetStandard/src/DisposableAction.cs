/*
 * Wraps an optional action so that it runs when the object is disposed, for example at the end of
 * a using block; a null action makes disposal do nothing.
 */
using System;

namespace Ixritra.Shared.NetStandard
{
    public class DisposableAction : IDisposable
    {
        private bool _disposed;

        private readonly Action _action;

        public DisposableAction(Action action = null)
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
            // Once a dispose has completed, further calls return here so the action does not run
            // again.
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
