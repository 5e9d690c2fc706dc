using System;

namespace Ixritra.Shared.NetStandard.Interfaces
{
    /// <summary>
    /// Feedback record with an Id from IEntity, a description, contact text, a log file name and a
    /// time.
    /// </summary>
    public interface IApplicationFeedback : IEntity
    {
        string Description { get; set; }

        string Contact { get; set; }

        string LogFilename { get; set; }

        DateTime Time { get; set; }
    }
}
