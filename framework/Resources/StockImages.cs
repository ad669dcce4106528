/*
 * Holds the names of shared images as string constants, so callers pass named constants instead of
 * string literals. Each value is spelled exactly like its identifier. The class is sealed and has
 * only a private constructor, so it serves purely as a holder of names and is never instantiated.
 */
namespace Zaldaren.Resources
{
    /// <summary>
    /// Names of the library's images (see StockResources.GetSharedImage).
    /// </summary>
    public sealed class StockImages
    {
        /// <summary>
        /// These are compile-time constants, and their values are copied into every assembly that
        /// uses them. Changing a value therefore takes effect in another assembly only after that
        /// assembly is rebuilt.
        /// </summary>
        public const string AddItem = "AddItem";
        public const string AppIcon = "AppIcon";
        public const string Bitmap = "Bitmap";
        public const string Color16 = "Color16";
        public const string Delete = "Delete";
        public const string Edit = "Edit";
        public const string EditCopy = "EditCopy";
        public const string EditCut = "EditCut";
        public const string Ellipse = "Ellipse";
        public const string Flash = "Flash";
        public const string FlashProperties = "FlashProperties";
        public const string Image = "Image";
        public const string ImageIncludeQuestionInCount = "ImageIncludeQuestionInCount";
        public const string ImageNavigationName = "ImageNavigationName";
        public const string ImageNewResponse = "ImageNewResponse";
        public const string ImagePaste = "ImagePaste";
        public const string ImageResponseDelete = "ImageResponseDelete";
        public const string ImageShowInReview = "ImageShowInReview";
        public const string InsertImage = "InsertImage";
        public const string Lock = "Lock";
        public const string LockSmall = "LockSmall";
        public const string Other16 = "Other16";
        public const string Paste = "Paste";
        public const string Play = "Play";
        public const string PlayerProperties16 = "PlayerProperties16";
        public const string Polygon = "Polygon";
        public const string Preview = "Preview";
        public const string RandomizeSmall = "RandomizeSmall";
        public const string Rectangle = "Rectangle";
        public const string Shuffle = "Shuffle";
        public const string Soundtrack = "Soundtrack";
        public const string Spelling = "Spelling";
        public const string SpellingLarge = "SpellingLarge";
        public const string Stack16 = "Stack16";
        public const string Stop = "Stop";
        public const string Text16 = "Text16";
        public const string Unlock = "Unlock";
        public const string Upload = "Upload";

        /// <summary>
        /// The private constructor keeps any code outside this class from creating instances.
        /// </summary>
        private StockImages()
        {
        }
    }
}
