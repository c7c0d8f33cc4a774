// Stand-in for the content-management host that loads the news providers: the content item that a
// provider hands the host, and the types that the provider signatures name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Provider;
using Nolics.ORMapper.Base;

namespace Telerik.Cms.Engine
{
	public enum ContentStatus
	{
		Draft,
		Published,
		Unpublished
	}

	/// <summary>
	/// An item of content; Title, Summary and the other fields travel through Get/SetMetaData.
	/// </summary>
	public interface IContent
	{
		Guid ID { get; set; }
		Guid ParentID { get; set; }
		object Content { get; set; }
		string MimeType { get; set; }
		string ProviderName { get; }
		string Language { get; set; }
		IList<string> Languages { get; }
		string ItemInfo { get; set; }
		object GetMetaData(string key);
		void SetMetaData(string key, object value);
		IList Comments { get; }
		int UnreadCommentsCount(string userName);
		IList Thumbnails { get; }
		string Url { get; set; }
		string ThumbnailUrl { get; }
		string UrlWithExtension { get; }
		DateTime DateCreated { get; set; }
		DateTime DateModified { get; set; }
		string Owner { get; set; }
		ContentStatus Status { get; set; }
	}

	/// <summary>
	/// One filter that the host hands a provider: a field, a condition and a value.
	/// </summary>
	public interface IMetaSearchInfo
	{
		string Key { get; }
		QueryCondition Condition { get; }
		object Value { get; }
	}

	public class MetaSearchInfo : IMetaSearchInfo
	{
		private string key;
		private QueryCondition condition;
		private object value;

		public MetaSearchInfo(string key, QueryCondition condition, object value)
		{
			this.key = key;
			this.condition = condition;
			this.value = value;
		}

		public string Key { get { return this.key; } }
		public QueryCondition Condition { get { return this.condition; } }
		public object Value { get { return this.value; } }
	}

	public interface ITag
	{
		IList TaggedContent { get; }
	}

	public interface ITaggedContent
	{
		Guid ContentID { get; }
	}

	public interface IComment
	{
	}

	public interface ICategory
	{
	}

	public interface IMetaData
	{
	}

	public enum SearchCondition
	{
	}

	/// <summary>
	/// The providers that the host has loaded, by name.
	/// </summary>
	public static class ContentManager
	{
		private static ContentProviderCollection providers = new ContentProviderCollection();

		public static ContentProviderCollection Providers
		{
			get { return providers; }
		}
	}

	public class ContentProviderCollection : ProviderCollection
	{
		public new ContentProviderBase this[string name]
		{
			get { return (ContentProviderBase)base[name]; }
		}
	}
}
