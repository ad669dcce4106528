using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// One value of a grid row, shown in the column of the same data ID: the value itself, an
    /// optional image and heading, the choices of a combo, whether it may be edited, and the
    /// links of a bulleted text. A value may override its column's display type, or span all
    /// columns (OverrideColumns).
    /// </summary>
    [Serializable]
    public class GridListItemValue : DisposableBase, ISerializable
    {
        private string dataid;
        private object value;
        private string heading = string.Empty;
        [NonSerialized]
        private Image image;
        private object[] combovalues;
        private bool editable = true;
        private GridListItemDisplayType overridecolumndisplaytype = GridListItemDisplayType.String;
        private bool overridecolumns;
        private string[] hyperlinkids;
        [NonSerialized]
        private GridListItem item;

        public GridListItemValue(string dataID)
        {
            dataid = dataID;
        }

        protected GridListItemValue(SerializationInfo info, StreamingContext context)
        {
            dataid = info.GetString("dataid");
            value = info.GetValue("value", typeof(object));
            heading = info.GetString("heading");
            editable = info.GetBoolean("editable");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("dataid", dataid);
            info.AddValue("value", value != null && value.GetType().IsSerializable ? value : null);
            info.AddValue("heading", heading);
            info.AddValue("editable", editable);
        }

        /// <summary>Names the column that shows this value.</summary>
        public string DataID
        {
            get { return dataid; }
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>Bold line drawn above the text of an image cell.</summary>
        public string Heading
        {
            get { return heading; }
            set { heading = value ?? string.Empty; }
        }

        public virtual Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>Values offered in a drop-down when the cell is edited; null edits freely.</summary>
        public object[] ComboValues
        {
            get { return combovalues; }
            set { combovalues = value; }
        }

        public bool Editable
        {
            get { return editable; }
            set { editable = value; }
        }

        /// <summary>Display type used when OverrideColumns is set.</summary>
        public GridListItemDisplayType OverrideColumnDisplayType
        {
            get { return overridecolumndisplaytype; }
            set { overridecolumndisplaytype = value; }
        }

        /// <summary>True shows this value across the whole row, whatever the columns.</summary>
        public bool OverrideColumns
        {
            get { return overridecolumns; }
            set { overridecolumns = value; }
        }

        /// <summary>IDs of the &lt;l&gt;links&lt;/l&gt; of the text, in order.</summary>
        public string[] HyperlinkIDs
        {
            get { return hyperlinkids; }
            set { hyperlinkids = value; }
        }

        /// <summary>The grid row item this value is shown in; null until the grid shows it.</summary>
        public GridListItem Item
        {
            get { return item; }
            internal set { item = value; }
        }

        protected override void DisposeManagedResources()
        {
            item = null;
            combovalues = null;
        }

        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
