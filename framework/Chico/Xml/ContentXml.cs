/*
 * Serializes an object graph by reflection. Save and ToXml each set up an indented XmlTextWriter
 * and pass the root to WriteObject, which recurses through public instance properties until it
 * reaches plain values. Save also writes an XML declaration and encodes UTF-8 without a byte order
 * mark; ToXml returns the text with no declaration.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Zaldaren.Chico.Xml
{
    /// <summary>
    /// Writes content objects as the XML the player reads: each object becomes an element named after
    /// its class (without the "cc" prefix), its plain values become attributes, and its objects and lists
    /// become child elements named after the property.
    /// </summary>
    public static class ContentXml
    {
        /// <summary>
        /// Writes the object (usually a ccContent) to the file, in UTF-8.
        /// </summary>
        public static void Save(object content, string fileName)
        {
            using (XmlTextWriter writer = new XmlTextWriter(fileName, new UTF8Encoding(false)))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                WriteObject(writer, content, null);
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Returns the XML of the object.
        /// </summary>
        public static string ToXml(object content)
        {
            using (StringWriter text = new StringWriter())
            {
                using (XmlTextWriter writer = new XmlTextWriter(text))
                {
                    writer.Formatting = Formatting.Indented;
                    WriteObject(writer, content, null);
                }
                return text.ToString();
            }
        }

        /// <summary>
        /// Uses the runtime class name: ccStageObject gives StageObject, and a name without the cc
        /// prefix is kept whole.
        /// </summary>
        private static string ElementName(Type type)
        {
            string name = type.Name;
            return name.StartsWith("cc") ? name.Substring(2) : name;
        }

        /// <summary>
        /// Decimal and string are listed because neither is a primitive type. Every type not listed
        /// is treated as an object or a list.
        /// </summary>
        private static bool IsPlain(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
        }

        /// <summary>
        /// propertyName is null for the root and for list items. A single object property passes
        /// its name, which is written as the property attribute because the element itself carries
        /// the class name. For example, a stage object's Data whose class is ccObjData becomes an
        /// ObjData element with property="Data".
        /// </summary>
        private static void WriteObject(XmlWriter writer, object value, string propertyName)
        {
            Type type = value.GetType();
            writer.WriteStartElement(ElementName(type));
            if (propertyName != null)
                writer.WriteAttributeString("property", propertyName);
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo property in properties)
            {
                // Indexers are skipped because GetValue with no index arguments would throw for
                // them.
                if (property.GetIndexParameters().Length == 0 && IsPlain(property.PropertyType))
                {
                    object v = property.GetValue(value, null);
                    // Booleans go through XmlConvert to get lowercase true and false. Other values
                    // use the invariant culture, so 1.5f is written as 1.5 under any locale, and
                    // enums are written as their member names. A null string leaves the attribute
                    // out.
                    if (v is bool)
                        writer.WriteAttributeString(property.Name, XmlConvert.ToString((bool)v));
                    else if (v != null)
                        writer.WriteAttributeString(property.Name, Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            // Second pass: every attribute must be written before the first child element, so the
            // same properties are walked twice.
            foreach (PropertyInfo property in properties)
            {
                if (property.GetIndexParameters().Length != 0 || IsPlain(property.PropertyType))
                    continue;
                object v = property.GetValue(value, null);
                if (v == null)
                    continue;
                // Any enumerable becomes a wrapper element named after the property, with one
                // element per non-null item and no property attribute on the items. Strings never
                // get here because they were already written as attributes.
                IEnumerable list = v as IEnumerable;
                if (list != null)
                {
                    writer.WriteStartElement(property.Name);
                    foreach (object item in list)
                    {
                        if (item != null)
                            WriteObject(writer, item, null);
                    }
                    writer.WriteEndElement();
                }
                else
                {
                    WriteObject(writer, v, property.Name);
                }
            }
            writer.WriteEndElement();
        }
    }
}
