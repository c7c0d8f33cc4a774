// Replacement for the object mapper Nolics.ORMapper.Base, written from this project's callers: the
// attributes that mark a class and its properties for mapping, and the value conversions they offer.
using System;

namespace Nolics.ORMapper.Base
{
	public enum NControlPropertyTypes
	{
		PrimaryKey
	}

	/// <summary>
	/// Marks a mapped class; TableName is the table that holds its rows.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class NObjectAttribute : Attribute
	{
		public string TableName;
		public string ClassName;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class DataSourceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class NControlPropertyAttribute : Attribute
	{
		public NControlPropertyTypes Type;

		public NControlPropertyAttribute(NControlPropertyTypes type)
		{
			this.Type = type;
		}
	}

	/// <summary>
	/// Names the index that Upgrade creates on the column.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class IndexAttribute : Attribute
	{
		public string Name;

		public IndexAttribute(string name)
		{
			this.Name = name;
		}
	}

	/// <summary>
	/// A text column; a Length of 0 leaves it unbounded.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class StringValueAttribute : Attribute
	{
		public int Length;
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class GuidValueAttribute : Attribute
	{
		public bool AutoGenGUID;

		public static object ValueFromDS(object value)
		{
			return (value == null || value is DBNull) ? Guid.Empty : (Guid)value;
		}

		public static object ValueToDS(Guid value)
		{
			return value == Guid.Empty ? (object)DBNull.Value : value;
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class DateValueAttribute : Attribute
	{
		public static object ValueFromDS(object value)
		{
			return (value == null || value is DBNull) ? DateTime.MinValue : (DateTime)value;
		}

		public static object ValueToDS(DateTime value)
		{
			return value == DateTime.MinValue ? (object)DBNull.Value : value;
		}
	}

	/// <summary>
	/// An enum column, stored as its Int32 value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class EnumValueAttribute : Attribute
	{
		public static object ValueFromDS(object value)
		{
			return (value == null || value is DBNull) ? 0 : Convert.ToInt32(value);
		}
	}
}
