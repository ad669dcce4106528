using System;
using System.IO;
using Zaldaren.Quizmaker.Runtime.Remoting;

namespace AutomationClient
{
    /// <summary>
    /// An example that plays the program driving Quizmaker (there is no COM here): it creates the
    /// automation server and calls each of its IServer methods, in a folder given as the argument.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : "automation-client");
            Directory.CreateDirectory(folder);
            // The server loads the program in its own domain, where Host.Load's registration check
            // refuses a copy that is not registered: then the server is not made.
            qmAutomation server;
            try
            {
                server = new qmAutomation();
            }
            catch (Exception e)
            {
                Console.WriteLine("The server refused: {0}", (e.InnerException ?? e).Message);
                return 1;
            }
            using (server)
            {
                int product, major, minor, revision, build;
                server.GetVersion(out product, out major, out minor, out revision, out build);
                Console.WriteLine("GetVersion: product {0}, version {1}.{2}.{3}.{4}", product, major, minor, build, revision);
                Console.WriteLine("IsCompatible, same version: {0}", server.IsCompatible(product, major, minor, revision, build));
                Console.WriteLine("IsCompatible, next major version: {0}", server.IsCompatible(product, major + 1, 0, 0, 0));

                // Shows the new-quiz dialog, saves the quiz in the folder and starts the editor on it.
                string fileName = folder, props = string.Empty;
                bool made = server.NewProject(0, 1, ref fileName, ref props);
                Console.WriteLine("NewProject: {0} {1}", made, fileName);
                if (!made)
                    return 1;

                string text = Path.Combine(folder, "notes.txt");
                File.WriteAllText(text, "Not a quiz.");
                Console.WriteLine("IsValid, the quiz: {0}", server.IsValid(fileName));
                Console.WriteLine("IsValid, a text file: {0}", server.IsValid(text));

                string output = Path.Combine(Path.Combine(folder, "published"), "quiz.xml");
                props = string.Empty;
                bool generated = server.Generate(ref fileName, ref output, ref props);
                Console.WriteLine("Generate: {0} {1} (exists: {2}), props {3}", generated, output, File.Exists(output), props);

                // Starts the editor on the quiz; the editor stops at the registration check too.
                Console.WriteLine("EditProject: {0}", server.EditProject(0, 1, ref fileName, ref props));
            }
            return 0;
        }
    }
}
