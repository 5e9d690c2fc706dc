/*
 * A module supplies its name and the pane descriptions it offers, as an enumerable sequence.
 */
using System.Collections.Generic;
using System.Reflection;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.Global.Interfaces
{
    [Obfuscation]
    public interface IModule
    {
        //模块名称
        string Name { get; }

        //模块包含的窗口
        IEnumerable<PaneDescription> Panes { get; }
    }
}
