// Stand-in for the content-management host that loads the news providers: the base of a content
// provider, declaring what the providers override. The host's own answers are not rebuilt, so
// those members throw NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Web.UI;

namespace Telerik.Cms.Engine
{
	public abstract class ContentProviderBase : ProviderBase
	{
		private string contentExtension = ".aspx";

		/// <summary>
		/// The extension that the host appends to item urls.
		/// </summary>
		public virtual string ContentExtension
		{
			get { return this.contentExtension; }
			set { this.contentExtension = value; }
		}

		public virtual ITemplate ShareContentDialogLayoutTemplate { get { throw new NotSupportedException(); } }
		public virtual string Application { get { throw new NotSupportedException(); } }
		public virtual bool SupportsLocalization { get { throw new NotSupportedException(); } }

		public virtual string GetVariable(string name) { throw new NotSupportedException(); }
		public virtual string GetVariable(string name, bool global) { throw new NotSupportedException(); }
		public virtual void SetVariable(string name, string value) { throw new NotSupportedException(); }
		public virtual void SetVariable(string name, string value, bool global) { throw new NotSupportedException(); }

		public virtual IContent CreateContent(string mimeType) { throw new NotSupportedException(); }
		public virtual IContent CreateContent(string mimeType, Guid id) { throw new NotSupportedException(); }
		public virtual void SaveContent(IContent content, bool fireEvents) { throw new NotSupportedException(); }
		public virtual void DeleteContent(IContent content, bool fireEvents) { throw new NotSupportedException(); }
		public virtual IContent GetContent(Guid id) { throw new NotSupportedException(); }
		public virtual IContent GetContent(Guid id, string itemInfo) { throw new NotSupportedException(); }
		public virtual IList GetContent(int from, int max, string sortExp, string tagName, ContentStatus? status, string itemInfo, Guid[] parentIDs, params IMetaSearchInfo[] filter) { throw new NotSupportedException(); }
		public virtual IList GetContent(int from, int max, string sortExp, string tagName, ContentStatus? status, string itemInfo, SearchCondition itemInfoCondition, Guid[] parentIDs, params IMetaSearchInfo[] filter) { throw new NotSupportedException(); }
		public virtual IList GetContent(int from, int max, string sortExp, string tagName, ContentStatus? status, Guid[] parentIDs, params IMetaSearchInfo[] filter) { throw new NotSupportedException(); }
		public virtual int ContentCount(ContentStatus? status, Guid[] parentIDs, params IMetaSearchInfo[] filter) { throw new NotSupportedException(); }
		public virtual IList GetMetaData(params IMetaSearchInfo[] filter) { throw new NotSupportedException(); }

		public virtual IComment CreateComment(IContent item) { throw new NotSupportedException(); }
		public virtual void DeleteComment(Guid ID) { throw new NotSupportedException(); }
		public virtual void DeleteComment(IComment comment) { throw new NotSupportedException(); }
		public virtual IComment GetComment(Guid ID) { throw new NotSupportedException(); }
		public virtual IList GetComments(Guid itemId, bool showVisible, string sortExp) { throw new NotSupportedException(); }
		public virtual IList GetComments(string sortExp, int startRowIndex, int maximumRows) { throw new NotSupportedException(); }
		public virtual IList GetComments(string sortExp, int startRowIndex, int maximumRows, string filterExp) { throw new NotSupportedException(); }
		public virtual IList GetComments(Guid itemId, bool showVisible, string sortExp, string userName, out int unreadComments) { throw new NotSupportedException(); }
		public virtual void SaveComment(IComment comment) { throw new NotSupportedException(); }
		public virtual void MarkCommentAsRead(IComment comment, string userName) { throw new NotSupportedException(); }
		public virtual void MarkCommentAsUnread(IComment comment, string userName) { throw new NotSupportedException(); }

		public virtual ICategory CreateCategory() { throw new NotSupportedException(); }
		public virtual ICategory CreateCategory(string categoryName) { throw new NotSupportedException(); }
		public virtual void SaveCategory(ICategory category) { throw new NotSupportedException(); }
		public virtual void DeleteCategory(Guid categoryId) { throw new NotSupportedException(); }
		public virtual void DeleteCategory(ICategory category) { throw new NotSupportedException(); }
		public virtual ICategory GetCategory(Guid categoryId) { throw new NotSupportedException(); }
		public virtual ICategory GetCategory(string categoryName) { throw new NotSupportedException(); }
		public virtual IList GetCategories(int from, int max, string sortExp) { throw new NotSupportedException(); }
		public virtual IList GetCategories(string owner) { throw new NotSupportedException(); }
		public virtual void UpdateCategory(Guid categoryId, string categoryName) { throw new NotSupportedException(); }

		public virtual ITag CreateTag() { throw new NotSupportedException(); }
		public virtual ITag CreateTag(string tagName) { throw new NotSupportedException(); }
		public virtual void SaveTag(ITag tag) { throw new NotSupportedException(); }
		public virtual void TagContent(Guid contentId, List<string> tags) { throw new NotSupportedException(); }
		public virtual ITag GetTag(Guid tagId) { throw new NotSupportedException(); }
		public virtual ITag GetTag(string tagName) { throw new NotSupportedException(); }
		public virtual IList GetTags() { throw new NotSupportedException(); }
		public virtual IList GetTags(string sortExpression) { throw new NotSupportedException(); }
		public virtual IList GetTags(string owner, string sortExpression, bool incldueZeroContentTags) { throw new NotSupportedException(); }
		public virtual IList GetTags(Guid contentId) { throw new NotSupportedException(); }
		public virtual void DeleteTag(Guid tagId) { throw new NotSupportedException(); }
		public virtual void DeleteTag(ITag tag) { throw new NotSupportedException(); }
	}
}
