using Agilent.SS.Api.Calibration;
using Agilent.SS.Application.PowerCal;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Procedure invoked by PowerCalTask 
    /// </summary>
    public class PATestAppPowerCalProcedure : BbgPowerCalProcedure
    {
        #region Constructor
        public PATestAppPowerCalProcedure(PATestApplication app) : base(app) { }
        #endregion
    }
}
