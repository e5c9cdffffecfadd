/*
 * Holds the AM/AM and AM/PM lookup tables as flat arrays of interleaved x,y pairs, and turns them
 * into normalized tables for use. Tables arrive either as text through the LUT properties or as
 * raw 4-byte floats through UpdateDpdAmam and UpdateDpdAmpm, and both paths replace the stored
 * array. The Get methods copy the stored arrays or clip them at a peak voltage, as
 * ConversionInputType and LutApplyMode decide, and then pass the result to NormalizeDpdLut.
 * NormalizeDpdLut rewrites its argument in place, so the stored arrays are never handed to it
 * directly.
 */
using System;

using Agilent.SS.Framework;
using Agilent.SS.Application;
using Agilent.SS.Application.PATest;

namespace Agilent.SS.Application.PATest
{
    public class DpdSettings : Settings
    {
        /// <summary>
        /// Interleaved x,y pairs. The default is the straight line from (0,0) to (1,1), which is
        /// the same table NormalizeDpdLut falls back to for AM/AM.
        /// </summary>
        float[] lutDataAmAm = new float[4] { 0, 0, 1, 1 };
        /// <summary>
        /// The default AM/PM table has y = 0 at both x = 0 and x = 1, matching NormalizeDpdLut's
        /// AM/PM fallback.
        /// </summary>
        float[] lutDataAmPm = new float[4] { 0, 0, 1, 0 };

        const string catBasic = "1. Basic";

        [ScpiNodeNameAttribute("STATe")]
        public virtual bool DpdEnabled { get; set; }

        [ScpiNodeNameAttribute("CONVersion")]
        public virtual ConversionInputType ConversionInputType { get; set; }

        public virtual ByteOrder ByteOrder { get; set; }

        [ScpiNodeNameAttribute("LUT:AMAM:TEXT", MaxStringLength = 20 * 1024, Option = ScpiNameOption.NonQuery)]
        public virtual string DpdLutAmAm
        {
            get
            {
                return PATestStaticMethods.FloatsToString(lutDataAmAm, 2);
            }
            set
            {
                // Replaces the stored array outright, so a table of any length can be set. Length
                // rules are checked only later, by ConvertFromAbsoluteTable and NormalizeDpdLut.
                lutDataAmAm = PATestStaticMethods.StringToFloats(value);
            }
        }

        [Agilent.SS.Framework.DynamicProxy.PostCall, ScpiNodeNameAttribute("AMAM")]
        public virtual void UpdateDpdAmam(byte[] byteBuffer)
        {
            // A null buffer leaves the current table unchanged.
            if (byteBuffer != null)
            {
                // Only ByteOrder.Normal sends the buffer through SwapBytes before the bytes are
                // read as floats. Any other value copies them as received.
                if (this.ByteOrder == ByteOrder.Normal)
                {
                    PATestStaticMethods.SwapBytes(byteBuffer);
                }
                // Each float takes 4 bytes, so Length >> 2 is the float count: a 40-byte buffer
                // gives 10 floats. The array is reallocated only when the count changes; otherwise
                // it is overwritten in place.
                if (lutDataAmAm.Length != byteBuffer.Length >> 2)
                {
                    lutDataAmAm = new float[byteBuffer.Length >> 2];
                }
                // Copies count << 2 bytes, so up to three trailing bytes of a buffer whose length
                // is not a multiple of 4 are dropped. A 42-byte buffer still gives 10 floats.
                Buffer.BlockCopy(byteBuffer, 0, lutDataAmAm, 0, lutDataAmAm.Length << 2);
            }
        }

        [ScpiNodeNameAttribute("LUT:AMPM:TEXT", MaxStringLength = 20 * 1024, Option = ScpiNameOption.NonQuery)]
        public virtual string DpdLutAmPm
        {
            get
            {
                return PATestStaticMethods.FloatsToString(lutDataAmPm, 2);
            }
            set
            {
                lutDataAmPm = PATestStaticMethods.StringToFloats(value);
            }
        }

        [Agilent.SS.Framework.DynamicProxy.PostCall, ScpiNodeNameAttribute("AMPM")]
        public virtual void UpdateDpdAmpm(byte[] byteBuffer)
        {
            // Same steps as UpdateDpdAmam, applied to the AM/PM table.
            if (byteBuffer != null)
            {
                if (this.ByteOrder == ByteOrder.Normal)
                {
                    PATestStaticMethods.SwapBytes(byteBuffer);
                }
                if (lutDataAmPm.Length != byteBuffer.Length >> 2)
                {
                    lutDataAmPm = new float[byteBuffer.Length >> 2];
                }
                Buffer.BlockCopy(byteBuffer, 0, lutDataAmPm, 0, lutDataAmPm.Length << 2);
            }
        }

        [ScpiNodeNameAttribute("LUT:MODe")]
        public virtual LutApplyMode LutApplyMode { get; set; }

