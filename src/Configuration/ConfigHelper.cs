using System.Configuration;
using Telerik.News.Configuration.Handler;

namespace Telerik.News.Configuration
{
	/// <summary>
	/// Gives the news configuration of the application.
	/// </summary>
	public static class ConfigHelper
	{
		private static object sync = new object();
		private static NewsSectionHandler handler;

		/// <summary>
		/// One handler for the whole application, read from the config file's "news" section; where
		/// there is no such section it holds the defaults.
		/// </summary>
		public static NewsSectionHandler Handler
		{
			get
			{
				lock(sync)
				{
					if(handler == null)
					{
						handler = (NewsSectionHandler)ConfigurationManager.GetSection("news");
						if(handler == null)
						{
							handler = new NewsSectionHandler();
						}
					}
					return handler;
				}
			}
		}
	}
}
