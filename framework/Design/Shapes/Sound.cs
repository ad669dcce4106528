using System;
using System.Runtime.Serialization;
using System.Threading;
using Zaldaren.Devices;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A sound on a slide, kept as an asset of the project; it plays with the slide.
    /// </summary>
    [Serializable]
    public class Sound : Shape
    {
        [NonSerialized]
        private Thread player;
        [NonSerialized]
        private ManualResetEvent stopPlaying;

        /// <summary>Raised when playing ends, on its own or by Stop.</summary>
        public event EventHandler Stopped;

        public Sound(Slide slide)
            : base(slide)
        {
            SetBounds(new System.Drawing.RectangleF(Left, Top, 32, 32));
        }

        /// <summary>A sound of the given file, added to the project's assets.</summary>
        public Sound(Slide slide, string path)
            : this(slide)
        {
            if (Assets != null)
                Asset = Assets.CreateAsset(path);
        }

        public override bool IsNonVisual
        {
            get { return true; }
        }

        public bool IsPlaying
        {
            get { return player != null; }
        }

        /// <summary>Plays the sound's asset on the sound device in the background.</summary>
        public void Play()
        {
            Asset asset = Asset;
            if (IsPlaying || asset == null || asset.GetBuffer() == null)
                return;
            byte[] buffer = asset.GetBuffer();
            ManualResetEvent stop = new ManualResetEvent(false);
            SynchronizationContext ui = SynchronizationContext.Current;
            Thread thread = null;
            // The end is told on the thread that started playing, where the commands live.
            thread = new Thread(delegate ()
            {
                SoundDevice.Play(buffer, stop);
                SendOrPostCallback ended = delegate { if (player == thread) OnStopped(); };
                if (ui != null)
                    ui.Post(ended, null);
                else
                    ended(null);
            });
            stopPlaying = stop;
            player = thread;
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            if (stopPlaying != null)
                stopPlaying.Set();
            OnStopped();
        }

        private void OnStopped()
        {
            if (player == null)
                return;
            player = null;
            if (Stopped != null)
                Stopped(this, EventArgs.Empty);
        }

        /// <summary>Opens the sound editor; deleted tells whether the user deleted the sound there.</summary>
        public void Edit(out bool deleted)
        {
            deleted = UI.SoundEditor.Show(this);
        }

        protected Sound(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
