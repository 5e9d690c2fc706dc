/*
 * Reports recompute their parameters on demand and expose a timestamp.
 */
using System;
using System.Reflection;

namespace Ixritra.Client.Global.Interfaces
{
    [Obfuscation]
    public interface IReport
    {
        void CalculateReportParameters();

        DateTime Time { get; }
    }
}
