/*
 * Views expose their pane view model through a get-only property.
 */
using System.Reflection;

namespace Ixritra.Client.Global.Interfaces
{
    [Obfuscation]
    public interface IPaneView
    {
        IPaneViewModel PaneViewModel { get; }
    }
}
