using Agilent.SignalSolution.Platform.Hardware;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Registers of the PATest FPGA image that the device writes.
    /// </summary>
    public sealed class PATestAppRegisterMapper : RegisterMapper
    {
        #region Static Singleton Factory Members
        /// <summary>
        /// Created on first use and never replaced, so every device shares one register map.
        /// </summary>
        private static PATestAppRegisterMapper s_mapper;
        public static PATestAppRegisterMapper GetInstance()
        {
            if (s_mapper == null)
            {
                s_mapper = new PATestAppRegisterMapper();
            }

            return s_mapper;
        }
        #endregion

        #region Constructor
        private PATestAppRegisterMapper()
        {
            Define("SBX_CTRL");
            Define("GASKET_CTRL.TSRX_ENABLE");
        }
        #endregion
    }
}
