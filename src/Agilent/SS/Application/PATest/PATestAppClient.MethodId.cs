namespace Agilent.SS.Application.PATest
{
    public partial class PATestAppClient
    {
        /// <summary>
        /// Method ids of the requests the DSP application serves.
        /// </summary>
        public enum MethodId
        {
            SetEtDpdMode = 1,
            UsingDpdData,
            SetETGain,
            SetEtTable,
            SetEtTableIndex,
            SetDpdLutTable,
            SetDpdLutTableIndex,
            Apply,
            SetIQGain,
            SetDpdGain,
            SetEtOffset,
            SetFakeMarker,
            SetDpdApplyMode,
        }
    }
}
