/*
 * Turns the config file's news section into streaming settings kept on the handler itself, which
 * ConfigHelper holds as the one shared instance. Create sets only the fields whose attribute is
 * present and returns this same object for ConfigHelper to cast back, so an omitted attribute, or
 * no section at all, leaves 0, null or false.
 */
using System.Configuration;
using System.Xml;

namespace Telerik.News.Configuration.Handler
{
	/// <summary>
	/// Reads the news section of the config file, e.g.
	/// &lt;news streamingChunkSize="65536" streamingProviderName="Files" streamingIsEnabled="true" /&gt;.
	/// An attribute that is left out keeps its default.
	/// </summary>
	public class NewsSectionHandler : IConfigurationSectionHandler
	{
		private long streamingChunkSize;
		private string streamingProviderName;
		private bool streamingIsEnabled;

		public object Create(object parent, object configContext, XmlNode section)
		{
			XmlAttribute attribute = section.Attributes["streamingChunkSize"];
			if(attribute != null)
			{
				// XmlConvert.ToInt64 throws FormatException for a value such as "64K"; only plain
				// integers pass.
				this.streamingChunkSize = XmlConvert.ToInt64(attribute.Value);
			}
			attribute = section.Attributes["streamingProviderName"];
			if(attribute != null)
			{
				this.streamingProviderName = attribute.Value;
			}
			attribute = section.Attributes["streamingIsEnabled"];
			if(attribute != null)
			{
				// XmlConvert accepts only "true", "false", "1" or "0", so "True" throws.
				this.streamingIsEnabled = XmlConvert.ToBoolean(attribute.Value);
			}
			return this;
		}

		public long StreamingChunkSize
		{
			get { return this.streamingChunkSize; }
			set { this.streamingChunkSize = value; }
		}

		public string StreamingProviderName
		{
			get { return this.streamingProviderName; }
		}

		public bool StreamingIsEnabled
		{
			get { return this.streamingIsEnabled; }
			set { this.streamingIsEnabled = value; }
		}
	}
}
