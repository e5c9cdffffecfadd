using Agilent.SignalSolution.Platform.Common;
using Agilent.SS.Api;
using Agilent.SS.Api.Capability;
using Agilent.SS.Application.Procedure;
using Agilent.SS.Framework;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Procedure invoked when Generation is 'Played' (typically when a user clicks the Play icon or peforms a :PLAY:EXECUTE in SCPI).
    /// </summary>
    /// 
    /// <remarks>
    /// Play procedure should work independently of Arm procedure.
    /// That is, Device calls Arm (and EnsurePayload/Download) automatically if it detects device hasn't been already armed upon Play.
    /// </remarks>
    public class PATestAppPlayProcedure : PlayProcedure
    {
        #region Constructor
        public PATestAppPlayProcedure(PATestApplication app)
            : base(app)
        {
        }
        #endregion

    }
}
