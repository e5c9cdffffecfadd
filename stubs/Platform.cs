// Stand-in for the instrument platform (Agilent.SignalSolution.Platform): the DSP link, waveform
// samples, the local signal generator, FPGA registers and the Feldspar filter settings.
using System;
using System.Collections.Generic;

namespace Agilent.SignalSolution.Platform.Common
{
    /// <summary>
    /// The RAPID link to the DSP: one request sent, one reply received.
    /// </summary>
    public interface IRapidConnection
    {
        void Send(byte[] data, int length);
        byte[] Receive(int timeoutMs);
    }

    public enum InputRmsSourceEnum
    {
        SAMPLE_SCALE = 0,
    }

    /// <summary>
    /// One 16-bit signed sample, stored big-endian.
    /// </summary>
    public struct Sample
    {
        public byte HighByte;
        public byte LowByte;

        public short Value
        {
            get { return (short)((HighByte << 8) | LowByte); }
        }
    }

    /// <summary>
    /// Stand-in for the remote link to the local signal generator. No instrument can be reached
    /// from here, so it cannot be opened.
    /// </summary>
    public sealed class SignalGenerator : IDisposable
    {
        private const string NoInstrument = "No signal generator can be reached at ";

        public SignalGenerator(string address)
        {
            throw new InvalidOperationException(NoInstrument + address);
        }

        public void Send(string command)
        {
            throw new InvalidOperationException(NoInstrument);
        }

        public string QuerySelectedFileName()
        {
            throw new InvalidOperationException(NoInstrument);
        }

        public void Local()
        {
            throw new InvalidOperationException(NoInstrument);
        }

        public void Dispose()
        {
        }
    }
}

namespace Agilent.SignalSolution.Platform.Hardware
{
    /// <summary>
    /// Stand-in for the FPGA register file, keyed by register name; every write is kept.
    /// </summary>
    public class Register
    {
        private int m_value;

        public Register(string name)
        {
            Name = name;
            Writes = new List<int>();
        }

        public string Name { get; private set; }
        public List<int> Writes { get; private set; }

        public int Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                Writes.Add(value);
            }
        }
    }

    public class RegisterMapper
    {
        private readonly Dictionary<string, Register> m_registers = new Dictionary<string, Register>();

        protected void Define(string name)
        {
            m_registers.Add(name, new Register(name));
        }

        public Register this[string name]
        {
            get
            {
                Register register;
                if (!m_registers.TryGetValue(name, out register))
                {
                    throw new KeyNotFoundException("Register not defined: " + name);
                }
                return register;
            }
        }
    }

    public class ApplicationDeviceInfo
    {
        public ApplicationDeviceInfo(string name, string[] bitFiles, string[] tsAppFiles)
        {
            Name = name;
            BitFiles = bitFiles;
            TsAppFiles = tsAppFiles;
        }

        public string Name { get; private set; }
        public string[] BitFiles { get; private set; }
        public string[] TsAppFiles { get; private set; }
    }
}

namespace Agilent.SignalSolution.Platform.Hardware.Feldspar
{
    public enum PmodFilter
    {
        FIR = 0,
    }

    public enum ChannelOptimizeType
    {
        I_Q = 0,
    }

    public enum FilterStageType
    {
        Bypass = 0,
    }

    /// <summary>
    /// The input and output filter stages of the Feldspar FPGA.
    /// </summary>
    public class FeldsparSettings
    {
        private const int MaxStages = 4;

        public int numInputFilters;
        public int numOutputFilters;
        public bool inputFilterUsed;
        public bool outputFilterUsed;
        public PmodFilter[] inputPmodFilterTypes = new PmodFilter[MaxStages];
        public PmodFilter[] outputPmodFilterTypes = new PmodFilter[MaxStages];
        public int[] inputFilterFactors = new int[MaxStages];
        public int[] outputFilterFactors = new int[MaxStages];
        public ChannelOptimizeType[] inputFilterChannels = new ChannelOptimizeType[MaxStages];
        public ChannelOptimizeType[] outputFilterChannels = new ChannelOptimizeType[MaxStages];
        public int[] inputFilterOsrs = new int[MaxStages];
        public int[] outputFilterOsrs = new int[MaxStages];
        public FilterStageType[] inputFilterTypes = new FilterStageType[MaxStages];
        public FilterStageType[] outputFilterTypes = new FilterStageType[MaxStages];
    }
}
