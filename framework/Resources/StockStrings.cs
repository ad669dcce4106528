/*
 * Holds the keys of shared strings as string constants, each spelled like its identifier. The
 * class is sealed with a private constructor, so it is never instantiated.
 */
namespace Zaldaren.Resources
{
    /// <summary>
    /// Keys of the library's strings (see StockResources.GetString).
    /// </summary>
    public sealed class StockStrings
    {
        public const string NewQuiz = "NewQuiz";
        public const string CustomCompressionSettings = "CustomCompressionSettings";
        public const string DecisionsNewChoice = "DecisionsNewChoice";
        public const string ExampleAnswer = "ExampleAnswer";
        public const string OptionsOptimizedForCD = "OptionsOptimizedForCD";
        public const string OptionsOptimizedForWebSelected = "OptionsOptimizedForWebSelected";
        public const string PublishToFlashPublishProgressSlide = "PublishToFlashPublishProgressSlide";
        public const string TypeAStatement = "TypeAStatement";
        public const string TypeChoiceText = "TypeChoiceText";

        /// <summary>
        /// The private constructor blocks instances. Only the constant keys are meant to be used.
        /// </summary>
        private StockStrings()
        {
        }
    }
}
