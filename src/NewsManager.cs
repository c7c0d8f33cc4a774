namespace Telerik.News
{
	/// <summary>
	/// The news module; the providers use its type to find the assembly that holds the news
	/// dialog templates.
	/// </summary>
	public class NewsManager
	{
	}
}
