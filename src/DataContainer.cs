/// <summary>
/// Holds the one loaded copy of the game's data, e.g. DataContainer&lt;Data.Root&gt;.Data.
/// </summary>
public static class DataContainer<T>
{
	public static T Data;
}
