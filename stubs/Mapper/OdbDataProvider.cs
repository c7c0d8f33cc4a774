// Replacement for the object mapper Nolics.ORMapper.Base, written from this project's callers: one
// database, reached through Mono.Data.Sqlite with the connection string of the config file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace Nolics.ORMapper.Base
{
	public class OdbDataProvider
	{
		private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
		private string name;
		private string connectionString;

		public OdbDataProvider(string name, string connectionString)
		{
			this.name = name;
			this.connectionString = connectionString;
		}

		public string Name
		{
			get { return this.name; }
		}

		public string ConnectionString
		{
			get { return this.connectionString; }
		}

		/// <summary>
		/// Creates the tables and indexes of the mapped classes that the database lacks.
		/// </summary>
		public void Upgrade()
		{
			using(SqliteConnection connection = Open())
			{
				foreach(TableMap map in DataConnection.Maps)
				{
					string columns = "";
					foreach(ColumnMap column in map.Columns)
					{
						columns += (columns.Length == 0 ? "" : ", ") + column.Name + " " + column.SqlType + (column == map.Key ? " PRIMARY KEY" : "");
					}
					Command(connection, "CREATE TABLE IF NOT EXISTS " + map.Table + " (" + columns + ")", new object[0]).ExecuteNonQuery();
					foreach(ColumnMap column in map.Columns)
					{
						if(column.Index != null)
						{
							Command(connection, "CREATE INDEX IF NOT EXISTS " + column.Index + " ON " + map.Table + " (" + column.Name + ")", new object[0]).ExecuteNonQuery();
						}
					}
				}
			}
		}

		internal SqliteConnection Open()
		{
			SqliteConnection connection = new SqliteConnection(this.connectionString);
			connection.Open();
			return connection;
		}

		/// <summary>
		/// The values become the parameters @p0, @p1, ... in their order.
		/// </summary>
		internal static SqliteCommand Command(SqliteConnection connection, string sql, IList values)
		{
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for(int i = 0; i < values.Count; i++)
			{
				object value = values[i];
				if(value is Guid)
				{
					value = value.ToString();
				}
				else if(value is DateTime)
				{
					value = ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
				}
				else if(value is Enum)
				{
					value = Convert.ToInt32(value);
				}
				command.Parameters.AddWithValue("@p" + i, value == null ? DBNull.Value : value);
			}
			return command;
		}

		/// <summary>
		/// Loads each row that the rest of the statement selects into a new object of the type.
		/// </summary>
		internal ArrayList Load(Type type, string rest, IList values, ObDataCache cache)
		{
			TableMap map = DataConnection.Map(type);
			ArrayList loaded = new ArrayList();
			using(SqliteConnection connection = Open())
			using(SqliteDataReader reader = Command(connection, "SELECT * FROM " + map.Table + rest, values).ExecuteReader())
			{
				while(reader.Read())
				{
					Dictionary<string, object> row = new Dictionary<string, object>();
					foreach(ColumnMap column in map.Columns)
					{
						object value = reader[column.Name];
						if(value is DBNull)
						{
							value = null;
						}
						else if(column.Type == typeof(Guid))
						{
							value = new Guid((string)value);
						}
						else if(column.Type == typeof(DateTime))
						{
							value = DateTime.ParseExact((string)value, DateFormat, CultureInfo.InvariantCulture);
						}
						else
						{
							value = Convert.ChangeType(value, column.Type, CultureInfo.InvariantCulture);
						}
						row[column.Name] = value;
					}
					IOdbView view = ((IOdbView)Activator.CreateInstance(type)).LoadDSData(new OdbSerializationLoad(row, this, cache));
					view.LoadedDSData(new GroupLoader());
					loaded.Add(view);
				}
			}
			return loaded;
		}
	}
}
