using System.Reflection;

// The program's name, shown in the main window's caption and message boxes.
[assembly: AssemblyProduct("Quizmaker")]
[assembly: AssemblyTitle("Quizmaker")]

// The version automation reports and the themes are made for.
[assembly: AssemblyVersion("3.0.0.0")]
