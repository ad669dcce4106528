using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A reserved area of a layout (title, body, decision, media...). A slide shows copies of its
    /// layout's placeholders, each naming the layout placeholder it stands for, until content
    /// takes their place.
    /// </summary>
    [Serializable]
    public class Placeholder : Shape
    {
        private PlaceholderType placeholdertype;

        public Placeholder(Slide slide, PlaceholderType placeholderType)
            : base(slide)
        {
            placeholdertype = placeholderType;
        }

        public override PlaceholderType PlaceholderType
        {
            get { return placeholdertype; }
        }

        public override bool IsNonVisual
        {
            get { return true; }
        }

        /// <summary>The prompt a placeholder of the given type shows on a slide.</summary>
        public static string GetDefaultText(Slide slide, PlaceholderType placeholderType)
        {
            switch (placeholderType)
            {
                case PlaceholderType.Title:
                    return "Click to add title";
                case PlaceholderType.Body:
                case PlaceholderType.Text:
                    return "Click to add text";
                case PlaceholderType.Decision:
                    return "Click to add a question";
                case PlaceholderType.Media:
                case PlaceholderType.Content:
                case PlaceholderType.StaticContent:
                    return "Click to add a picture or movie";
            }
            return string.Empty;
        }

        protected Placeholder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("placeholdertype", placeholdertype);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            if (entry.Name != "placeholdertype")
                return false;
            placeholdertype = (PlaceholderType)entry.Value;
            return true;
        }
    }
}
