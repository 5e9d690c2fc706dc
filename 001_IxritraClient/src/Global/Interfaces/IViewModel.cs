/*
 * Disposable view model base contract with an OnLoaded hook.
 */
using System;
using System.Reflection;

namespace Ixritra.Client.Global.Interfaces
{
    [Obfuscation]
    public interface IViewModel : IDisposable
    {
        void OnLoaded();
    }
}
