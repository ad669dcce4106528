/*
 * Carries a finished thumbnail and the caller's state object to a ThumbnailReadyCallback. Both
 * values are set once in the constructor and only read after that.
 */
using System;
using System.Drawing;

namespace Zaldaren.Design
{
    /// <summary>
    /// Receives the event data once the thumbnail is ready.
    /// </summary>
    public delegate void ThumbnailReadyCallback(ThumbnailReadyEventArgs e);

    /// <summary>A slide's thumbnail asked for with Slide.GetThumbnailAsync is ready.</summary>
    public class ThumbnailReadyEventArgs : EventArgs
    {
        private readonly Image thumbnail;
        private readonly object asyncState;

        public ThumbnailReadyEventArgs(Image thumbnail, object asyncState)
        {
            this.thumbnail = thumbnail;
            this.asyncState = asyncState;
        }

        public Image Thumbnail
        {
            get { return thumbnail; }
        }

        /// <summary>The state passed to GetThumbnailAsync.</summary>
        public object AsyncState
        {
            get { return asyncState; }
        }
    }
}