        public virtual float[] GetLutTableAmAm(float absolutePeakVoltage)
        {
            switch (this.ConversionInputType)
            {
                case ConversionInputType.NormalizedIQAmplitude:
                    // The copy matters because NormalizeDpdLut rewrites its argument. Normalizing
                    // lutDataAmAm itself would change the stored table on every call.
                    return NormalizeDpdLut(Duplicate(lutDataAmAm), true);
                default:
                    // Any other input type treats the x values as absolute voltages and clips the
                    // table at the peak first. ConvertFromAbsoluteTable already returns a new
                    // array, so no extra copy is needed.
                    return NormalizeDpdLut(ConvertFromAbsoluteTable(lutDataAmAm, absolutePeakVoltage), true);
            }
        }


        public virtual float[] GetLutTableAmPm(float absolutePeakVoltage)
        {
            switch (this.ConversionInputType)
            {
                case ConversionInputType.NormalizedIQAmplitude:
                    return NormalizeDpdLut(Duplicate(lutDataAmPm), false);
                default:
                    return NormalizeDpdLut(ConvertFromAbsoluteTable(lutDataAmPm, absolutePeakVoltage), false);
            }
        }

        public virtual Tuple<float[], float[], float> GetLutTable(float absolutePeakVoltage)
        {
            float[] amAm, amPm;
            float predistortedPeak;

            // Returns the normalized AM/AM table, the normalized AM/PM table and a peak value
            // whose meaning depends on the branch taken below.
            var mode = this.LutApplyMode;
            switch (this.ConversionInputType)
            {
                case ConversionInputType.NormalizedIQAmplitude:
                    amAm = Duplicate(lutDataAmAm);
                    amPm = Duplicate(lutDataAmPm);
                    // The third item is the raw last element of the stored AM/AM table. For an
                    // even-length table, that is the y of its last pair.
                    return new Tuple<float[], float[], float>(NormalizeDpdLut(amAm, true), NormalizeDpdLut(amPm, false), lutDataAmAm[lutDataAmAm.Length - 1]);
                default:
                    if (mode == LutApplyMode.AmPmFirst || mode == LutApplyMode.AmAmFirst)
                    {
                        bool isAmamFirst = mode == LutApplyMode.AmAmFirst;
                        amAm = ConvertFromAbsoluteTable(lutDataAmAm, absolutePeakVoltage);
                        // predistortedPeak is the AM/AM output at the peak voltage, after interpolation if
                        // the peak fell between points.
                        predistortedPeak = amAm[amAm.Length - 1];
                        // With AmAmFirst, the AM/PM table is clipped at the AM/AM output for the
                        // peak rather than at the peak itself. With AmPmFirst, both tables are
                        // clipped at absolutePeakVoltage. In both cases the returned peak is the
                        // AM/AM output.
                        var amPmPeak = isAmamFirst ? predistortedPeak : absolutePeakVoltage;
                        amPm = ConvertFromAbsoluteTable(lutDataAmPm, amPmPeak);
                        return new Tuple<float[], float[], float>(NormalizeDpdLut(amAm, true), NormalizeDpdLut(amPm, false), predistortedPeak);
                    }
                    else if (mode == LutApplyMode.AmAmOnly)
                    {
                        amAm = ConvertFromAbsoluteTable(lutDataAmAm, absolutePeakVoltage);
                        predistortedPeak = amAm[amAm.Length - 1];
                        // AM/PM is replaced by the flat table, which NormalizeDpdLut keeps as
                        // {0,0,1,0}.
                        return new Tuple<float[], float[], float>(NormalizeDpdLut(amAm, true), NormalizeDpdLut(new float[4] { 0, 0, 1.0f, 0 }, false), predistortedPeak);
                    }
                    else
                    {
                        // Any other mode uses the identity line {0,0,1,1} for AM/AM and clips only
                        // AM/PM. The peak is passed back unchanged.
                        return new Tuple<float[], float[], float>(NormalizeDpdLut(new float[4] { 0, 0, 1.0f, 1 }, true), NormalizeDpdLut(ConvertFromAbsoluteTable(lutDataAmPm, absolutePeakVoltage), false), absolutePeakVoltage);
                    }
            }
        }

