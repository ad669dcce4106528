/*
 * A grid list cell value tied to a slide by its Guid. Its image is looked up from the project each
 * time: if the slide with that Guid is a Question, the question supplies the image; otherwise the
 * stored base image is used.
 */
using System;
using Zaldaren.Design;
using Zaldaren.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Zaldaren;
using System.Drawing.Imaging;
using System.Runtime.Serialization;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class QuestionGridListItemValue : GridListItemValue
    {
        private Guid slideguid = Guid.Empty;

        public QuestionGridListItemValue(string dataID)
            : base(dataID)
        {
        }

        public Guid SlideGuid
        {
            get { return slideguid; }
            set { slideguid = value; }
        }

        /// <summary>
        /// The setter stores to the base, but the getter returns that stored image only when no
        /// item, project or matching Question is found.
        /// </summary>
        public override System.Drawing.Image Image
        {
            get
            {
                if (Item?.GridList.Project as Zaldaren.Design.Project is Zaldaren.Design.Project project)
                {
                    if (project.ProjectFile.GetSlide(this.slideguid) is Question question)
                        return question.GetGridListDisplayImage(this);
                }
                return base.Image;
            }
            set { base.Image = value; }
        }

        /// <summary>
        /// Invalidates the row showing this value so it redraws, and does nothing when no item or
        /// row is attached.
        /// </summary>
        public void Refresh()
        {
            if (Item != null && Item.Row != null)
                Item.Row.Invalidate();
        }

        #region ISerialization
     protected QuestionGridListItemValue(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

  public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
