namespace Zaldaren.Design
{
    /// <summary>Optional features a project may support (Project.Supports).</summary>
    public enum ProjectFeature
    {
        None,
        Audacity
    }
}
