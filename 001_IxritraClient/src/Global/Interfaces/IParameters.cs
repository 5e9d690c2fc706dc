/*
 * Saved parameters identify the pane type and the version they belong to.
 */
using System.Reflection;

namespace Ixritra.Client.Global.Interfaces
{
    [Obfuscation]
    public interface IParameters
    {
        //具有窗口名称
        string TypeName { get; }

        //对应版本号
        int VersionNumber { get; }
    }
}
