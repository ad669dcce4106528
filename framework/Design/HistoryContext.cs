namespace Zaldaren.Design
{
    /// <summary>
    /// Where the user was when a change was recorded (the current scene and slide); undo and redo
    /// go back there.
    /// </summary>
    public class HistoryContext
    {
        private readonly Scene scene;
        private readonly Slide slide;

        public HistoryContext()
        {
            scene = Project.CurrentScene;
            slide = Project.CurrentSlide;
        }

        public virtual void Restore()
        {
            if (scene != null && scene.Project != null)
                Project.CurrentScene = scene;
            Project.CurrentSlide = slide != null && slide.Project != null ? slide : null;
        }
    }
}
