/// <summary>
/// A data model that the server exchanges as JSON.
/// </summary>
public abstract class ModelClass<T>
{
	public abstract T fromJSON(string s);

	public abstract string toJSON();
}
