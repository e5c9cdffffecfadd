// Stand-in for the RAPID messaging framework to the DSP, and for the DSP itself (SimulatedDsp):
// requests are 32-bit little-endian words, a header of method id, sequence number and payload
// length in bytes, then the payload.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Agilent.SignalSolution.Platform.Common;

namespace RAPID_Framework
{
    public class Request
    {
        internal const int HeaderLength = 12;

        public Request(int methodId, int seqNo, int maxLength)
        {
            Data = new byte[maxLength];
            Put(0, methodId);
            Put(4, seqNo);
            Length = HeaderLength;
        }

        public byte[] Data { get; private set; }
        public int Length { get; private set; }

        public void write(bool value)
        {
            write(value ? 1 : 0);
        }

        public void write(uint value)
        {
            write((int)value);
        }

        public void write(float value)
        {
            write(BitConverter.SingleToInt32Bits(value));
        }

        public void write(int value)
        {
            Put(Length, value);
            Length += 4;
            Put(8, Length - HeaderLength);
        }

        private void Put(int offset, int value)
        {
            BinaryPrimitives.WriteInt32LittleEndian(Data.AsSpan(offset), value);
        }
    }

    /// <summary>
    /// A reply: the same header as a request, then the payload bytes.
    /// </summary>
    public class Response
    {
        public Response(byte[] data)
        {
            MethodId = BinaryPrimitives.ReadInt32LittleEndian(data);
            SeqNo = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(4));
            Payload = data.AsSpan(Request.HeaderLength, BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(8))).ToArray();
        }

        public int MethodId { get; private set; }
        public int SeqNo { get; private set; }
        public byte[] Payload { get; private set; }
    }

    public class Client
    {
        internal const int GetAppNameId = -1;
        internal const int GetAppVersionId = -2;
        private readonly IRapidConnection m_connection;
        private int m_seqNo;

        public Client(IRapidConnection connection)
        {
            m_connection = connection;
            TimeoutMs = 1000;
        }

        public int TimeoutMs { get; set; }

        protected int incSeqNo()
        {
            return Interlocked.Increment(ref m_seqNo);
        }

        /// <summary>
        /// Sends the request and reads its reply; true when the reply answers this sequence number.
        /// </summary>
        protected bool Transaction(Request request, int seqNo, int timeoutMs, out Response response)
        {
            lock (m_connection)
            {
                m_connection.Send(request.Data, request.Length);
                byte[] reply = m_connection.Receive(timeoutMs);
                response = reply == null ? null : new Response(reply);
            }
            return response != null && response.SeqNo == seqNo;
        }

        protected string GetAppName()
        {
            return QueryText(GetAppNameId);
        }

        protected string GetAppVersion()
        {
            return QueryText(GetAppVersionId);
        }

        private string QueryText(int methodId)
        {
            int seqNo = incSeqNo();
            Response response;
            if (!Transaction(new Request(methodId, seqNo, Request.HeaderLength), seqNo, TimeoutMs, out response))
            {
                return null;
            }
            return Encoding.UTF8.GetString(response.Payload);
        }
    }

    /// <summary>
    /// One request as the DSP decoded it.
    /// </summary>
    public class DspRequest
    {
        public DspRequest(int methodId, int seqNo, int[] words)
        {
            MethodId = methodId;
            SeqNo = seqNo;
            Words = words;
        }

        public int MethodId { get; private set; }
        public int SeqNo { get; private set; }
        public int[] Words { get; private set; }

        public float Float(int index)
        {
            return BitConverter.Int32BitsToSingle(Words[index]);
        }
    }

    /// <summary>
    /// Stand-in for the DSP at the far end of the link: decodes and keeps every request and
    /// answers each one; the built-in requests -1 and -2 are answered with the application name
    /// and version it runs.
    /// </summary>
    public class SimulatedDsp : IRapidConnection
    {
        private readonly string m_appName;
        private readonly string m_appVersion;
        private readonly List<DspRequest> m_requests = new List<DspRequest>();
        private byte[] m_reply;

        public SimulatedDsp(string appName, string appVersion)
        {
            m_appName = appName;
            m_appVersion = appVersion;
        }

        public DspRequest[] Requests
        {
            get
            {
                lock (m_requests)
                {
                    return m_requests.ToArray();
                }
            }
        }

        public void Send(byte[] data, int length)
        {
            int methodId = BinaryPrimitives.ReadInt32LittleEndian(data);
            int seqNo = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(4));
            int[] words = new int[BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(8)) / 4];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Request.HeaderLength + 4 * i));
            }
            string text = methodId == Client.GetAppNameId ? m_appName : methodId == Client.GetAppVersionId ? m_appVersion : string.Empty;
            byte[] payload = Encoding.UTF8.GetBytes(text);
            byte[] reply = new byte[Request.HeaderLength + payload.Length];
            BinaryPrimitives.WriteInt32LittleEndian(reply, methodId);
            BinaryPrimitives.WriteInt32LittleEndian(reply.AsSpan(4), seqNo);
            BinaryPrimitives.WriteInt32LittleEndian(reply.AsSpan(8), payload.Length);
            payload.CopyTo(reply, Request.HeaderLength);
            lock (m_requests)
            {
                m_requests.Add(new DspRequest(methodId, seqNo, words));
                m_reply = reply;
            }
        }

        public byte[] Receive(int timeoutMs)
        {
            lock (m_requests)
            {
                byte[] reply = m_reply;
                m_reply = null;
                return reply;
            }
        }
    }
}
