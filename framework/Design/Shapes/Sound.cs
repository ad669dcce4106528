using System;
using System.IO;
using System.Media;
using System.Runtime.Serialization;
using System.Threading;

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

        /// <summary>Plays the sound's asset in the background.</summary>
        public void Play()
        {
            Asset asset = Asset;
            if (IsPlaying || asset == null || asset.GetBuffer() == null)
                return;
            byte[] buffer = asset.GetBuffer();
            player = new Thread(delegate ()
            {
                try
                {
                    using (SoundPlayer sp = new SoundPlayer(new MemoryStream(buffer)))
                        sp.PlaySync();
                }
                catch (Exception)
                {
                    // a sound the device cannot play ends at once
                }
                finally
                {
                    OnStopped();
                }
            });
            player.IsBackground = true;
            player.Start();
        }

        public void Stop()
        {
            Thread t = player;
            if (t == null)
                return;
            t.Abort();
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
            // PENDING(job 10): the sound editor dialog.
            deleted = false;
        }

        protected Sound(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
