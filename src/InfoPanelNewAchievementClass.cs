/// <summary>
/// The notice that an award was unlocked.
/// </summary>
public class InfoPanelNewAchievementClass : InfoPanelBaseClass
{
}
