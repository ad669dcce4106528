using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using NUnit.Framework;
using Zaldaren.Design;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Runtime.Remoting;
using Zaldaren.Quizmaker.Shared;
using Zaldaren.Text;

namespace Zaldaren.Quizmaker.Tests
{
    /// <summary>
    /// Automation through qmAutomation's IServer calls and Host's dispatch. The server's
    /// constructor would load the program in a new domain through Host.Load and its registration
    /// check, so here the server and its Host are made without their constructors, behind the check.
    /// </summary>
    public class AutomationTests
    {
        private string folder;
        private string quizFile;
        private qmAutomation server;

        [SetUp]
        public void SaveQuiz()
        {
            Behind.Load();
            Workspace.Settings = new QMSettings();
            folder = Path.Combine(Path.GetTempPath(), "automationtests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            quizFile = Path.Combine(folder, "Sky Quiz" + Workspace.DefaultExt);
            ProjectFile.Current = new Quiz();
            Assert.That(ProjectFile.Current.Create(), Is.True);
            Quizmaker.Quiz.Quizproject.Properties.Title = "Sky Quiz";
            Quizmaker.Quiz.SaveToFile(quizFile);
            ProjectFile.Current.Dispose();
            ProjectFile.Current = null;
            server = (qmAutomation)FormatterServices.GetUninitializedObject(typeof(qmAutomation));
            typeof(qmAutomation).GetField("_auto", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(server, FormatterServices.GetUninitializedObject(typeof(Host)));
        }

        [TearDown]
        public void Remove()
        {
            Directory.Delete(folder, true);
        }

        [Test]
        public void IsValidAcceptsOnlyAnExistingQuizFile()
        {
            string text = Path.Combine(folder, "notes.txt");
            File.WriteAllText(text, "Not a quiz.");
            Assert.That(server.IsValid(quizFile), Is.True);
            Assert.That(server.IsValid(text), Is.False);
            File.Move(text, Path.Combine(folder, "notes" + Workspace.DefaultExt));
            Assert.That(server.IsValid(Path.Combine(folder, "notes" + Workspace.DefaultExt)), Is.False, "a text file named like a quiz");
            Assert.That(server.IsValid(Path.Combine(folder, "gone" + Workspace.DefaultExt)), Is.False);
        }

        [Test]
        public void GeneratePublishesTheQuizToTheGivenPath()
        {
            string output = Path.Combine(Path.Combine(folder, "out"), "quiz.xml");
            string props = string.Empty;
            Assert.That(server.Generate(ref quizFile, ref output, ref props), Is.True);
            Assert.That(File.ReadAllText(output), Does.Contain("<Content Title=\"Sky Quiz\""));
            Assert.That(File.Exists(Path.Combine(Path.Combine(folder, "out"), "index.html")), Is.True);
            Assert.That(Base64.Decode(props), Does.Contain("title=Sky%20Quiz\n").And.Contain("pass_action=close\n"));
            Assert.That(ProjectFile.Current, Is.Null);
        }

        [Test]
        public void GenerateFailsWithoutAMessageForAMissingFileOrOneThatIsNoQuiz()
        {
            string output = Path.Combine(folder, "quiz.xml"), props = string.Empty;
            string missing = Path.Combine(folder, "gone" + Workspace.DefaultExt);
            Assert.That(server.Generate(ref missing, ref output, ref props), Is.False);
            Assert.That(File.Exists(output), Is.False);

            string text = Path.Combine(folder, "notes" + Workspace.DefaultExt);
            File.WriteAllText(text, "Not a quiz.");
            string shown = null;
            using (Behind.When(delegate(System.Windows.Forms.Form f) { return true; }, delegate(System.Windows.Forms.Form f) { shown = f.Text; f.Close(); }))
                Assert.That(server.Generate(ref text, ref output, ref props), Is.False);
            Assert.That(shown, Is.Null, "no window waits for someone to close it");
        }

        [Test]
        public void IsCompatibleNeedsTheSameProductAndMajorVersion()
        {
            int product, major, minor, revision, build;
            server.GetVersion(out product, out major, out minor, out revision, out build);
            Assert.That(new[] { product, major }, Is.EqualTo(new[] { 1, 3 }));
            Assert.That(server.IsCompatible(product, major, minor + 1, 0, 0), Is.True);
            Assert.That(server.IsCompatible(product, major + 1, minor, revision, build), Is.False);
            Assert.That(server.IsCompatible(0, major, minor, revision, build), Is.False);
        }
    }
}
