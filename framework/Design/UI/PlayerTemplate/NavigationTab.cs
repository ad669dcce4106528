namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// Navigation page of the player template properties; programs add how their content is navigated.
    /// </summary>
    public class NavigationTab : PlayerTemplateTab
    {
    }
}
