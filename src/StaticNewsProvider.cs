#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using Nolics.ORMapper.Base;
using Telerik.Cms.Engine;
using Telerik.Framework.Web;
using Telerik.News.Data;

#endregion

namespace Telerik.News.Data
{
	/// <summary>
	///		Provides the data layer for the news with static fields.
	///	</summary>
	public class StaticNewsProvider : ContentProviderBase
	{ 
		/// <summary>
		/// Set in Initialize; every load, query and transaction in this class goes through it, so
		/// no other member works before Initialize has run.
		/// </summary>
		private OdbDataProvider odbProvider;

		public override System.Web.UI.ITemplate ShareContentDialogLayoutTemplate
		{
			get
			{
				return ControlUtils.GetTemplate(null, "Telerik.News.Resources.ControlTemplates.Backend.NewContentDialog.ascx", typeof(NewsManager));
			}
		}

		#region Overrides

		/// <summary>
		/// Gets the name of the application.
		/// </summary>
		/// <value></value>
		public override string Application
		{
			get
			{
				return "News";
			}
		}

		public override bool SupportsLocalization
		{
			get
			{
				return false;
			}
		}

		public override string GetVariable(string name)
		{
			return GetVariable(name, false);
		}

		/// <summary>
		/// The global flag is not read, so every name is looked up in the same variables table. A
		/// missing name gives string.Empty, while a stored null Value comes back as null.
		/// </summary>
		public override string GetVariable(string name, bool global)
		{
			Variable var = new Variable();
			var.Name = name;
			var = (Variable)OdbClass.LoadByPrimaryKey(var, this.odbProvider, ObDataCache.Current);
			if(var != null)
			{
				return var.Value;
			}
			else
			{
				return string.Empty;
			}
		}

		public override void SetVariable(string name, string value)
		{
			SetVariable(name, value, false);
		}

		/// <summary>
		/// Creates the variable when its name is not stored yet, otherwise updates the stored row;
		/// Name is the primary key, so one name maps to one row.
		/// </summary>
		public override void SetVariable(string name, string value, bool global)
		{
			Transaction tran = new Transaction();
			Variable var = new Variable();
			var.Name = name;
			var = (Variable)OdbClass.LoadByPrimaryKey(var, this.odbProvider, ObDataCache.Current);
			if(var == null)
			{
				var = new Variable();
				var.Name = name;
				tran.Create(var, this.odbProvider);
			}
			else
			{
				tran.Join(var);
			}
			// Assigned only after the object has been created in or joined to the transaction, so
			// the commit below writes it.
			var.Value = value;
			tran.Commit();
		}

		public override IContent CreateContent(string mimeType)
		{
			return CreateContent(mimeType, Guid.Empty);
		}

		/// <summary>
		/// mimeType is ignored, so every item is an Article. The article is created inside a new
		/// transaction that stays open and travels with the object, so SaveContent commits that one
		/// rather than opening a second.
		/// </summary>
		public override IContent CreateContent(string mimeType, Guid id)
		{
			Transaction transaction = new Transaction();
			Article article = new Article();
			article.ID = id;
			transaction.Create(article, this.odbProvider);
			return article;
		}

		public override void SaveContent(IContent content, bool fireEvents)
		{
			if(content == null)
			{
				throw new ArgumentNullException("content");
			}
			if(!(content is Article))
			{
				throw new InvalidCastException("Unsupported type");
			}
			IOdbClass odbArticle = (IOdbClass)content;
			// An object from CreateContent or GetContent already carries a transaction, and that
			// transaction is committed as it is. Only a detached object gets a new one: created
			// for a new object, joined otherwise.
			Transaction tran = odbArticle.CurrentTransaction;
			if(tran == null)
			{
				tran = new Transaction();
				if(odbArticle.CurrentState == OdbObjectStates.New)
				{
					tran.Create(odbArticle, this.odbProvider);
				}
				else
				{
					tran.Join(odbArticle);
				}
			}
			tran.Commit();
		}

		public override void DeleteContent(IContent content, bool fireEvents)
		{
			if(content == null)
			{
				throw new ArgumentNullException("content");
			}
			if(!(content is Article))
			{
				throw new InvalidCastException("Unsupported type");
			}
			IOdbClass odbClass = (IOdbClass)content;
			Transaction trans = odbClass.CurrentTransaction;
			if(trans == null)
			{
				trans = new Transaction();
				// The object must be in the transaction before Delete marks it, so the commit
				// below removes the row.
				trans.Join(odbClass);
			}
			odbClass.Delete();
			trans.Commit();
		}

		/// <summary>
		/// Gets the <see cref="IContent"/> with the specified id.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		public override IContent GetContent(Guid id)
		{
			// An empty id returns null without a database query.
			if(id == Guid.Empty)
				return null;

			Article article = new Article();
			article.ID = id;
			article = (Article)OdbClass.LoadByPrimaryKey(article, this.odbProvider, ObDataCache.Current);
			if(article != null)
			{
				IOdbClass cls = (IOdbClass)article;
				// A loaded article with no transaction is joined to a new open one, so a later
				// SaveContent or DeleteContent can commit changes made to it.
				if(cls.CurrentTransaction == null)
				{
					Transaction tran = new Transaction();
					tran.Join(cls);
				}
			}
			return article;
		}

