using Agilent.SS.Api;
using Agilent.SS.Framework;
using Agilent.SS.Application.Procedure;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Procedure that performs the baseband power calibration.
    /// </summary>
    public class PATestAppPowerCalProcedure : BbgPowerCalProcedure
    {
        public PATestAppPowerCalProcedure(PATestApplication app)
            : base(app)
        {
            
        }

        protected override void OnPrepareForProcedure(object[] args)
        {
            // The base calibration preparation is replaced with StartPowerCal, so only that runs
            // here.
            StartPowerCal();
        }

        private void StartPowerCal()
        {
        }

    }
}
