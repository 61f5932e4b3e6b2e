/// <summary>
/// The notice that a pattern's common or rare colour collection was completed.
/// </summary>
public class InfoPanelCollectionAlertClass : InfoPanelBaseClass
{
	public int PatternIndex { get; }
	public bool Rare { get; }
}
