// Replacement for the object mapper Nolics.ORMapper.Base, written from this project's callers: the
// interfaces a mapped class implements, and the small types their signatures name.
using System;

namespace Nolics.ORMapper.Base
{
	/// <summary>
	/// New is the default, so an object that never sets its state is new.
	/// </summary>
	public enum OdbObjectStates
	{
		New,
		Stored,
		Deleted,
		Gone
	}

	public enum QueryCondition
	{
		Eq,
		/// <summary>SQL LIKE; the value carries its own wildcards.</summary>
		Contain
	}

	public interface IOdbView
	{
		OdbDataProvider Provider { get; }
		ObDataCache Cache { get; }
		IOdbView LoadDSData(OdbSerializationLoad serInfo);
		void LoadedDSData(GroupLoader loader);
		void SaveDSData(OdbSerializationSave serInfo);
		void Attach(OdbDataProvider provider, ObDataCache cache);
	}

	public interface IOdbClass
	{
		OdbObjectStates CurrentState { get; }
		Transaction CurrentTransaction { get; }
		ObKey GetPrimaryKey();
		ObKey GetForeignKey(int index);
		ObKey GetForeignKey(Type keyType);
		void Create(Transaction tran, OdbDataProvider provider, ObDataCache cache);
		void Delete();
		void Undelete();
		void BeginCommit();
		void Join(Transaction tran);
		void Leave(Transaction tran, bool undo);
	}

	/// <summary>
	/// Called by Transaction.Commit just before a new object is inserted.
	/// </summary>
	public interface IOdbEventCreate
	{
		void CreateObject(OdbDataProvider provider);
	}

	/// <summary>
	/// Called by OdbClassHelper.VerifyClass when a commit begins.
	/// </summary>
	public interface IOdbEventVerify
	{
		void VerifyObject();
	}

	/// <summary>
	/// The base of a mapped class's PrimaryKey; equality and hashing come from the derived key's
	/// values. Loads go through the provider they are handed, so the key keeps nothing of its own.
	/// </summary>
	public abstract class ObKey
	{
		protected ObKey(OdbDataProvider provider)
		{
		}

		protected ObKey(ObKey key)
		{
		}

		/// <summary>
		/// A search key whose values are still null.
		/// </summary>
		protected ObKey(OdbDataProvider provider, DBNull value)
		{
		}

		protected abstract bool KeysEqual(ObKey key);

		protected abstract int KeysHash();

		public abstract object[] Keys();

		public override bool Equals(object obj)
		{
			ObKey key = obj as ObKey;
			return key != null && key.GetType() == GetType() && KeysEqual(key);
		}

		public override int GetHashCode()
		{
			return KeysHash();
		}
	}

	/// <summary>
	/// Keeps no objects: every load in this replacement reads the database.
	/// </summary>
	public class ObDataCache
	{
		private static ObDataCache current = new ObDataCache();

		public static ObDataCache Current
		{
			get { return current; }
		}
	}

	/// <summary>
	/// Handed to LoadedDSData; the mapped classes here load no related objects through it.
	/// </summary>
	public class GroupLoader
	{
	}

	public class LengthException : Exception
	{
		public LengthException(string column, int length)
			: base(string.Format("{0} is longer than {1} characters.", column, length))
		{
		}
	}
}
