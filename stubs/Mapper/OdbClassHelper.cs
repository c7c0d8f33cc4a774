// Replacement for the object mapper Nolics.ORMapper.Base, written from this project's callers: the
// helpers a mapped class calls, each changing the fields that the class hands it by ref.
using System;
using System.ComponentModel;

namespace Nolics.ORMapper.Base
{
	public static class OdbClassHelper
	{
		public static void ContructClass(IOdbView obj)
		{
			// Nothing to prepare: each class initialises its own fields.
		}

		public static void CreateClass(IOdbClass obj, Transaction tran, OdbDataProvider provider, ObDataCache cache, ref OdbObjectStates state, ref OdbDataProvider objProvider, ref ObDataCache objCache)
		{
			state = OdbObjectStates.New;
			objProvider = provider;
			objCache = cache;
			tran.Join(obj);
		}

		public static void AttachProvider(IOdbView obj, OdbDataProvider provider, ObDataCache cache, ref OdbObjectStates state, ref OdbDataProvider objProvider, ref ObDataCache objCache)
		{
			objProvider = provider;
			objCache = cache;
		}

		public static void DeleteClass(IOdbClass obj, ref OdbObjectStates state)
		{
			state = OdbObjectStates.Deleted;
		}

		public static void UndeleteClass(IOdbClass obj, ref OdbObjectStates state)
		{
			if(state == OdbObjectStates.Deleted)
			{
				state = OdbObjectStates.Stored;
			}
		}

		public static void JoinTransaction(IOdbClass obj, Transaction tran, ref Transaction transaction, ref OdbObjectStates state)
		{
			transaction = tran;
		}

		/// <summary>
		/// After a commit a new object is stored and a deleted one is gone; after a rollback a
		/// deleted object is stored again.
		/// </summary>
		public static void LeaveTransaction(IOdbClass obj, Transaction tran, bool undo, ref Transaction transaction, ref OdbObjectStates state)
		{
			transaction = null;
			if(undo)
			{
				UndeleteClass(obj, ref state);
			}
			else if(state == OdbObjectStates.New)
			{
				state = OdbObjectStates.Stored;
			}
			else if(state == OdbObjectStates.Deleted)
			{
				state = OdbObjectStates.Gone;
			}
		}

		public static void BeginLoadClass(IOdbView obj, OdbSerializationLoad serInfo)
		{
			// Nothing to prepare: EndLoadClass sets the state once the fields are filled.
		}

		public static IOdbView EndLoadClass(IOdbView obj, OdbSerializationLoad serInfo, ref OdbObjectStates state, ref Transaction transaction, ref OdbDataProvider provider, ref ObDataCache cache)
		{
			state = OdbObjectStates.Stored;
			transaction = null;
			provider = serInfo.Provider;
			cache = serInfo.Cache;
			return obj;
		}

		public static void SaveClass(IOdbView obj, OdbSerializationSave serInfo)
		{
			// Nothing to add: the class writes every column itself.
		}

		/// <summary>
		/// A deleted object is about to be removed, so it has nothing to verify.
		/// </summary>
		public static void VerifyClass(IOdbClass obj)
		{
			if(obj is IOdbEventVerify && obj.CurrentState != OdbObjectStates.Deleted)
			{
				((IOdbEventVerify)obj).VerifyObject();
			}
		}

		public static void PropertyChanged(PropertyChangedEventHandler handler, object sender, string propertyName)
		{
			if(handler != null)
			{
				handler(sender, new PropertyChangedEventArgs(propertyName));
			}
		}

		public static void CheckAssign(IOdbClass obj, string property, object oldValue, object newValue)
		{
			if(obj.CurrentState == OdbObjectStates.Deleted)
			{
				throw new InvalidOperationException("A deleted object cannot change " + property + ".");
			}
		}

		public static void CheckCPAssign(IOdbClass obj, string property, object oldValue, object newValue)
		{
			CheckAssign(obj, property, oldValue, newValue);
			if(obj.CurrentState != OdbObjectStates.New && !object.Equals(oldValue, newValue))
			{
				throw new InvalidOperationException("The key " + property + " cannot change once the object is stored.");
			}
		}
	}
}
