/*
 * Keeps a project's QuestionGroup scenes: CreateSceneInstance makes every scene the base creates a
 * QuestionGroup, and ToArray copies them into a typed array. Quizproject casts the base project
 * and Quiz follows it. New and the serialization members only pass through to Scenes.
 */
using System;
using System.Runtime.Serialization;

using Zaldaren.Collections;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Project
{
	/// <summary>
	///  A collection of QuestionGroups, which hold Questions.
	/// </summary>
	[Serializable]
	public class QuestionGroups : Scenes
	{
		public QuestionGroups(QuizProject quizProject) : base (quizProject) {}
		
		public QuestionGroup[] ToArray()
		{
			// The array is sized from Count and filled by CopyTo starting at index 0.
			QuestionGroup[] items = new QuestionGroup[Count];
			CopyTo(items, 0);
			return items;
		}

		public QuizProject Quizproject
		{
			get {return (QuizProject)base.Project;}
			set {base.Project = value;}
		}

		public Quiz Quiz
		{
			get {return this.Quizproject.Quiz;}
		}

		#region Serialization
		protected override Scene CreateSceneInstance()
		{
			return new QuestionGroup();
		}
		
		public override Scene New()
		{
			return base.New();
		}
	
		protected QuestionGroups(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}

		public override void SetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.SetObjectData (info, context);
		}
		#endregion
	}
}
