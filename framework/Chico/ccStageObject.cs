/*
 * Holds where a named object sits on a slide, plus its data. ContentXml writes its name, position
 * and size as attributes and Data, when set, as a child element.
 */
namespace Zaldaren.Chico
{
    /// <summary>
    /// An object placed on a slide: its position, size and data.
    /// </summary>
    public class ccStageObject
    {
        /// <summary>
        /// Starts empty rather than null, so ContentXml always writes a Name attribute.
        /// </summary>
        private string name = string.Empty;
        private float xPos;
        private float yPos;
        private float width;
        private float height;
        /// <summary>
        /// A null value is left out of the XML.
        /// </summary>
        private ccObjData data;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public float XPos
        {
            get { return xPos; }
            set { xPos = value; }
        }

        public float YPos
        {
            get { return yPos; }
            set { yPos = value; }
        }

        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        public ccObjData Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
