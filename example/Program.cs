// The example host: does the part of the content-management host that loads the news providers,
// then adds one article per argument and lists what is stored.
using System;
using System.Collections.Specialized;
using Telerik.Cms.Engine;
using Telerik.News.Data;

namespace Example
{
	public class Program
	{
		public static void Main(string[] args)
		{
			StaticNewsProvider news = new StaticNewsProvider();
			news.Initialize("StaticNewsProvider", Settings());
			DefaultNewsProvider defaultNews = new DefaultNewsProvider();
			defaultNews.Initialize("DefaultNewsProvider", Settings());
			ContentManager.Providers.Add(news);
			ContentManager.Providers.Add(defaultNews);

			foreach(string title in args)
			{
				IContent item = news.CreateContent("text/html");
				item.SetMetaData("Title", title);
				item.Content = "<p>" + title + "</p>";
				item.SetMetaData("Publication_Date", DateTime.Now);
				item.Status = ContentStatus.Published;
				news.SaveContent(item, false);
			}

			foreach(IContent item in news.GetContent(0, 100, "DateCreated", null, null, null))
			{
				Console.WriteLine("{0}  {1}  {2}  {3}", item.ID, item.GetMetaData("Title"), item.DateCreated, item.ThumbnailUrl);
			}
			Console.WriteLine("ContentCount: {0}", news.ContentCount(null, null));
			Console.WriteLine("SchemaVersion: {0}", news.GetVariable("SchemaVersion"));
			Console.WriteLine("Streaming: enabled {0}, chunk size {1}, provider {2}",
				defaultNews.StreamingIsEnabled, defaultNews.StreamingChunkSize, defaultNews.DefaultStreamingProvider);
		}

		/// <summary>
		/// The attributes the host passes from a provider's configuration.
		/// </summary>
		private static NameValueCollection Settings()
		{
			NameValueCollection config = new NameValueCollection();
			config.Add("connectionStringName", "News");
			return config;
		}
	}
}
