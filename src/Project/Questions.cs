using System;
using System.Runtime.Serialization;

using Zaldaren.Collections;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Project
{
	/// <summary>
	///  A collection of Question slides.
	/// </summary>
	[Serializable]
	public class Questions : Slides
	{
		public Questions(QuestionGroup questionGroup) : base(questionGroup) {}

		public QuizProject QuizProject
		{
			get {return (QuizProject) base.Project;}
		}

		public QuestionGroup QuestionGroup
		{
			get {return (QuestionGroup)base.Scene;}
		}

		/// <summary>
		/// With fixLinks true, the neighbours drop their link flags toward the removed question.
		/// </summary>
		public void Remove(Question question, bool fixLinks)
		{
			if (fixLinks)
				FixLinks(question);

			// handle include count: drawing as many as are left draws them all. Reset before the
			// removal, in the history so undo brings it back; after it the getter resets it unrecorded.
			if (this.Count - 1 <= this.QuestionGroup.IncludeCount)
			{
				this.QuestionGroup.IncludeCount = -1;
			}

			base.Remove(question);
		}

		/// <summary>
		/// The neighbours drop their link flags toward the question, which is still in the list:
		/// their indexes are read before it leaves.
		/// </summary>
		public void FixLinks(Question question)
		{
			// handle previous slides link flag
			if ( (question.Link & Zaldaren.Windows.Forms.GridListItemLinkType.ToPrevious) > 0 )
			{					
				if (question.Index > 0)
				{	
					((Question)base.InnerList[question.Index - 1]).Link &= ~Zaldaren.Windows.Forms.GridListItemLinkType.ToNext;
				}
			}
					
			// handle next slides link flag
			if ( (question.Link & Zaldaren.Windows.Forms.GridListItemLinkType.ToNext) > 0)
			{					
				if (question.Index < base.InnerList.Count - 1)
				{	
					((Question)base.InnerList[question.Index + 1]).Link &= ~Zaldaren.Windows.Forms.GridListItemLinkType.ToPrevious;
				}
			}
		}

		public new Question[] ToArray()
		{
			Question[] ar = new Question[Count];
			CopyTo(ar, 0);
			return ar;
		}

		#region Serialization

		protected Questions(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}
		#endregion
	}
}
