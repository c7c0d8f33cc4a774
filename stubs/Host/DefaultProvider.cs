// Stand-in for the content-management host that loads the news providers: the host's generic
// content provider, declaring what its news flavour overrides. The host's own answers are not
// rebuilt, so those members throw NotSupportedException.
using System;
using System.Web.UI;

namespace Telerik.Cms.Engine.Data.Providers
{
	public class DefaultProvider : ContentProviderBase
	{
		public virtual ITemplate SelectContentDialogLayoutTemplate { get { throw new NotSupportedException(); } }
		public virtual long StreamingChunkSize { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public virtual string DefaultStreamingProvider { get { throw new NotSupportedException(); } }
		public virtual bool StreamingIsEnabled { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public virtual string ContentItemKey { get { throw new NotSupportedException(); } }
		public virtual string ContentProviderKey { get { throw new NotSupportedException(); } }
	}
}
