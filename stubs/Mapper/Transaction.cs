// Replacement for the object mapper Nolics.ORMapper.Base, written from this project's callers: a
// unit of work whose Commit writes its members in one database transaction.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Nolics.ORMapper.Base
{
	public class Transaction
	{
		private List<IOdbClass> members = new List<IOdbClass>();

		/// <summary>
		/// Creates obj in this transaction, as a new object of the provider.
		/// </summary>
		public void Create(IOdbClass obj, OdbDataProvider provider)
		{
			obj.Create(this, provider, ObDataCache.Current);
		}

		public void Join(IOdbClass obj)
		{
			this.members.Add(obj);
			obj.Join(this);
		}

		/// <summary>
		/// Verifies every member, then inserts the new ones, deletes the deleted ones and updates
		/// the others by their original key. On a failure nothing is written and every member
		/// restores its original values; either way the members leave the transaction.
		/// </summary>
		public void Commit()
		{
			SqliteConnection connection = null;
			SqliteTransaction database = null;
			try
			{
				foreach(IOdbClass member in this.members)
				{
					member.BeginCommit();
				}
				connection = ((IOdbView)this.members[0]).Provider.Open();
				database = connection.BeginTransaction();
				foreach(IOdbClass member in this.members)
				{
					Write(connection, member);
				}
				database.Commit();
			}
			catch
			{
				if(database != null)
				{
					database.Rollback();
				}
				Leave(true);
				throw;
			}
			finally
			{
				if(connection != null)
				{
					connection.Dispose();
				}
			}
			Leave(false);
		}

		private static void Write(SqliteConnection connection, IOdbClass member)
		{
			IOdbView view = (IOdbView)member;
			TableMap map = DataConnection.Map(member.GetType());
			if(member.CurrentState == OdbObjectStates.New && member is IOdbEventCreate)
			{
				((IOdbEventCreate)member).CreateObject(view.Provider);
			}
			OdbSerializationSave save = new OdbSerializationSave();
			view.SaveDSData(save);
			List<object> values = new List<object>();
			string sql;
			if(member.CurrentState == OdbObjectStates.Deleted)
			{
				sql = "DELETE FROM " + map.Table;
			}
			else
			{
				string columns = "";
				string parameters = "";
				foreach(KeyValuePair<string, object> pair in save.Values)
				{
					string column = map.Column(pair.Key).Name;
					string separator = values.Count == 0 ? "" : ", ";
					columns += separator + column;
					parameters += separator + "@p" + values.Count;
					values.Add(pair.Value);
				}
				sql = member.CurrentState == OdbObjectStates.New
					? "INSERT INTO " + map.Table + " (" + columns + ") VALUES (" + parameters + ")"
					: "UPDATE " + map.Table + " SET (" + columns + ") = (" + parameters + ")";
			}
			if(member.CurrentState != OdbObjectStates.New)
			{
				sql += " WHERE " + map.Key.Name + " = @p" + values.Count;
				values.Add(save.Originals[map.Key.Name]);
			}
			OdbDataProvider.Command(connection, sql, values).ExecuteNonQuery();
		}

		private void Leave(bool undo)
		{
			List<IOdbClass> left = this.members;
			this.members = new List<IOdbClass>();
			foreach(IOdbClass member in left)
			{
				member.Leave(this, undo);
			}
		}
	}
}
