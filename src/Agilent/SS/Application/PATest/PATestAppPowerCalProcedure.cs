/*
 * Binds the inherited baseband power-calibration procedure to a PATestApplication instance and
 * overrides only the prepare step, which ignores its arguments and calls the private
 * StartPowerCal.
 */
using Agilent.SS.Api;
using Agilent.SS.Api.Calibration;
using Agilent.SS.Framework;
using Agilent.SS.Application.PowerCal;
using Agilent.SS.Application.Procedure;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Procedure invoked by PowerCalTask 
    /// Procedure that performs the baseband power calibration.
    /// </summary>
    public class PATestAppPowerCalProcedure : BbgPowerCalProcedure
    {
        #region Constructor
        public PATestAppPowerCalProcedure(PATestApplication app)
            : base(app)
        {
            
        }
        #endregion

        protected override void OnPrepareForProcedure(object[] args)
        {
            StartPowerCal();
        }

        private void StartPowerCal()
        {
        }

    }
}
