// Replacement for the object mapper Nolics.ORMapper.Base, written from this project's callers:
// loading one object by its key, and the row values handed to and taken from a mapped class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Nolics.ORMapper.Base
{
	public static class OdbClass
	{
		/// <summary>
		/// Loads the row with the key of obj into a new object of obj's class; null when there is
		/// no such row.
		/// </summary>
		public static IOdbClass LoadByPrimaryKey(IOdbClass obj, OdbDataProvider provider, ObDataCache cache)
		{
			TableMap map = DataConnection.Map(obj.GetType());
			ArrayList loaded = provider.Load(obj.GetType(), " WHERE " + map.Key.Name + " = @p0", obj.GetPrimaryKey().Keys(), cache);
			return loaded.Count == 0 ? null : (IOdbClass)loaded[0];
		}
	}

	/// <summary>
	/// One loaded row; on a load the current and the original values are the same.
	/// </summary>
	public class OdbSerializationLoad
	{
		private Dictionary<string, object> row;
		internal OdbDataProvider Provider;
		internal ObDataCache Cache;

		internal OdbSerializationLoad(Dictionary<string, object> row, OdbDataProvider provider, ObDataCache cache)
		{
			this.row = row;
			this.Provider = provider;
			this.Cache = cache;
		}

		public object GetValue(string column, bool original)
		{
			return this.row[column];
		}
	}

	/// <summary>
	/// The values a class writes.
	/// </summary>
	public class OdbSerializationSave
	{
		internal Dictionary<string, object> Values = new Dictionary<string, object>();
		internal Dictionary<string, object> Originals = new Dictionary<string, object>();

		public void SetValue(string column, object obj, object value, object original, Type type)
		{
			this.Values[column] = ToType(value, type);
			this.Originals[column] = ToType(original, type);
		}

		private static object ToType(object value, Type type)
		{
			return (value == null || value is DBNull) ? DBNull.Value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
