/// <summary>
/// The data a list item shows; ToString gives the item's text.
/// </summary>
public class ListItemDataBaseClass
{
}
