/*
 * Shows a modal dialog that records from the sound device. The Record button toggles recording, a
 * 200 ms timer shows the elapsed time, and stopping stores the device's data and shows its real
 * duration. OK is enabled only while a finished recording exists. Record returns that data on OK
 * and null otherwise, and closing the dialog mid-recording stops the device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Devices;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// Records a sound on the sound device: Record starts, Stop ends, OK keeps the recording.
    /// </summary>
    public class SoundRecorder : BaseDialogForm
    {
        private readonly Button recordButton = new Button();
        private readonly Label timeLabel = new Label();
        private readonly Timer timer = new Timer();
        /// <summary>
        /// The wall-clock start of the current recording. The timer's label counts from it.
        /// </summary>
        private DateTime start;
        /// <summary>
        /// The last stopped recording. It is null until Stop is clicked once, and each new
        /// recording replaces it on stop.
        /// </summary>
        private byte[] data;

        private SoundRecorder()
        {
            Text = Title = "Record Sound";
            Content = "Click Record and speak; click Stop when you are done.";
            ClientSize = new Size(360, 170);
            recordButton.Text = "&Record";
            recordButton.Bounds = new Rectangle(12, informationPanel.Bottom + 16, 90, 26);
            recordButton.Click += delegate { Toggle(); };
            timeLabel.Bounds = new Rectangle(112, informationPanel.Bottom + 20, 200, 20);
            timeLabel.Text = "0.0 s";
            timer.Interval = 200;
            // Shows the wall-clock time since start, for example "1.2 s" after 1.24 seconds. The
            // label is only approximate until the stop shows the data's own duration.
            timer.Tick += delegate { timeLabel.Text = string.Format("{0:0.0} s", (DateTime.Now - start).TotalSeconds); };
            // OK stays disabled until a recording has been stopped, so the dialog cannot return
            // empty data.
            okButton.Enabled = false;
            Controls.Add(recordButton);
            Controls.Add(timeLabel);
        }

        /// <summary>Starts recording, or stops it and keeps what was recorded.</summary>
        public void Toggle()
        {
            if (SoundDevice.IsRecording)
            {
                timer.Stop();
                data = SoundDevice.StopRecording();
                // After stopping, the label shows the duration measured from the recorded data
                // rather than the clock.
                timeLabel.Text = string.Format("{0:0.0} s", SoundDevice.GetDuration(data));
                recordButton.Text = "&Record";
            }
            else
            {
                start = DateTime.Now;
                SoundDevice.StartRecording();
                timer.Start();
                recordButton.Text = "&Stop";
            }
            // While recording this is false, even if an earlier take exists, so OK cannot end the
            // dialog mid-recording.
            okButton.Enabled = data != null && !SoundDevice.IsRecording;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Closing during a recording stops the device. That data is discarded rather than kept
            // in data.
            if (SoundDevice.IsRecording)
                SoundDevice.StopRecording();
            timer.Dispose();
            base.OnClosed(e);
        }

        /// <summary>Shows the recorder; returns the recording as a WAV file, or null when cancelled.</summary>
        public static byte[] Record()
        {
            using (SoundRecorder dialog = new SoundRecorder())
                return dialog.ShowDialog() == DialogResult.OK ? dialog.data : null;
        }
    }
}
