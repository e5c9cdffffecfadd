/*
 * Holds a shaping table of interleaved x,y pairs, together with a gain in decibels, a y offset and
 * an output scaling, and produces normalized copies of that table. GetShapingTable parses the text
 * form, and GetShapingTable2 works on the stored array, which both the text property and
 * UpdateETTable replace. Each method subtracts vccOffset from every y, divides by the linear gain
 * and normalizes, unless it falls back to the identity table {0,0,1,1}. Normalizing also records
 * the largest absolute y, which GetEtGain reads, so GetEtGain reflects whichever table was
 * normalized last. OutputScaling keeps maxVcc at its reciprocal, and GetEtCm, GetEtGain and
 * GetEtOffset all divide by it.
 */
using System;
using Agilent.SS.Framework;

namespace Agilent.SS.Application.PATest
{
    public class ETSettings : Settings
    {
        /// <summary>
        /// Default pairs are (0, 0.7) and (1, 3.8). The constructor replaces them with whatever
        /// StringToFloats makes of the text form.
        /// </summary>
        float[] etShapingTableData = new float[] { 0, 0.7f, 1, 3.8f};
        /// <summary>
        /// Read as decibels: 10^(7/20) ≈ 2.239 is the linear divisor applied to each offset y
        /// value.
        /// </summary>
        double etpsGain = 7;
        double vccOffset = 2.75;
        double outputScaling = 0.924;
        /// <summary>
        /// Kept equal to 1 / outputScaling by the OutputScaling setter. The default 1.0822511
        /// matches 1 / 0.924, and a scaling of 0 makes it infinite.
        /// </summary>
        internal float maxVcc = 1.0822511f;
        /// <summary>
        /// The largest absolute y seen by the last NormalizeShapingTable call. It stays 1 until a
        /// table has been normalized.
        /// </summary>
        float shapingTableOutMax = 1;

        const string catBasic = "1. Basic";
        const string catEtps = "4. ETPS";

        public ETSettings()
        {
            // The setter is virtual, so a derived class's override runs here before that class's
            // own constructor body.
            this.EtShapingTable = "0,0.7;1,3.8";
        }


        [Agilent.SS.Framework.ScpiNodeName("STATe")]
        public virtual bool ETEnabled { get; set; }

        [ScpiNodeName("TEXT", MaxStringLength = 20 * 1024)]
        public virtual string EtShapingTable
        {
            get
            {
                return PATestStaticMethods.FloatsToString(etShapingTableData, 2);
            }
            set
            {
                etShapingTableData = PATestStaticMethods.StringToFloats(value);
            }
        }

        [ScpiNodeName("CONVersion")]
        public virtual ConversionInputType ConversionInputType { get; set; }

        public virtual ByteOrder ByteOrder { get; set; }

        [ScpiNodeName("DATA"), Agilent.SS.Framework.DynamicProxy.PostCall]
        public virtual void UpdateETTable(byte[] byteBuffer)
        {
            // Same conversion as the DPD table updates. A null buffer leaves the table as it is;
            // ByteOrder.Normal buffers go through SwapBytes; Length >> 2 floats are copied, and
            // any trailing 1 to 3 bytes are ignored.
            if (byteBuffer != null)
            {
                if (this.ByteOrder == ByteOrder.Normal)
                {
                    PATestStaticMethods.SwapBytes(byteBuffer);
                }
                if (etShapingTableData.Length != byteBuffer.Length >> 2)
                {
                    etShapingTableData = new float[byteBuffer.Length >> 2];
                }
                Buffer.BlockCopy(byteBuffer, 0, etShapingTableData, 0, etShapingTableData.Length << 2);
            }
        }

        [ScpiNodeName("PSGain")]
        public virtual double EtpsGain
        {
            get
            {
                return etpsGain;
            }
            set
            {
                etpsGain = value;
            }
        }

        [ScpiNodeName("VOFFset")]
        public virtual double VccOffset
        {
            get
            {
                return vccOffset;
            }
            set
            {
                vccOffset = value;
            }
            
        }

        [ScpiNodeName("VCM", Enabled = true, Option = (ScpiNameOption.NonQuery))]
        public virtual double Vcm { get;set;}

