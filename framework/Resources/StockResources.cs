using System;
using System.Collections;
using System.Drawing;
using System.Resources;

namespace Zaldaren.Resources
{
    /// <summary>
    /// Strings and images by name. A program adds its own resources, which are searched before
    /// the library's strings (Strings.resx); images no resource holds are blank placeholders.
    /// </summary>
    public sealed class StockResources
    {
        private static readonly ArrayList managers = new ArrayList();
        private static readonly Hashtable images = new Hashtable();
        private static readonly ResourceManager strings = new ResourceManager("Zaldaren.Resources.Strings", typeof(StockResources).Assembly);

        private StockResources()
        {
        }

        /// <summary>Adds a program's resources; the last added is searched first.</summary>
        public static void AddResources(ResourceManager manager)
        {
            managers.Insert(0, manager);
        }

        /// <summary>The text behind the key; the key itself when no resource has it.</summary>
        public static string GetString(string key)
        {
            foreach (ResourceManager manager in managers)
            {
                string text = Find(manager, key) as string;
                if (text != null)
                    return text;
            }
            return (Find(strings, key) as string) ?? key;
        }

        /// <summary>The image of the name, shared by all callers (do not dispose it).</summary>
        public static Image GetSharedImage(string name)
        {
            Image image = (Image)images[name];
            if (image == null)
            {
                image = GetImage(name);
                images[name] = image;
            }
            return image;
        }

        /// <summary>
        /// A new copy of the image of the name; a blank 16x16 placeholder for names ending in "16"
        /// or "Small", else 32x32, when no resource holds it.
        /// </summary>
        public static Image GetImage(string name)
        {
            foreach (ResourceManager manager in managers)
            {
                Image image = Find(manager, name) as Image;
                if (image != null)
                    return (Image)image.Clone();
            }
            int size = name.EndsWith("16") || name.EndsWith("Small") ? 16 : 32;
            return new Bitmap(size, size);
        }

        private static object Find(ResourceManager manager, string name)
        {
            try
            {
                return manager.GetObject(name);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
