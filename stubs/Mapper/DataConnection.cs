// Replacement for the object mapper Nolics.ORMapper.Base, written from this project's callers: the
// mapping of classes to tables, learned from their attributes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Nolics.ORMapper.Base
{
	public static class DataConnection
	{
		private static Dictionary<Type, TableMap> maps = new Dictionary<Type, TableMap>();

		/// <summary>
		/// Learns every class of the assembly that carries NObjectAttribute. The flag is not read
		/// by this replacement.
		/// </summary>
		public static void Initialize(bool option, Assembly assembly)
		{
			foreach(Type type in assembly.GetTypes())
			{
				NObjectAttribute nobject = (NObjectAttribute)Attribute.GetCustomAttribute(type, typeof(NObjectAttribute));
				if(nobject == null)
				{
					continue;
				}
				TableMap map = new TableMap();
				map.Table = nobject.TableName;
				foreach(PropertyInfo property in type.GetProperties())
				{
					ColumnMap column = new ColumnMap();
					column.Name = property.Name;
					StringValueAttribute text = (StringValueAttribute)Attribute.GetCustomAttribute(property, typeof(StringValueAttribute));
					if(text != null)
					{
						column.Type = typeof(string);
						column.SqlType = text.Length > 0 ? "VARCHAR(" + text.Length + ")" : "TEXT";
					}
					else if(Attribute.IsDefined(property, typeof(EnumValueAttribute)))
					{
						column.Type = typeof(int);
						column.SqlType = "INTEGER";
					}
					else if(Attribute.IsDefined(property, typeof(DateValueAttribute)) || Attribute.IsDefined(property, typeof(GuidValueAttribute)))
					{
						// Both are stored as text; OdbDataProvider converts them.
						column.Type = property.PropertyType;
						column.SqlType = "TEXT";
					}
					else
					{
						continue;
					}
					IndexAttribute index = (IndexAttribute)Attribute.GetCustomAttribute(property, typeof(IndexAttribute));
					if(index != null)
					{
						column.Index = index.Name;
					}
					NControlPropertyAttribute control = (NControlPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(NControlPropertyAttribute));
					if(control != null && control.Type == NControlPropertyTypes.PrimaryKey)
					{
						map.Key = column;
					}
					map.Columns.Add(column);
				}
				lock(maps)
				{
					maps[type] = map;
				}
			}
		}

		internal static TableMap Map(Type type)
		{
			lock(maps)
			{
				TableMap map;
				if(!maps.TryGetValue(type, out map))
				{
					throw new InvalidOperationException("Not a mapped class: " + type.FullName);
				}
				return map;
			}
		}

		internal static List<TableMap> Maps
		{
			get
			{
				lock(maps)
				{
					return new List<TableMap>(maps.Values);
				}
			}
		}
	}

	internal class TableMap
	{
		public string Table;
		public ColumnMap Key;
		public List<ColumnMap> Columns = new List<ColumnMap>();

		/// <summary>
		/// Refuses a column name that the mapping does not know, so only known names reach SQL.
		/// </summary>
		public ColumnMap Column(string name)
		{
			foreach(ColumnMap column in this.Columns)
			{
				if(column.Name == name)
				{
					return column;
				}
			}
			throw new ArgumentException("Unknown column: " + name);
		}
	}

	internal class ColumnMap
	{
		public string Name;
		public Type Type;
		public string SqlType;
		public string Index;
	}
}
