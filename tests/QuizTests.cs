using NUnit.Framework;
using Zaldaren.Design;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Tests
{
    public class QuizTests : MainFormTest
    {
        [Test]
        public void NewQuizHoldsTheResultsGroupWithPassFailAndSurveySlides()
        {
            Quiz quiz = Quizmaker.Quiz;

            QuestionGroup results = null;
            foreach (QuestionGroup group in quiz.Quizproject.QuestionGroups)
                if (group.IsResultsGroup)
                    results = group;

            Assert.That(results, Is.Not.Null);
            Assert.That(results.Questions.Count, Is.EqualTo(3));
            ResultQuestionType[] types = { ResultQuestionType.pass, ResultQuestionType.fail, ResultQuestionType.survey };
            for (int i = 0; i < 3; i++)
                Assert.That(((ResultsDecision)results.Questions[i].Decision).ResultQuestionType, Is.EqualTo(types[i]));
        }
    }
}
