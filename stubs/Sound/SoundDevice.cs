// Stands in for the sound device: the machine's microphone and speakers, reached on Windows
// through the wave audio API, which is not part of the program. Recording gives silence of the
// recorded length as a WAV file; playing waits for the length of the sound without a sound.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Zaldaren.Devices
{
    /// <summary>
    /// Stand-in for recording from the microphone and playing to the speakers.
    /// </summary>
    public static class SoundDevice
    {
        private const int Rate = 8000;
        private static DateTime recordStart = DateTime.MinValue;

        public static bool IsRecording
        {
            get { return recordStart != DateTime.MinValue; }
        }

        public static void StartRecording()
        {
            recordStart = DateTime.Now;
        }

        /// <summary>Ends the recording and returns it as a WAV file (8 kHz, 8 bit, mono).</summary>
        public static byte[] StopRecording()
        {
            int samples = (int)Math.Min(Rate * (DateTime.Now - recordStart).TotalSeconds, Rate * 600);
            recordStart = DateTime.MinValue;
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            w.Write(36 + samples);
            w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(Rate);
            w.Write(Rate);
            w.Write((short)1);
            w.Write((short)8);
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(samples);
            for (int i = 0; i < samples; i++)
                w.Write((byte)0x80);
            w.Flush();
            return stream.ToArray();
        }

        /// <summary>Length of a WAV file in seconds; 0 for other sounds.</summary>
        public static double GetDuration(byte[] sound)
        {
            if (sound == null || sound.Length < 44 || Encoding.ASCII.GetString(sound, 0, 4) != "RIFF")
                return 0;
            int byteRate = BitConverter.ToInt32(sound, 28);
            return byteRate > 0 ? (sound.Length - 44) / (double)byteRate : 0;
        }

        /// <summary>"Plays" the sound: returns after its length, or at once when stop is set.</summary>
        public static void Play(byte[] sound, WaitHandle stop)
        {
            stop.WaitOne(TimeSpan.FromSeconds(GetDuration(sound)));
        }
    }
}
