using System;
using System.Collections.Generic;
using System.IO;
using Agilent.BasebandStudio.N5120;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agilent.BasebandStudio.N5120.Tests
{
    static class Helpers
    {
        public static string TempFile(string extension)
        {
            // A GUID in each name keeps the files of separate tests apart. Only the path is built
            // here; no file is created.
            return Path.Combine(Path.GetTempPath(), "n5120-" + Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>A Bin waveform: little-endian int16 I,Q pairs.</summary>
        public static string BinWaveform(params short[] iq)
        {
            string file = TempFile(".bin");
            // BinaryWriter writes each short as two little-endian bytes, so every I,Q pair takes 4
            // bytes.
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
                foreach (short s in iq)
                    w.Write(s);
            return file;
        }

        public static short[] ReadBin(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            short[] s = new short[bytes.Length / 2];
            // BlockCopy uses the host's byte order, which matches BinWaveform on little-endian
            // machines.
            Buffer.BlockCopy(bytes, 0, s, 0, bytes.Length);
            return s;
        }

        public static List<MessageReportedEventArgs> Messages(RETest test)
        {
            List<MessageReportedEventArgs> messages = new List<MessageReportedEventArgs>();
            // Only messages posted after this call are collected.
            test.MessageReported += (sender, e) => messages.Add(e);
            return messages;
        }
    }
}
