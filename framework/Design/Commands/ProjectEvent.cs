/*
 * Defines bit flags that commands combine with | in their Events to say which project changes
 * should refresh them.
 */
using System;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// The project events a command listens to; when one happens the command is updated.
    /// </summary>
    [Flags]
    public enum ProjectEvent
    {
        /// <summary>
        /// Each member after None is one distinct bit, up to 1 &lt;&lt; 28, so any mix fits in an
        /// int. For example, Projects | SelectionChanged is 1 + 32768 = 32769.
        /// </summary>
        None = 0,
        Projects = 1 << 0,
        ProjectChanged = 1 << 1,
        ProjectLoaded = 1 << 2,
        ProjectOpened = 1 << 3,
        ProjectUpdate = 1 << 4,
        Scenes = 1 << 5,
        Slides = 1 << 6,
        SlideChange = 1 << 7,
        SlideSelected = 1 << 8,
        SlidePropertiesChanged = 1 << 9,
        SlideDecisionChanged = 1 << 10,
        CurrentSlideChanged = 1 << 11,
        ActiveSlideChanged = 1 << 12,
        ShapesChanged = 1 << 13,
        ShapesRemoved = 1 << 14,
        SelectionChanged = 1 << 15,
        DecisionChange = 1 << 16,
        TemplateChange = 1 << 17,
        ViewChanged = 1 << 18,
        Results = 1 << 19,
        ItemDeleted = 1 << 20,
        GroupSelected = 1 << 21,
        QuestionSelected = 1 << 22,
        /// <summary>Another name of QuestionSelected.</summary>
        QuestionSelectedEvent = QuestionSelected,
        /// <summary>
        /// Numbering resumes at bit 23 because QuestionSelectedEvent above reuses bit 22 instead of
        /// taking a new one.
        /// </summary>
        CurrentQuestionChanged = 1 << 23,
        QuestionCreatedEvent = 1 << 24,
        QuestionDeletedEvent = 1 << 25,
        QuestionGroupDeletedEvent = 1 << 26,
        QuizOpenEvent = 1 << 27,
        QuizCloseEvent = 1 << 28
    }
}