		public override IContent GetContent(Guid id, string itemInfo)
		{
			return GetContent(id);
		}

		/// <summary>
		///		Gets the list of the articles.
		/// </summary>
		public override IList GetContent(int from, int max, string sortExp, string tagName,
			ContentStatus? status, string itemInfo, Guid[] parentIDs, params IMetaSearchInfo[] filter)
		{
			// itemInfo is dropped; the result is the same as without it.
			return this.GetContent(from, max, sortExp, tagName, status, parentIDs, filter);
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <param name="from">From.</param>
		/// <param name="max">The max.</param>
		/// <param name="sortExp">The sort exp.</param>
		/// <param name="tagName">Name of the tag.</param>
		/// <param name="status">The status.</param>
		/// <param name="itemInfo">The item info.</param>
		/// <param name="itemInfoCondition">The item info condition.</param>
		/// <param name="parentIDs">The parent IDs.</param>
		/// <param name="filter">The filter.</param>
		/// <returns></returns>
		public override IList GetContent(int from, int max, string sortExp, string tagName,
			ContentStatus? status, string itemInfo, SearchCondition itemInfoCondition, Guid[] parentIDs, params IMetaSearchInfo[] filter)
		{
			// itemInfo and itemInfoCondition are dropped; the result is the same as without them.
			return GetContent(from, max, sortExp, tagName, status, parentIDs, filter);
		}

		/// <summary>
		///		Gets the list of the articles.
		/// </summary>
		public override IList GetContent(int from, int max, string sortExp, string tagName, 
			ContentStatus? status, Guid[] parentIDs, params IMetaSearchInfo[] filter)
		{
			// create the criteria
			Articles articles = new Articles();
			// set the provider
			articles.Provider = this.odbProvider;
			// parse the sort expression
			articles.OrderBy = sortExp;

			// filter by status
			if(status != null)
			{
				// add the status filter to the query criteria
				articles.AndCondition("Status", QueryCondition.Eq, status);
			}

			// filter by predefined dataItem properties
			if(filter != null)
			{
				foreach(IMetaSearchInfo item in filter)
				{
					object value = item.Value;
					QueryCondition condition = item.Condition;
					switch (item.Key)
					{
						// these filters contains sql - e.g. title="%test%"
						case "Title":
						case "Summary":
						case "Author":
						case "Source":
							if(condition == QueryCondition.Contain)
							{
								// Contain becomes a pattern match on these four text fields, so
								// "test" is sent as "%test%". Any other key, or any other
								// condition, passes the value unchanged. ContentCount repeats this
								// mapping, and both must stay alike so counts agree with the
								// pages.
								value = string.Format("%{0}%", value);
							}
							break;
					}
					articles.AndCondition(item.Key, condition, value);
				}
			}

			// if the category name is set then fill the category parameter
			if(!String.IsNullOrEmpty(tagName))
			{
				// and get the news with this parameter
				ITag tag = this.GetTag(tagName);

				if(tag.TaggedContent.Count > 0)
				{
					// add it's id to the query
					articles.AndCondition("ID", QueryCondition.Eq, ((ITaggedContent)tag.TaggedContent[0]).ContentID);
				}
				for(int i = 1; i < tag.TaggedContent.Count; i++)
				{
					// and all the others with a single OR cond
					articles.OrCondition("ID", QueryCondition.Eq, ((ITaggedContent)tag.TaggedContent[i]).ContentID);
				}
			}

			// Load takes the page size before the start row.
			articles.Load(max, from);
			return articles;
		}

		public override int ContentCount(ContentStatus? status, Guid[] parentIDs, params IMetaSearchInfo[] filter)
		{
			// Builds the same status and field filters as GetContent, without the tag filter, and
			// counts by loading every matching row.
			Articles articles = new Articles();
			// set the provider
			articles.Provider = this.odbProvider;

			// filter by status
			if(status != null)
			{
				// add the status filter to the query criteria
				articles.AndCondition("Status", QueryCondition.Eq, status);
			}

			// filter by predefined dataItem properties
			if(filter != null)
			{
				foreach(IMetaSearchInfo item in filter)
				{
					object value= item.Value;
					QueryCondition condition = item.Condition;
					switch (item.Key)
					{
						// these filters contains sql - e.g. title="%test%"
						case "Title":
						case "Summary":
						case "Author":
						case "Source":
							if(condition == QueryCondition.Contain)
							{
								value = string.Format("%{0}%", value);
							}
							break;
					}
					articles.AndCondition(item.Key, condition, value);
				}
			}

			articles.LoadAll();
			return articles.Count;
		}

		public override IList GetMetaData(params IMetaSearchInfo[] filter)
		{
			// Fixed fields have no metadata, so this is always an empty list, never null.
			return new List<IMetaData>(0);
		}

		public override void Initialize(string name, NameValueCollection config)
		{
			// lock to prevent multiple initialization
			lock(this)
			{
				// set the default name
				if(string.IsNullOrEmpty(name))
				{
					name = "StaticNewsProvider";
				}

				// set the default description
				if(string.IsNullOrEmpty(config["description"]))
				{
					// when the description is an empty string, .net calls initialize twice (from web.config and then from DataProviders.config) - which is a bug
					// removing the value from the config dictionary will fool this behavior - a fix is available for .net 2.0 - it is vital to remove when .net 2 is used
					config.Remove("description");
					config.Add("description", "News provider with static fields");
				}

				// validate the required permission
				SecurityPermission generalRequiredPermission = new SecurityPermission(PermissionState.Unrestricted);
				// get the assembly
				Assembly executingAssembly = Assembly.GetExecutingAssembly();

				// initialize the orm mapper from the assembly
				Nolics.ORMapper.Base.DataConnection.Initialize(false, executingAssembly);
				// set the connection
				this.odbProvider = Telerik.DataAccess.NolicsHelper.SetConnection(config["connectionStringName"], name);
				// GetVariable reads through odbProvider, so the connection above must be set
				// first. An upgrade is needed when the stored SchemaVersion is missing, is not a
				// number, or differs from this assembly's build number. For example, stored "12"
				// with build 13 upgrades, and stored "13" with build 13 does not. Any exception
				// while reading it also counts as needing an upgrade.
				bool needsUpgrade = false;
				try
				{
					string status = GetVariable("SchemaVersion", true);
					if(String.IsNullOrEmpty(status) || int.Parse(status) != executingAssembly.GetName().Version.Build)
					{
						needsUpgrade = true;
					}
				}
				catch
				{
					needsUpgrade = true;
				}
				if(needsUpgrade)
				{
					// Upgrading needs unrestricted security permission. Without it, initialization
					// throws instead of running against an outdated schema.
					if(SecurityManager.IsGranted(generalRequiredPermission))
					{
						this.odbProvider.Upgrade();
						// The version is written only after Upgrade returns, so if Upgrade throws,
						// the next initialization tries again.
						SetVariable("SchemaVersion", executingAssembly.GetName().Version.Build.ToString(), true);
					}
					else
					{
						throw new InvalidOperationException("Database needs to be upgraded");
					}
				}

				// initialize the base
				base.Initialize(name, config);
			}
		}

		#region Comments
		/// <summary>
		/// Creates new instance of type Comment.
		/// </summary>
		/// <param name="item">The item, to which the comment will be connected.</param>
		/// <returns>Always null.</returns>
		public override IComment CreateComment(IContent item)
		{
			return null;
		}

		public override void DeleteComment(Guid ID)
		{
			
		}

		public override IComment GetComment(Guid ID)
		{
			return null;
		}

		public override IList GetComments(Guid itemId, bool showVisible, string sortExp)
		{
			return null;
		}

		public override void DeleteComment(IComment comment)
		{
		
		}

		public override void SaveComment(IComment comment)
		{
			
		}

		public override IList GetComments(string sortExp, int startRowIndex, int maximumRows)
		{
			return null;
		}

		public override IList GetComments(string sortExp, int startRowIndex, int maximumRows, string filterExp)
		{
			return null;
		}

		public override void MarkCommentAsRead(IComment comment, string userName)
		{
		}

		public override void MarkCommentAsUnread(IComment comment, string userName)
		{
		}

		public override IList GetComments(Guid itemId, bool showVisible, string sortExp, string userName, out int unreadComments)
		{
			// An out parameter must be assigned, so the count is always 0 here.
			unreadComments = 0;
			return null;
		}
		#endregion //Comments

		#region Categories
		public override ICategory CreateCategory()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override ICategory CreateCategory(string categoryName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override void SaveCategory(ICategory category)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override void DeleteCategory(Guid categoryId)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override void DeleteCategory(ICategory category)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override ICategory GetCategory(Guid categoryId)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override ICategory GetCategory(string categoryName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override IList GetCategories(int from, int max, string sortExp)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override IList GetCategories(string owner)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override void UpdateCategory(Guid categoryId, string categoryName)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion //Categories

		#region tags
		public override ITag CreateTag()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override ITag CreateTag(string tagName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override void SaveTag(ITag tag)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		public override void TagContent(Guid contentId, List<string> tags)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override ITag GetTag(Guid tagId)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		public override ITag GetTag(string tagName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override IList GetTags()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override IList GetTags(string sortExpression)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override IList GetTags(string owner, string sortExpression, bool incldueZeroContentTags)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override IList GetTags(Guid contentId)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override void DeleteTag(Guid tagId)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override void DeleteTag(ITag tag)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion //tags

		#endregion // Overrides
	}
}
