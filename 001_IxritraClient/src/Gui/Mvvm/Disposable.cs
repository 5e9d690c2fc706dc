using System;

namespace Ixritra.Client.Model
{
    /// <summary>
    /// Base of the pane models and view models: Dispose() runs Dispose(true) once.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
