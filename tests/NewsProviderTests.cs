/*
 * Tests for StaticNewsProvider and DefaultNewsProvider, run against a SQLite file that each test
 * gets in a fresh temporary folder. The constructor creates the folder and points DataDirectory at
 * it, and Dispose deletes it. Start builds a provider from the "News" connection string and
 * registers it with ContentManager. Add saves an article with a title and status, and Titles reads
 * back the titles of a result list so it can be compared in order.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Web.UI;
using Mono.Data.Sqlite;
using Nolics.ORMapper.Base;
using Telerik.Cms.Engine;
using Telerik.News.Data;
using Xunit;

namespace Telerik.News.Tests
{
	/// <summary>
	/// Each test starts on a new database file in its own temporary folder, which the App.config's
	/// connection string reaches through |DataDirectory|. The tests share that setting, so they stay
	/// in this one class, which xunit runs one test at a time.
	/// </summary>
	public class NewsProviderTests : IDisposable
	{
		/// <summary>
		/// Start increments this before use, so the first name is News1. It is static and never
		/// reset, so every provider started in the run gets a different name.
		/// </summary>
		private static int started;
		private string folder;

		public NewsProviderTests()
		{
			// The "N" format writes the Guid as 32 hex digits without dashes, so the folder name
			// is unique and holds no separators.
			this.folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this.folder);
			// This must be set before Start runs, because the connection string finds the database
			// file through this value.
			AppDomain.CurrentDomain.SetData("DataDirectory", this.folder);
		}

		public void Dispose()
		{
			// Deleting recursively also removes news.db and any other file the providers created.
			Directory.Delete(this.folder, true);
		}

		[Fact]
		public void StartUpgradesANewDatabaseOnceAndAgainWhenTheStoredVersionDiffers()
		{
			// A freshly upgraded database should store the build number of the provider's
			// assembly, as a string.
			string build = typeof(StaticNewsProvider).Assembly.GetName().Version.Build.ToString();
			StaticNewsProvider first = Start();
			Assert.Equal(build, first.GetVariable("SchemaVersion"));
			Assert.Equal(0, first.ContentCount(null, null));

			// A second provider that upgraded again would bring the dropped table back.
			using(SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(this.folder, "news.db")))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = "DROP TABLE sf_stn_Article";
				command.ExecuteNonQuery();
			}
			Assert.Throws<SqliteException>(delegate { Start().ContentCount(null, null); });

			// One stored value is numeric but different from the build, and the other is not a
			// number. Each must make the next Start upgrade again, which restores the dropped
			// table and the version.
			foreach(string stored in new string[] { build + "1", "not a number" })
			{
				// Every provider opens the same file, so writing through first is enough for the
				// next Start to see the value.
				first.SetVariable("SchemaVersion", stored);
				StaticNewsProvider next = Start();
				Assert.Equal(build, next.GetVariable("SchemaVersion"));
				Assert.Equal(0, next.ContentCount(null, null));
			}
		}

		[Fact]
		public void SetVariableCreatesThenUpdatesAndAMissingNameGivesEmpty()
		{
			StaticNewsProvider provider = Start();
			provider.SetVariable("Channel", "one");
			provider.SetVariable("Channel", "two");
			Assert.Equal("two", provider.GetVariable("Channel"));
			// A name that was never set reads as an empty string, not null.
			Assert.Equal("", provider.GetVariable("Missing"));
		}

		[Fact]
		public void SaveContentStoresANewArticle()
		{
			StaticNewsProvider provider = Start();
			// The date has seconds, and it is compared exactly after loading, so storage must keep
			// it to the second.
			DateTime published = new DateTime(2026, 1, 2, 3, 4, 5);
			IContent item = provider.CreateContent("text/html");
			item.SetMetaData("Title", "Title");
			item.SetMetaData("Publication_Date", published);
			item.Content = "<p>Body</p>";
			item.Status = ContentStatus.Published;
			provider.SaveContent(item, false);
			Assert.NotEqual(DateTime.MinValue, item.DateCreated);
			Assert.NotEqual(DateTime.MinValue, item.DateModified);

			IContent loaded = provider.GetContent(item.ID);
			Assert.Equal("Title", loaded.GetMetaData("Title"));
			Assert.Equal(published, loaded.GetMetaData("Publication_Date"));
			Assert.Equal("<p>Body</p>", loaded.Content);
			Assert.Equal(ContentStatus.Published, loaded.Status);
			Assert.Equal(item.DateCreated, loaded.DateCreated);
		}

		[Fact]
		public void SaveContentUpdatesALoadedArticleAndStoresADetachedOne()
		{
			StaticNewsProvider provider = Start();
			// The article is reloaded through GetContent, so this save updates an existing row
			// rather than inserting one.
			IContent item = provider.GetContent(Add(provider, "Old", ContentStatus.Draft).ID);
			item.SetMetaData("Title", "New");
			provider.SaveContent(item, false);
			// Saved again, now outside any transaction.
			item.SetMetaData("Summary", "Again");
			provider.SaveContent(item, false);
			// This article is built directly instead of through CreateContent, and SaveContent
			// must still insert it. A count of 2 shows that the updates added no row.
			Article detached = new Article();
			detached.Title = "Detached";
			provider.SaveContent(detached, false);

			IContent loaded = provider.GetContent(item.ID);
			Assert.Equal("New", loaded.GetMetaData("Title"));
			Assert.Equal("Again", loaded.GetMetaData("Summary"));
			Assert.Equal("Detached", provider.GetContent(detached.ID).GetMetaData("Title"));
			Assert.Equal(2, provider.ContentCount(null, null));
		}

		[Fact]
		public void DeleteContentRemovesLoadedAndSavedArticles()
		{
			StaticNewsProvider provider = Start();
			IContent saved = Add(provider, "Saved", ContentStatus.Draft);
			IContent loaded = provider.GetContent(Add(provider, "Loaded", ContentStatus.Draft).ID);
			// One article is the instance returned by Add and the other was reloaded by
			// GetContent. Delete must work for both.
			provider.DeleteContent(saved, false);
			provider.DeleteContent(loaded, false);
			Assert.Null(provider.GetContent(saved.ID));
			Assert.Null(provider.GetContent(loaded.ID));
		}

		[Fact]
		public void GetContentPagesSortsAndFiltersAndContentCountAgrees()
		{
			StaticNewsProvider provider = Start();
			Add(provider, "Alpha", ContentStatus.Published);
			Add(provider, "Beta", ContentStatus.Draft);
			Add(provider, "Gamma", ContentStatus.Published);
			Add(provider, "Delta", ContentStatus.Published);
			// Of the four titles, only Beta and Delta contain "ta", as the assertions below
			// expect.
			IMetaSearchInfo contains = new MetaSearchInfo("Title", QueryCondition.Contain, "ta");

			// Sorted by Title DESC the order is Gamma, Delta, Beta, Alpha. Skipping 1 row and
			// taking 2 leaves Delta and Beta.
			Assert.Equal(new string[] { "Delta", "Beta" }, Titles(provider.GetContent(1, 2, "Title DESC", null, null, null)));
			Assert.Equal(new string[] { "Alpha", "Delta", "Gamma" }, Titles(provider.GetContent(0, 10, "Title", null, ContentStatus.Published, null)));
			Assert.Equal(new string[] { "Beta", "Delta" }, Titles(provider.GetContent(0, 10, "Title", null, null, null, contains)));
			// Combining both filters leaves only Delta, because Beta is a Draft.
			Assert.Equal(new string[] { "Delta" }, Titles(provider.GetContent(0, 10, "Title", null, ContentStatus.Published, null, contains)));
			Assert.Equal(4, provider.ContentCount(null, null));
			Assert.Equal(3, provider.ContentCount(ContentStatus.Published, null));
			Assert.Equal(2, provider.ContentCount(null, null, contains));
			Assert.Equal(1, provider.ContentCount(ContentStatus.Published, null, contains));
		}

		[Fact]
		public void DefaultNewsProviderLoadsTheTemplatesAndSharesTheStreamingSettings()
		{
			// second is never initialized, yet it sees the values changed on first, so the
			// streaming settings are not held per instance.
			DefaultNewsProvider first = new DefaultNewsProvider();
			first.Initialize("Default", Settings());
			DefaultNewsProvider second = new DefaultNewsProvider();
			ITemplate[] templates = { first.ShareContentDialogLayoutTemplate, first.SelectContentDialogLayoutTemplate, Start().ShareContentDialogLayoutTemplate };
			foreach(ITemplate template in templates)
			{
				Control container = new Control();
				template.InstantiateIn(container);
				// Each template puts user-control markup into a LiteralControl as the container's
				// first control.
				Assert.StartsWith("<%@ Control", ((LiteralControl)container.Controls[0]).Text);
			}

			Assert.Equal(4096, first.StreamingChunkSize);
			Assert.Equal("Files", first.DefaultStreamingProvider);
			Assert.True(first.StreamingIsEnabled);
			first.StreamingChunkSize = 1024;
			first.StreamingIsEnabled = false;
			Assert.Equal(1024, second.StreamingChunkSize);
			Assert.False(second.StreamingIsEnabled);
		}

		[Fact]
		public void AnOverlongTitleFailsTheSaveAndLeavesTheArticleAsItWas()
		{
			StaticNewsProvider provider = Start();
			IContent item = provider.GetContent(Add(provider, "Short", ContentStatus.Draft).ID);
			// After the save fails, both the article in memory and the stored row must read Short
			// again.
			item.SetMetaData("Title", new string('x', 51));
			Assert.Throws<LengthException>(delegate { provider.SaveContent(item, false); });
			Assert.Equal("Short", item.GetMetaData("Title"));
			Assert.Equal("Short", provider.GetContent(item.ID).GetMetaData("Title"));

			IContent fresh = provider.CreateContent("text/html");
			fresh.SetMetaData("Title", new string('x', 51));
			Assert.Throws<LengthException>(delegate { provider.SaveContent(fresh, false); });
			// The new article is not stored either, so only the first one is counted.
			Assert.Equal(1, provider.ContentCount(null, null));
		}

		[Fact]
		public void SaveContentRefusesNullAndOtherContentAndAnEmptyIdFindsNothing()
		{
			StaticNewsProvider provider = Start();
			Assert.Throws<ArgumentNullException>(delegate { provider.SaveContent(null, false); });
			// The proxy implements IContent but is not an Article. Any member call on it would
			// throw NotSupportedException, so getting InvalidCastException shows the type is
			// checked before any member is used.
			IContent other = (IContent)new OtherContent().GetTransparentProxy();
			Assert.Throws<InvalidCastException>(delegate { provider.SaveContent(other, false); });
			// An empty id returns null rather than throwing.
			Assert.Null(provider.GetContent(Guid.Empty));
		}

		[Fact]
		public void ArticleFieldsKeepToTheirKeysAndTheProvidersExtension()
		{
			string[] keys = { "Title", "Summary", "Author", "Source", "Thumbnail" };
			Article article = new Article();
			foreach(string key in keys)
			{
				article.SetMetaData(key, key + " value");
			}
			article.SetMetaData("Publication_Date", new DateTime(2026, 1, 1));
			article.SetMetaData("Expiration_Date", new DateTime(2027, 1, 1));
			foreach(string key in keys)
			{
				Assert.Equal(key + " value", article.GetMetaData(key));
			}
			Assert.Equal(new DateTime(2026, 1, 1), article.GetMetaData("Publication_Date"));
			Assert.Equal(new DateTime(2027, 1, 1), article.GetMetaData("Expiration_Date"));
			// A null key reads as null, but setting a value under a null key throws.
			Assert.Null(article.GetMetaData(null));
			Assert.Throws<ArgumentException>(delegate { article.GetMetaData("Unknown"); });
			Assert.Throws<ArgumentException>(delegate { article.SetMetaData(null, "value"); });

			article.MimeType = "text/html";
			// Once the MIME type is text/html, changing it to another type throws.
			Assert.Throws<NotSupportedException>(delegate { article.MimeType = "text/plain"; });

			StaticNewsProvider provider = Start();
			provider.ContentExtension = ".news";
			// The test expects ThumbnailUrl to be the provider's ContentExtension when no
			// thumbnail was set.
			Assert.Equal(".news", Add(provider, "Item", ContentStatus.Draft).ThumbnailUrl);
		}

		/// <summary>
		/// Starts a provider on this test's database, as the host does, under a name of its own.
		/// </summary>
		private StaticNewsProvider Start()
		{
			StaticNewsProvider provider = new StaticNewsProvider();
			// The pre-increment makes each registered name distinct within the run.
			provider.Initialize("News" + (++started), Settings());
			ContentManager.Providers.Add(provider);
			return provider;
		}

		private static NameValueCollection Settings()
		{
			NameValueCollection config = new NameValueCollection();
			config.Add("connectionStringName", "News");
			return config;
		}

		private static IContent Add(StaticNewsProvider provider, string title, ContentStatus status)
		{
			IContent item = provider.CreateContent("text/html");
			item.SetMetaData("Title", title);
			item.Status = status;
			provider.SaveContent(item, false);
			return item;
		}

		private static string[] Titles(IList items)
		{
			string[] titles = new string[items.Count];
			for(int i = 0; i < items.Count; i++)
			{
				// GetMetaData returns object, so the title is cast back to string.
				titles[i] = (string)((IContent)items[i]).GetMetaData("Title");
			}
			return titles;
		}

		/// <summary>
		/// Content of the host that is no Article.
		/// </summary>
		private class OtherContent : RealProxy
		{
			/// <summary>
			/// Passing IContent to the base constructor is what lets GetTransparentProxy be cast to
			/// IContent.
			/// </summary>
			public OtherContent() : base(typeof(IContent))
			{
			}

			public override IMessage Invoke(IMessage msg)
			{
				// Every call made through the proxy ends here and throws.
				throw new NotSupportedException();
			}
		}
	}
}
