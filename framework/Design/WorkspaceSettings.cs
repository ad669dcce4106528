using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Zaldaren.Design
{
    /// <summary>
    /// The program's settings; a program derives its own settings class from this one. They are
    /// kept between runs in a file in the program's folder under the user's application data.
    /// </summary>
    [Serializable]
    public class WorkspaceSettings
    {
        private Size defaultProjectSize = new Size(720, 540);
        private bool ignoreUppercase;
        private bool ignoreNumbers = true;
        private Dictionary<string, string> autoCorrect = new Dictionary<string, string>();

        /// <summary>The slide size of a new project.</summary>
        public Size DefaultProjectSize
        {
            get { return defaultProjectSize; }
            set { defaultProjectSize = value; }
        }

        /// <summary>The spelling check passes words written all in capitals.</summary>
        public bool IgnoreUppercase
        {
            get { return ignoreUppercase; }
            set { ignoreUppercase = value; }
        }

        /// <summary>The spelling check passes words that hold digits.</summary>
        public bool IgnoreNumbers
        {
            get { return ignoreNumbers; }
            set { ignoreNumbers = value; }
        }

        /// <summary>AutoCorrect: a typed word (the key) that text boxes replace with its value when the word ends.</summary>
        public Dictionary<string, string> AutoCorrect
        {
            get { return autoCorrect; }
        }

        private static string FileName
        {
            get { return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zaldaren"), Application.ProductName), "settings.dat"); }
        }

        /// <summary>The settings the last run kept, or new settings of the type when there are none of it.</summary>
        public static WorkspaceSettings Load(Type type)
        {
            try
            {
                using (FileStream stream = File.OpenRead(FileName))
                {
                    WorkspaceSettings settings = new BinaryFormatter().Deserialize(stream) as WorkspaceSettings;
                    if (settings != null && settings.GetType() == type)
                        return settings;
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is SerializationException || e is UnauthorizedAccessException))
                    throw;
            }
            return (WorkspaceSettings)Activator.CreateInstance(type);
        }

        /// <summary>Keeps the settings for the next run.</summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            using (FileStream stream = File.Create(FileName))
                new BinaryFormatter().Serialize(stream, this);
        }
    }
}