        /// <summary>
        /// Keeps the points up to the peak voltage plus one point beyond it, then moves that last
        /// point's x to the peak and sets its y by linear extrapolation from the neighbouring
        /// segment. Tables under two pairs, or with an unpaired value, are returned as copies.
        /// </summary>
        public static float[] ConvertFromAbsoluteTable(float[] t, float absolutePeakVoltage)
        {
            if (t.Length < 4 || t.Length % 2 != 0)
            {
                return Duplicate(t);
            }
            // Holds the array index of the x of the last pair whose x is at most the peak,
            // allowing a 1e-9 tolerance. It stays 0 when even the first x is above the peak.
            int lastIndex = 0;
            int i = 0;
            for (i = 0; i < t.Length; i += 2)
            {
                if (t[i] > absolutePeakVoltage + 1e-9)
                {
                    break;
                }
                lastIndex = i;
            }
            //lastIndex is the last point that is not greater than the peak voltage
            float[] clipped = new float[Math.Min(t.Length, lastIndex + 4)];
            for (int k = 0; k < clipped.Length; k += 2)
            {
                clipped[k] = t[k];
                clipped[k + 1] = t[k + 1];
            }

            //calculate the gain
            int index = 0;
            // index picks the segment used for extrapolation. It is the segment starting at
            // lastIndex when a later pair exists; otherwise it is the table's final segment, so a
            // peak above the last x extrapolates from the final two pairs.
            if (lastIndex + 2 < t.Length)
            {
                index = lastIndex;
            }
            else if (lastIndex + 2 == t.Length)
            {
                index = lastIndex - 2;
            }
            // The last point moves only when its x differs from the peak. Continuing the example,
            // (1, 0.9) with the segment from (0.5, 0.4) becomes (0.8, (0.8 - 1) * 0.5 / 0.5 + 0.9)
            // = (0.8, 0.7).
            if (Math.Abs(clipped[clipped.Length - 2] - absolutePeakVoltage) > 1e-9)
            {
                clipped[clipped.Length - 2] = absolutePeakVoltage;
                // When a segment's two x values are equal, the last y stays as it was and only its
                // x moves to the peak.
                if (t[index + 2] - t[index] != 0)
                {
                    clipped[clipped.Length - 1] = (absolutePeakVoltage - t[index + 2]) * (t[index + 3] - t[index + 1]) / (t[index + 2] - t[index]) + t[index + 3];
                }
            }

            return clipped;
        }

        /// <summary>
        /// Element-by-element copy, used wherever a stored table must not be touched by
        /// NormalizeDpdLut.
        /// </summary>
        public static float[] Duplicate(float[] array)
        {
            float[] copy = new float[array.Length];
            for (int k = 0; k < array.Length; k++)
            {
                copy[k] = array[k];
            }
            return copy;
        }


        /// <summary>
        /// Works in place on t and returns t itself on success. Otherwise it returns a fresh
        /// fallback table: the identity line for AM/AM, or the flat zero line for AM/PM.
        /// </summary>
        public static float[] NormalizeDpdLut(float[] t, bool isAmAm)
        {
            float[] failSafe = (isAmAm ? new float[] { 0.0f, 0.0f, 1.0f, 1.0f } : new float[] { 0.0f, 0.0f, 1.0f, 0 });

            // Null, empty or odd-length input cannot be read as pairs.
            if (t == null || t.Length == 0 || t.Length % 2 != 0)
            {
                return failSafe;
            }
            float maxX = 0;
            float maxY = 0;
            for (int i = 0; i < t.Length / 2; i++)
            {
                if (t[i * 2] < 0)
                {
                    t[i * 2] = 0;
                }
                if (!isAmAm)
                {
                    // AM/PM y values are divided by 180, so 90 becomes 0.5, and they are never
                    // clamped or rescaled afterwards. AM/AM y values below 0 are clamped to 0
                    // instead.
                    t[i * 2 + 1] = t[i * 2+1]/ 180.0f;
                }
                else
                {
                    if (t[i * 2 + 1] < 0.0f)
                    {
                        t[i * 2 + 1] = 0;
                    }
                }
            }
            // maxX and maxY start at 0, so only positive values can raise them.
            for (int i = 0; i < t.Length / 2; i++)
            {
                if (t[i * 2] > maxX)
                {
                    maxX = t[i * 2];
                }
                if (t[i * 2 + 1] > maxY)
                {
                    maxY = t[i * 2 + 1];
                }
            }
            // Scaling is skipped when every x, or every AM/AM y, is at most 0, which leaves the
            // last x below 1 and so falls through to the default table. AM/PM y is never rescaled,
            // so its x is scaled whatever the phases are.
            if (maxX > 0 && (maxY > 0 || !isAmAm))
            {
                // AM/AM example: {0,0, 2,1, 4,3} has maxX 4 and maxY 3, and becomes {0,0,
                // 0.5,0.333, 1,1}.
                for (int i = 0; i < t.Length / 2; i++)
                {
                    t[i * 2] = t[i * 2] / maxX;
                    if(isAmAm)
                        t[i * 2 + 1] = t[i * 2 + 1] / maxY;
                }
            }
            // After scaling, the last x is 1 only when it is the largest x. A table whose x values
            // do not peak at the end is therefore replaced by the fallback.
            if (t[2 * (t.Length / 2 - 1)] >= 1)
            {
                return t;
            }
            return failSafe;
        }
    }

}
