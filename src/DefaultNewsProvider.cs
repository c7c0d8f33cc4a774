/*
 * Adapts the base content provider for news items. It supplies dialog templates loaded from
 * embedded control paths, streaming options that read and write ConfigHelper.Handler, and fixed
 * key strings.
 */
using System.Resources;
using System.Web.UI;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.Data.Providers;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Web.UI;
using Telerik.News.Configuration.Handler;
using Telerik.News.Configuration;
using Telerik.Framework.Web;
using Telerik.News.Data;
using Nolics.ORMapper.Base;
using Telerik.DataAccess;

namespace Telerik.News.Data
{
    public class DefaultNewsProvider : DefaultProvider
    {
        #region Overrides
        /// <summary>
        /// Resolved from an embedded control path with NewsManager as the lookup type and this
        /// provider's Name passed along; the select dialog below works the same way with
        /// SelectContentDialog.
        /// </summary>
        public override ITemplate ShareContentDialogLayoutTemplate
        {
            get
            {
                return ControlUtils.GetTemplate(null, "Telerik.News.Resources.ControlTemplates.Backend.NewContentDialog.ascx", typeof(NewsManager), typeof(NewsManager), typeof(ShareContentDialog), this.Name);

            }
        }
        public override ITemplate SelectContentDialogLayoutTemplate
        {
            get
            {

				return ControlUtils.GetTemplate(null, "Telerik.News.Resources.ControlTemplates.Backend.SelectContentDialog.ascx", typeof(NewsManager), typeof(NewsManager), typeof(SelectContentDialog), this.Name);
            }

        }

		/// <summary>
		/// The streaming settings live in the object ConfigHelper.Handler returns, not in this
		/// provider, so a value set here is what every reader of that handler sees.
		/// </summary>
		public override long StreamingChunkSize
		{
			get
			{
				return ConfigHelper.Handler.StreamingChunkSize;
			}
			set
			{
				ConfigHelper.Handler.StreamingChunkSize = value;
			}
		}

		public override string DefaultStreamingProvider
		{
			get { return ConfigHelper.Handler.StreamingProviderName; }
		}

		public override bool StreamingIsEnabled
		{
			get
			{
				return ConfigHelper.Handler.StreamingIsEnabled;
			}
			set
			{
				ConfigHelper.Handler.StreamingIsEnabled = value;
			}
		}

		/// <summary>
		/// Fixed strings, identical for every instance of this provider.
		/// </summary>
		public override string ContentItemKey
		{
			get
			{
				return "NewsItem";
			}
		}

		public override string ContentProviderKey
		{
			get { return "NewsProv"; }
		}
		#endregion 
    }
}