        [ScpiNodeName("SCALing", Enabled = true)]
        public virtual double OutputScaling 
        {
            get
            {
                return outputScaling;
            }

            set 
            { 
                outputScaling = value;
                // maxVcc follows every write through this setter; for example, a scaling of 0.8
                // gives 1.25.
                maxVcc = (float)(1 / outputScaling);
            }

            
        }

        public virtual float GetEtCm()
        {
            // After OutputScaling has been set, maxVcc is its reciprocal, so this equals Vcm times
            // the scaling. Vcm 1.0 with scaling 0.924 gives 0.924.
            float cm = (float)Vcm / maxVcc;
            return cm;
        }

        public virtual float[] GetShapingTable()
        {
            double gain = Math.Pow(10, this.etpsGain / 20.0);
            // Parses the text returned by the EtShapingTable getter, splitting pairs on ';' and
            // values on ','.
            var entries = EtShapingTable.Split(';');
            float[] table = new float[entries.Length * 2];
            float[] failSafe = new float[4] { 0, 0, 1.0f, 1 };
            int index = 0;
            try
            {
                foreach (var item in entries)
                {
                    var pair = item.Split(',');
                    // A pair without exactly two parts stops parsing; the empty entry after a
                    // trailing ';' is one example. The count check below then returns the
                    // fallback.
                    if (pair.Length != 2)
                    {
                        break;
                    }
                    var t = float.Parse(pair[0]);
                    table[index++] = t;
                    t = float.Parse(pair[1]);
                    // For pairs (0, 0.7) and (1, 3.8), gain ≈ 2.2387, so y 0.7 becomes (0.7 -
                    // 2.75) / 2.2387 ≈ -0.916 and 3.8 becomes ≈ 0.469. Normalization then gives
                    // {0,-1, 1,0.512} and records 0.916.
                    table[index++] = (float)((t - vccOffset)/gain);
                }
            }
            catch (Exception)
            {
                // Any parse failure, such as non-numeric text, returns the identity table without
                // changing shapingTableOutMax.
                return failSafe;
            }
            if (index != table.Length)
            {
                return failSafe;
            }
            return NormalizeShapingTable(table);
        }

        public virtual float[] GetShapingTable2(float absolutePeakVoltage)
        {
            // Works on a copy because NormalizeShapingTable rewrites its argument in place.
            float[] t = new float[etShapingTableData.Length];
            for (int i = 0; i < t.Length; i++)
            {
                t[i] = etShapingTableData[i];
            }
            if (t.Length < 4 || t.Length % 2 != 0)
            {
                return new float[4] { 0, 0, 1.0f, 1 };
            }
            var gain = Math.Pow(10, this.etpsGain / 20.0);
            for (int i = 0; i < t.Length; i += 2)
            {
                var vcc = t[i + 1];
                t[i + 1] = (vcc - (float)this.vccOffset) / (float)gain;
            }
            switch (this.ConversionInputType)
            {
                case ConversionInputType.NormalizedIQAmplitude:
                    return NormalizeShapingTable(t);
                default:
                    // Clips with this class's ConvertFromAbsoluteTable, which appends a peak
                    // point. DpdSettings' version moves the last kept point instead.
                    return NormalizeShapingTable(ConvertFromAbsoluteTable(t, absolutePeakVoltage));
            }
        }

        private float[] NormalizeShapingTable(float[] t)
        {
            float[] failSafe = new float[4] { 0, 0, 1.0f, 1 };
            float maxX = 0;
            float maxY = 0;
            for (int i = 0; i < t.Length / 2; i++)
            {
                if (t[i * 2] < 0)
                {
                    t[i * 2] = 0;
                }
            }
            for (int i = 0; i < t.Length / 2; i++)
            {
                if (t[i * 2] > maxX)
                {
                    maxX = t[i * 2];
                }
                // Uses absolute y values, so negative y values keep their sign and scale into
                // -1..0. The DPD AM/AM tables clamp them to 0 instead.
                if (Math.Abs(t[i * 2 + 1]) > maxY)
                {
                    maxY = Math.Abs(t[i * 2 + 1]);
                }
            }
            if (maxX > 0 && maxY > 0)
            {
                for (int i = 0; i < t.Length / 2; i++)
                {
                    t[i * 2] = t[i * 2] / maxX;
                    t[i * 2 + 1] = t[i * 2 + 1] / maxY;
                }
            }
            // Recorded before the last-x check, so the value stays even when the fallback table is
            // returned.
            this.shapingTableOutMax = maxY;
            // After scaling, the last x reaches 1 only when it is the largest x; otherwise the
            // identity table is returned.
            if (t[2 * (t.Length / 2 - 1)] >= 1)
            {
                return t;
            }
            return failSafe;
        }

