// Stand-in for the content-management host that loads the news providers: its dialog controls and
// its template loader. Parsing markup needs a web host, which is not rebuilt, so a template puts
// its markup into the container as a LiteralControl.
using System;
using System.IO;
using System.Resources;
using System.Web.UI;

namespace Telerik.Cms.Engine.WebControls
{
	public class ShareContentDialog : Control
	{
	}
}

namespace Telerik.Cms.Web.UI
{
	public class SelectContentDialog : Control
	{
	}
}

namespace Telerik.Framework.Web
{
	public static class ControlUtils
	{
		/// <summary>
		/// With no template path, the template is the embedded resource of the assembly that holds
		/// assemblyType. A path would need the web host.
		/// </summary>
		public static ITemplate GetTemplate(string templatePath, string resourceName, Type assemblyType)
		{
			if(!string.IsNullOrEmpty(templatePath))
			{
				throw new NotSupportedException("A template path needs the web host: " + templatePath);
			}
			Stream stream = assemblyType.Assembly.GetManifestResourceStream(resourceName);
			if(stream == null)
			{
				throw new MissingManifestResourceException("No embedded resource " + resourceName + " in " + assemblyType.Assembly.FullName);
			}
			using(StreamReader reader = new StreamReader(stream))
			{
				return new MarkupTemplate(reader.ReadToEnd());
			}
		}

		public static ITemplate GetTemplate(string templatePath, string resourceName, Type assemblyType, Type contextType, Type controlType, string key)
		{
			return GetTemplate(templatePath, resourceName, assemblyType);
		}

		private class MarkupTemplate : ITemplate
		{
			private string markup;

			public MarkupTemplate(string markup)
			{
				this.markup = markup;
			}

			public void InstantiateIn(Control container)
			{
				container.Controls.Add(new LiteralControl(this.markup));
			}
		}
	}
}
