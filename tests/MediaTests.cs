/*
 * Exercises the question editor's media and sound commands from start to end. Edit builds a fresh
 * main window and quiz, inserts a new group at index 0, and makes a question of the requested type
 * current. It then installs a new EditQuestionForm as the current form in Form view. File dialogs,
 * message boxes and the movie, recorder and sound-editor dialogs are answered in advance through
 * Behind; the named command is then executed, and the question's shapes, layout mode, undo history
 * and command visibility are checked. CloseEditor clears MainFormBase.Current after each test so
 * the next Edit's window becomes current.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Video = Zaldaren.Design.Shapes.Controls.Video;
using Control = System.Windows.Forms.Control;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Commands;
using Zaldaren.Quizmaker.Forms;
using Zaldaren.Quizmaker.Project;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Tests
{
    /// <summary>Media on a question: the editor's media and sound commands, kept in the quiz file.</summary>
    public class MediaTests
    {
        /// <summary>
        /// One folder shared by every test; Write creates it on demand and nothing here deletes it,
        /// so a file written with the same name replaces the earlier one.
        /// </summary>
        private static readonly string dir = Path.Combine(Path.GetTempPath(), "media-tests");

        /// <summary>
        /// Registers a Behind handler that fires for any form of type T and passes it on cast to T,
        /// so a dialog is matched by its type rather than by its name.
        /// </summary>
        private static void When<T>(Action<T> action) where T : Form
        {
            Behind.When(delegate (Form f) { return f is T; }, delegate (Form f) { action((T)f); });
        }

        /// <summary>
        /// Creates dir if needed, writes the bytes under the given name and returns the full path
        /// for a file dialog to be answered with.
        /// </summary>
        private static string Write(string name, byte[] data)
        {
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// Saves a blank bitmap of the given pixel size as PNG bytes and writes them out; the size
        /// decides how the picture is placed, as 40 by 30 against 1600 by 1200 shows below.
        /// </summary>
        private static string Png(string name, int width, int height)
        {
            using (Bitmap b = new Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                b.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return Write(name, stream.ToArray());
            }
        }

        /// <summary>A new quiz in the main window with the question in the editor, in Form view.</summary>
        private static T Edit<T>() where T : Question
        {
            Behind.Load();
            QMMainForm form = new QMMainForm();
            new ApplicationContextEx(form);
            Assert.That(form.NewProject(), Is.True);
            QuestionGroup group = new QuestionGroup();
            // The new group goes in front, so it is group 0, and the question made in it is the
            // first slide that the save-and-open test reads back.
            Quizmaker.Quiz.Quizproject.QuestionGroups.Insert(0, group);
            // The question is made through a constructor taking the group, so every T used here
            // must have one or Activator throws.
            T q = (T)Activator.CreateInstance(typeof(T), group);
            Quizmaker.CurrentQuestion = q;
            // The editor replaces the main window as MainFormBase.Current until CloseEditor clears
            // it.
            form.EditQuestionForm = new EditQuestionForm();
            MainFormBase.Current = form.EditQuestionForm;
            form.EditQuestionForm.View = Views.FormView;
            return q;
        }

        /// <summary>The editor is let go again, so the next main window made is the current form.</summary>
        [TearDown]
        public void CloseEditor()
        {
            MainFormBase.Current = null;
        }

        /// <summary>
        /// Returns the first shape that fills the media slot but is not itself a Placeholder, or
        /// null when the question has no media.
        /// </summary>
        private static Shape Media(Question q)
        {
            foreach (Shape s in q.Shapes)
                if (!(s is Placeholder) && s.PlaceholderType == PlaceholderType.Media)
                    return s;
            return null;
        }

        /// <summary>
        /// Update runs first so that Visible reflects the current question rather than a state left
        /// from an earlier command.
        /// </summary>
        private static bool Shows(string command)
        {
            Command.GetCommand(command).Update();
            return Command.GetCommand(command).Visible;
        }

        [Test]
        public void APictureIsAddedChangedAndRemovedThroughTheMediaMenu()
        {
            Question q = Edit<MultipleChoiceQuestion>();
            // The dialog answer is queued before Execute, because the command opens the file
            // dialog itself.
            Behind.AnswerFileDialog(Png("small.png", 40, 30), "Open");
            Command.GetCommand("DecisionAddPicture").Execute();

            Picture picture = (Picture)Media(q);
            Assert.That(picture.Asset.FileName, Is.EqualTo("small.png"));
            Assert.That(q.LayoutMode, Is.EqualTo(QuestionLayoutMode.Media));
            // A 40 by 30 picture is placed at its own size: not zoomed, width 40.
            Assert.That(picture.Zoom, Is.False);
            Assert.That(picture.Width, Is.EqualTo(40));
            Assert.That(Shows("DecisionRemoveMedia") && Shows("DecisionMediaThumbnail"), Is.True);

            // With a picture, the same command changes it; a larger one is zoomed into the media area.
            Behind.AnswerFileDialog(Png("large.png", 1600, 1200), "Open");
            Command.GetCommand("DecisionAddPicture").Execute();
            // It is the same shape object with a new asset, so the picture is changed in place
            // rather than replaced.
            Assert.That(Media(q), Is.SameAs(picture));
            Assert.That(picture.Asset.FileName, Is.EqualTo("large.png"));
            Assert.That(picture.Zoom, Is.True);
            // A zoomed picture takes its placeholder's location.
            Assert.That(picture.Location, Is.EqualTo(picture.Placeholder.Location));

            // Removing the media returns the layout to Normal and hides the remove command; one
            // Undo brings back both the media and the Media layout.
            Command.GetCommand("DecisionRemoveMedia").Execute();
            Assert.That(q.Shapes, Has.No.Member(picture));
            Assert.That(q.LayoutMode, Is.EqualTo(QuestionLayoutMode.Normal));
            Assert.That(Shows("DecisionRemoveMedia"), Is.False);

            Quizmaker.Quiz.History.Undo();
            Assert.That(Media(q), Is.Not.Null);
            Assert.That(q.LayoutMode, Is.EqualTo(QuestionLayoutMode.Media));
        }

        [Test]
        public void AFileOfTheWrongKindIsRefusedWithAMessage()
        {
            Question q = Edit<MultipleChoiceQuestion>();
            // The file has a .png name but bytes the picture loader refuses; the message box is
            // answered with OK, and message returns the text it showed.
            Behind.AnswerFileDialog(Write("notes.png", new byte[] { 65, 66, 67 }), "Open");
            Func<string> message = Behind.AnswerMessage(DialogResult.OK);
            int shapes = q.Shapes.Count;
            Command.GetCommand("DecisionAddPicture").Execute();

            Assert.That(message(), Is.EqualTo("The file \"notes.png\" is not a picture that can be inserted."));
            // Nothing changes on refusal: shape count, asset files and layout mode stay as they
            // were.
            Assert.That(q.Shapes.Count, Is.EqualTo(shapes));
            Assert.That(Quizmaker.Quiz.Assets.Files, Is.Empty);
            Assert.That(q.LayoutMode, Is.EqualTo(QuestionLayoutMode.Normal));
        }

        [Test]
        public void MoviesAndSoundAreKeptInTheQuizFileAcrossSaveAndOpen()
        {
            Question q = Edit<MultipleChoiceQuestion>();
            // Two small byte arrays are written under movie file names, and the second is compared
            // byte for byte after reopening.
            byte[] flv = { (byte)'F', (byte)'L', (byte)'V', 1, 5, 0, 0, 0, 9 };
            byte[] swf = { (byte)'F', (byte)'W', (byte)'S', 9, 30, 0, 0, 0 };
            Behind.AnswerFileDialog(Write("clip.flv", flv), "Open");
            Command.GetCommand("DecisionAddFLV").Execute();
            // DecisionAddFLV puts a Video shape in the media slot.
            Assert.That(Media(q).GetType(), Is.EqualTo(typeof(Video)));

            // A Flash file takes the video's place; its options are set on the way in.
            When<MovieOptions>(delegate (MovieOptions d)
            {
                // The loop option is ticked by finding a check box whose text contains "Loop";
                // after reopening, both Loop and AutoStart are asserted set.
                foreach (Control c in d.Controls)
                    if (c is CheckBox && c.Text.Contains("Loop"))
                        ((CheckBox)c).Checked = true;
                d.DialogResult = DialogResult.OK;
            });
            Behind.AnswerFileDialog(Write("movie.swf", swf), "Open");
            Command.GetCommand("DecisionAddFlash").Execute();
            Assert.That(Media(q), Is.TypeOf<SWF>());

            // A recording is started and stopped so that StopRecording's bytes can be written as a
            // wav file and inserted from file like any other sound.
            Zaldaren.Devices.SoundDevice.StartRecording();
            Behind.AnswerFileDialog(Write("voice.wav", Zaldaren.Devices.SoundDevice.StopRecording()), "Open");
            Command.GetCommand("DecisionSoundFromFile").Execute();
            Assert.That(BaseMediaCommand.GetCurrentSound(), Is.Not.Null);

            string path = Path.Combine(dir, "media.quiz");
            // Save is given the path directly, and OpenProject loads the quiz back from it; true
            // means the load succeeded.
            Command.GetCommand("Save").Execute(path);
            Assert.That(((QMMainForm)Quizmaker.MainForm).OpenProject(path), Is.True);

            // Group 0, slide 0 is the question Edit made, because Edit inserted its group at the
            // front.
            Question opened = (Question)Quizmaker.Quiz.Quizproject.QuestionGroups[0].Slides[0];
            // The reopened question is made current before its sound is read through
            // GetCurrentSound, which takes no question.
            Quizmaker.CurrentQuestion = opened;
            SWF movie = (SWF)Media(opened);
            // The Flash file replaced the video, and its bytes survive the save and open.
            Assert.That(movie.Asset.GetBuffer(), Is.EqualTo(swf));
            Assert.That(movie.Loop && movie.AutoStart, Is.True);
            Sound sound = BaseMediaCommand.GetCurrentSound();
            Assert.That(sound.Asset.FileName, Is.EqualTo("voice.wav"));
            Assert.That(sound.Asset.GetBuffer(), Is.EqualTo(File.ReadAllBytes(Path.Combine(dir, "voice.wav"))));
            Assert.That(opened.LayoutMode, Is.EqualTo(QuestionLayoutMode.Media));

            Command.GetCommand("DecisionRemoveSound").Execute();
            Assert.That(BaseMediaCommand.GetCurrentSound(), Is.Null);
        }

        [Test]
        public void ARecordedSoundPlaysUntilStoppedAndIsRemoved()
        {
            Edit<MultipleChoiceQuestion>();
            // The recorder's Toggle is called twice before the dialog closes with OK; the sound it
            // leaves is named Recording.wav.
            When<SoundRecorder>(delegate (SoundRecorder d)
            {
                d.Toggle();
                d.Toggle();
                d.DialogResult = DialogResult.OK;
            });
            Behind.Run("DecisionRecordSound");

            Sound sound = BaseMediaCommand.GetCurrentSound();
            Assert.That(sound.Asset.FileName, Is.EqualTo("Recording.wav"));
            // Once a sound exists, the record command hides while play and edit show.
            Assert.That(Shows("DecisionRecordSound"), Is.False);
            Assert.That(Shows("DecisionPlaySound") && Shows("DecisionEditSound"), Is.True);

            // Play toggles: the first Execute starts playback and changes the command to its stop
            // text, and the second stops it.
            Command.GetCommand("DecisionPlaySound").Execute();
            Assert.That(sound.IsPlaying, Is.True);
            Assert.That(Command.GetCommand("DecisionPlaySound").Text, Is.EqualTo("Sto&p Sound"));
            Command.GetCommand("DecisionPlaySound").Execute();
            Assert.That(sound.IsPlaying, Is.False);

            // The sound editor's Delete removes the sound from the question.
            When<SoundEditor>(delegate (SoundEditor d)
            {
                // The delete button is found by its text, including the ampersand of its access
                // key.
                foreach (Control c in d.Controls)
                    if (c is Button && c.Text == "&Delete Sound")
                        ((Button)c).PerformClick();
            });
            Command.GetCommand("DecisionEditSound").Execute();
            Assert.That(BaseMediaCommand.GetCurrentSound(), Is.Null);
            // The Sound menu follows the removal, which is one undo step; so does Remove Sound's.
            Assert.That(Command.GetCommand("DecisionRecordSound").Visible && !Command.GetCommand("DecisionPlaySound").Visible, Is.True);
            Quizmaker.Quiz.History.Undo();
            Assert.That(BaseMediaCommand.GetCurrentSound(), Is.Not.Null);
            // After the undo, Remove Sound is run and its own undo checked the same way.
            Command.GetCommand("DecisionRemoveSound").Execute();
            Assert.That(Command.GetCommand("DecisionSoundFromFile").Visible && !Command.GetCommand("DecisionEditSound").Visible, Is.True);
            Quizmaker.Quiz.History.Undo();
            Assert.That(BaseMediaCommand.GetCurrentSound(), Is.Not.Null);
        }

        [Test]
        public void TheHotspotPictureIsReplacedAndScaledIntoTheQuestion()
        {
            HotspotQuestion q = Edit<HotspotQuestion>();
            Hotspot hotspot = (Hotspot)q.Decision;
            // A 2000 by 1000 picture gives a 2:1 ratio, which scaling must keep within 0.01 while
            // bringing the width inside the hotspot.
            Behind.AnswerFileDialog(Png("map.png", 2000, 1000), "Open");
            Behind.Run("HotspotChangeImage");
            Picture first = hotspot.Picture;
            Assert.That(first, Is.TypeOf<Zaldaren.Design.Shapes.Controls.HotspotPicture>());

            Behind.Run("HotspotScaleImage");
            Assert.That(first.Width, Is.LessThanOrEqualTo(hotspot.Width));
            Assert.That(first.Width / first.Height, Is.EqualTo(2).Within(0.01));

            // Changing the image again replaces the picture shape: the new one carries the new
            // file, and the first is gone from the question's shapes.
            Behind.AnswerFileDialog(Png("plan.png", 300, 200), "Open");
            Command.GetCommand("HotspotChangeImage").Execute();
            Assert.That(hotspot.Picture.Asset.FileName, Is.EqualTo("plan.png"));
            Assert.That(q.Shapes, Has.No.Member(first));
        }
    }
}