        public static float[] ConvertFromAbsoluteTable(float[] t, float absolutePeakVoltage)
        {
            float[] peakVoltages = new float[t.Length >> 1];
            float[] gains = new float[peakVoltages.Length];
            for (int i = 0; i < peakVoltages.Length; i++)
            {
                peakVoltages[i] = t[2 * i];
                gains[i] = t[2 * i + 1];

            }
            int lastIndex = 0;
            int index = 0;
            for (index = 0; index < peakVoltages.Length; index++)
            {
                // Stops at the first x that reaches the peak, so lastIndex is the last point
                // strictly below it. It is 0 when the first x already reaches the peak.
                if (peakVoltages[index] >= absolutePeakVoltage)
                {
                    break;
                }
                lastIndex = index;
            }
            index = lastIndex;
            //index is the last point below the peak voltage,
            //the final pair is the peak voltage and its interpolated gain
            float[] clipped = new float[2 * (index + 1 + 1)];
            for (int i = 0; i <= index; i++)
            {
                clipped[2 * i] = peakVoltages[i];
                clipped[2 * i + 1] = gains[i];
            }
            clipped[2 * index + 2] = absolutePeakVoltage;
            clipped[2 * index + 3] = LinearInterpolate(peakVoltages, gains, absolutePeakVoltage);

            return clipped;
        }

        /// <summary>
        /// Throws when there are fewer than two points or when the lengths differ. x is expected in
        /// ascending order, because the scan keeps the last point whose x is not above t.
        /// </summary>
        public static float LinearInterpolate(float[] x, float[] y, float t)
        {
            if (x == null)
            {
                throw new ArgumentNullException("x");
            }
            if (y == null)
            {
                throw new ArgumentNullException("y");
            }
            if (x.Length < 2 || x.Length != y.Length)
            {
                throw new ArgumentOutOfRangeException();
            }
            float xFirst = x[0];
            float xLast = x[x.Length - 1];
            int index = -1;
            // Values outside the table extrapolate from the first or last segment instead of
            // clamping. With x = 0, 1 and y = 0, 1, t = 2 gives 2.
            if (t <= xFirst)
            {
                index = 0;
            }
            else if (t >= xLast)
            {
                index = x.Length - 2;
            }
            else
            {
                index = 0;
                for (int i = 0; i < x.Length; i++)
                {
                    if (t < x[i])
                    {
                        break;
                    }
                    if (t == x[i])
                    {
                        return y[i];
                    }
                    index = i;
                }
            }
            float x0 = x[index];
            float x1 = x[index + 1];
            float y0 = y[index];
            float y1 = y[index + 1];
            // When neighbouring x values are equal, the left y is returned instead of dividing by
            // zero.
            if (x0 == x1)
            {
                return y0;
            }
            float value = (t - x0) * (y1 - y0) / (x1 - x0) + y0;
            return value;
        }

        public virtual float GetEtGain()
        {
            // Depends on the last normalized shaping table. With the two-pair example above, 0.916
            // / 1.0822511 ≈ 0.846.
            float tableGain = this.shapingTableOutMax / this.maxVcc;
            return tableGain;
        }

        public virtual double GetEtOffset()
        {
            double gain = Math.Pow(10, this.etpsGain / 20.0);
            // With the default values, 2.75 / 2.2387 / 1.0822511 ≈ 1.135.
            return this.vccOffset / gain / this.maxVcc;
        }
    }
}
