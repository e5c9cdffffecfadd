/*
 * Leaves each property's setting flags exactly as the base waveform settings compute them,
 * returning the base result unchanged.
 */
using Agilent.Cdf.Api.UI;
using Agilent.SS.Framework;

namespace Agilent.SS.Application.PATest
{
    public partial class PATestAppSettings : WaveformAppBase.BBGWaveformSettings
    {
        #region Overrides
        protected override SettingFlags GetSettingFlag(System.Reflection.PropertyInfo property)
        {
            SettingFlags flag = base.GetSettingFlag(property);

            return flag;
        }
        #endregion
    }
}
