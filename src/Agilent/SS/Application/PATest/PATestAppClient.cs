using System;
using System.Reflection;
using Agilent.SignalSolution.Platform.Common;
using RAPID_Framework;

namespace Agilent.SS.Application.PATest
{
    public partial class PATestAppClient : Client
    {
        public readonly string ClientName = "EtDpd2";
        public readonly string ClientVersion = "1.0";
        public readonly string ClientDate = "2014-06-13";

        private int maxMsgLength = 8192;

 

        /// <summary>
        /// Create tempalte Client class
        /// </summary>
        /// <param name="connection">connection</param>
        public PATestAppClient(IRapidConnection connection) : base(connection)
        {      
        }

        #region Init APi
        public bool appNameMatched()
        {
            // Compares against the name the connected application reports; a mismatch means the
            // wrong image is loaded.
            return (ClientName.Equals(base.GetAppName()));
        }

        public bool appVersionMatched()
        {
            return (ClientVersion.Equals(base.GetAppVersion()));
        }

        #endregion

        #region apis
        /// <summary>
        /// Set the mode, implement ETPS or DPD
        /// </summary>
        /// <param name="isEt">true in ET, false in DPD</param>
        public void SetEtDpdMode(bool isEt)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetEtDpdMode, seqNo, maxMsgLength);
            request.write(isEt);
            Response response = null;
            // The response is not examined; failure handling is left to Transaction.
            Transaction(request, seqNo, TimeoutMs, out response);
        }
        /// <summary>
        /// Set if use DPD data
        /// </summary>
        /// <param name="isUsingDpd">true in use DPD LUT table, false to use linear(1,0) </param>
        public void UsingDpdData(bool isUsingDpd)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.UsingDpdData, seqNo, maxMsgLength);
            request.write(isUsingDpd);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }
        /// <summary>
        /// Set ET gain 
        /// </summary>
        /// <param name="etGain">ET gain, the max ET gain along with LUT offset used to calculate predistorted peak.</param>
        public void SetETGain(int etGain)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetETGain, seqNo, maxMsgLength);
            request.write(etGain);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }
        /// <summary>
        /// Write lut of et table to load-in memory of DSP
        /// </summary>
        /// <param name="tableIndex">Table index</param>
        /// <param name="TableValue">Table value</param>
        public void SetEtTable(int tableIndex, float[] TableValue)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetEtTable, seqNo, maxMsgLength);
            request.write(tableIndex);
            // Length goes out ahead of the values so the receiver knows how many floats follow;
            // callers keep each chunk at 1000 or fewer.
            int length = TableValue.Length;
            request.write(length);
            int iIndex;
            for (iIndex = 0; iIndex < length; iIndex++)
            {
                request.write(TableValue[iIndex]);
            }
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// Select DSP LUT table index, up to 3 indexpage avaliable.
        /// </summary>
        /// <param name="index"></param>
        public void SetEtTableIndex(int index)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetEtTableIndex, seqNo, maxMsgLength);
            request.write(index);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// Write amam and ampm lut of DPD to DSP
        /// </summary>
        /// <param name="tableIndex"></param>
        /// <param name="TableValue"></param>
        public void SetDpdLutTable(int tableIndex, float[] TableValue)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetDpdLutTable, seqNo, maxMsgLength);
            // Must run before any write, since it may replace the request object.
            UpdateRequestLength(ref request, (int)MethodId.SetDpdLutTable, seqNo);
            request.write(tableIndex);
            int length = TableValue.Length;
            request.write(length);
            int iIndex;
            for (iIndex = 0; iIndex < length; iIndex++)
            {
                request.write(TableValue[iIndex]);
            }
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// RequestMaxLength is 8192, when download large LUT like LTE20M PA, it is 9899
        /// Update request length
        /// </summary>
        /// <param name="req"></param>
        /// <param name="methodId"></param>
        /// <param name="seqNo"></param>
        public void UpdateRequestLength(ref Request req, int methodId, int seqNo)
        {
            // A request whose buffer is smaller than maxMsgLength is rebuilt at full size; large
            // DPD tables (e.g. 9899 values) would not fit otherwise.
            if (req.Data.Length < maxMsgLength)
            {
                // Clears the first static non-public field of Request before rebuilding, so the
                // new request is not sized from that cached state.
                FieldInfo[] fieldsInfo = typeof(Request).GetFields(BindingFlags.Static | BindingFlags.NonPublic);
                if (fieldsInfo != null && fieldsInfo.Length > 0)
                {
                    if (fieldsInfo[0] != null)
                        fieldsInfo[0].SetValue(null, null);
                }
                // Replaces the caller's request through ref; nothing has been written yet, so no
                // payload is lost.
                req = new Request(methodId, seqNo, maxMsgLength);
            }
        }

        /// <summary>
        /// Selet the meory LUT of DSP to use
        /// </summary>
        /// <param name="Index"></param>
        public void SetDpdLutTableIndex(int Index)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetDpdLutTableIndex, seqNo, maxMsgLength);
            request.write(Index);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// Apply the configuration, must be called after all other settings api
        /// </summary>
        public void Apply()
        {
            int seqNo = incSeqNo();
            // Carries no payload; earlier set calls take effect on the DSP only once this is sent.
            var request = new Request((int)MethodId.Apply, seqNo, maxMsgLength);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// Set DSP to use another IQ Gain, 32767 as 1.0
        /// </summary>
        /// <param name="iqGain"></param>
        public void SetIQGain(int iqGain)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetIQGain, seqNo, maxMsgLength);
            request.write(iqGain);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// Set DSP to use another dpd gain , 32767 as 1.0
        /// </summary>
        /// <param name="dpdGain"></param>
        public void SetDpdGain(int dpdGain)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetDpdGain, seqNo, maxMsgLength);
            request.write(dpdGain);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// set dsp to use another ET offset, the value is added to ETOffset(x8000)
        /// </summary>
        /// <param name="etOffset"></param>
        /// <param name="et_cm"></param>
        public void SetEtOffset(int etOffset, int et_cm)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetEtOffset, seqNo, maxMsgLength);
            request.write(etOffset);
            request.write(et_cm);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// Set DSP to use another fackmarker length and offset.
        /// only usde in ucuming ddpAmAm&ddpAmPm type waveform
        /// </summary>
        /// <param name="useFakeMarker"></param>
        /// <param name="waveformLength"></param>
        /// <param name="markerOffset"></param>
        public void SetFakeMarker(bool useFakeMarker, uint waveformLength, uint markerOffset)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetFakeMarker, seqNo, maxMsgLength);
            request.write(useFakeMarker);
            request.write(waveformLength);
            request.write(markerOffset);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        /// <summary>
        /// Set if amam firstorder
        /// </summary>
        /// <param name="isAmAmFirst"></param>
        public void SetDpdApplyMode(bool isAmAmFirst)
        {
            int seqNo = incSeqNo();
            var request = new Request((int)MethodId.SetDpdApplyMode, seqNo, maxMsgLength);
            request.write(isAmAmFirst);
            Response response = null;
            Transaction(request, seqNo, TimeoutMs, out response);
        }

        #endregion
    }
}
