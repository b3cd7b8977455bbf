/// <summary>
/// Copies the handler's current data into its texts and objects.
/// </summary>
public interface IHandlerBase
{
	void DoDataExchange();
}
