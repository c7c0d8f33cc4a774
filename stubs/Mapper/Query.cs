// Replacement for the object mapper Nolics.ORMapper.Base, written from this project's callers: a
// query over one mapped class that holds the objects it loads.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Nolics.ORMapper.Base
{
	public class Query<T> : List<T>
	{
		private OdbDataProvider provider;
		private string orderBy;
		private string where = "";
		private List<object> values = new List<object>();

		public OdbDataProvider Provider
		{
			get { return this.provider; }
			set { this.provider = value; }
		}

		/// <summary>
		/// An SQL sort expression, used as given, e.g. "Title DESC".
		/// </summary>
		public string OrderBy
		{
			get { return this.orderBy; }
			set { this.orderBy = value; }
		}

		/// <summary>
		/// Conditions are joined in the order they are added.
		/// </summary>
		public void AndCondition(string column, QueryCondition condition, object value)
		{
			AddCondition(" AND ", column, condition, value);
		}

		public void OrCondition(string column, QueryCondition condition, object value)
		{
			AddCondition(" OR ", column, condition, value);
		}

		private void AddCondition(string join, string column, QueryCondition condition, object value)
		{
			column = DataConnection.Map(typeof(T)).Column(column).Name;
			this.where += (this.where.Length == 0 ? " WHERE " : join) + column + (condition == QueryCondition.Contain ? " LIKE @p" : " = @p") + this.values.Count;
			this.values.Add(value);
		}

		/// <summary>
		/// Loads at most max objects, starting at row from.
		/// </summary>
		public void Load(int max, int from)
		{
			List<object> paged = new List<object>(this.values);
			paged.Add(max);
			paged.Add(from);
			Load(" LIMIT @p" + this.values.Count + " OFFSET @p" + (this.values.Count + 1), paged);
		}

		public void LoadAll()
		{
			Load("", this.values);
		}

		private void Load(string limit, IList parameters)
		{
			Clear();
			string order = string.IsNullOrEmpty(this.orderBy) ? "" : " ORDER BY " + this.orderBy;
			foreach(T item in this.provider.Load(typeof(T), this.where + order + limit, parameters, ObDataCache.Current))
			{
				Add(item);
			}
		}
	}
}
