using System.Reflection;

// The program's name, shown in the main window's caption and message boxes.
[assembly: AssemblyProduct("Quizmaker")]
[assembly: AssemblyTitle("Quizmaker")]
