// Stand-in for the content-management host that loads the news providers: its bridge to the object
// mapper, which hands a provider the mapper's connection for a configured connection string.
using System.Configuration;
using Nolics.ORMapper.Base;

namespace Telerik.DataAccess
{
	public static class NolicsHelper
	{
		/// <summary>
		/// The connection string comes from the config file's connectionStrings; the returned
		/// provider carries name.
		/// </summary>
		public static OdbDataProvider SetConnection(string connectionStringName, string name)
		{
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionStringName];
			if(settings == null)
			{
				throw new ConfigurationErrorsException("No connection string named " + connectionStringName);
			}
			return new OdbDataProvider(name, settings.ConnectionString);
		}
	}
}
