/*
 * Declares the option sets for byte order, conversion input, lookup-table apply mode and waveform
 * type. Each member of the first three carries the SCPI name used for it, while WaveformType
 * members have none.
 */
using System.Reflection;
using Agilent.Cdf.Api.UI;

namespace Agilent.SS.Application.PATest
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum ByteOrder
    {
        /// <summary>
        /// Numeric values are set explicitly, so reordering members does not change what a stored
        /// number means.
        /// </summary>
        [ScpiName("NORMal")]
        Normal = 0,
        [ScpiName("SWAPped")]
        Swapped = 1,
    }

    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum ConversionInputType
    {
        [ScpiName("NORMalized")]
        NormalizedIQAmplitude = 0,
        [ScpiName("ABSolute")]
        AbsoluteRFOutputVoltage = 1,
    }

    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum LutApplyMode
    {
        [ScpiName("AMFirst")]
        AmAmFirst = 0,
        [ScpiName("PMFirst")]
        AmPmFirst = 1,
        [ScpiName("AMOnly")]
        AmAmOnly = 2,
        [ScpiName("PMOnly")]
        AmPmOnly = 3,
    }

    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum WaveformType
    {
        SignalStudioWaveform = 0,
        UserDefinedWaveform = 1,
    }
}
