/*
 * Checks that PATestAppClient puts each call on the RAPID link as one request with its method id,
 * a sequence number counting up from 1 and its argument words. Its app-name and app-version checks
 * compare the DSP's answers to the built-in requests -1 and -2.
 */
using System;
using Agilent.SS.Application.PATest;
using RAPID_Framework;
using Xunit;

namespace PATest.Tests
{
    public class ClientTests
    {
        [Fact]
        public void ClientPutsEachCallOnTheLinkAndChecksTheDspApp()
        {
            var dsp = new SimulatedDsp("EtDpd2", "1.0");
            var client = new PATestAppClient(dsp);
            Assert.True(client.appNameMatched());
            Assert.True(client.appVersionMatched());

            client.SetFakeMarker(true, 76800, 5);
            client.SetDpdLutTable(99, new[] { 0.5f, -2f });
            client.SetEtOffset(3, -4);
            client.SetEtTableIndex(2);

            DspRequest[] sent = dsp.Requests;
            Assert.Equal(new[] { -1, -2, 12, 6, 11, 5 }, Array.ConvertAll(sent, r => r.MethodId));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Array.ConvertAll(sent, r => r.SeqNo));
            Assert.Equal(new[] { 1, 76800, 5 }, sent[2].Words);
            // A LUT table call sends the table index, the value count and then each float as its
            // raw bit pattern.
            Assert.Equal(new[] { 99, 2, BitConverter.SingleToInt32Bits(0.5f), BitConverter.SingleToInt32Bits(-2f) }, sent[3].Words);
            Assert.Equal(new[] { 3, -4 }, sent[4].Words);
            Assert.Equal(new[] { 2 }, sent[5].Words);

            // A DSP reporting a different name and version fails both checks.
            var other = new PATestAppClient(new SimulatedDsp("EtDpd", "1.1"));
            Assert.False(other.appNameMatched());
            Assert.False(other.appVersionMatched());
        }
    }
}
