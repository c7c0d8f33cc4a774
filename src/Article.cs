/*
 * Maps a news article to the sf_stn_Article table and exposes it through the content interfaces
 * the content engine uses. Each persisted property keeps a current value, which setters change,
 * and an original value. Loading fills both from the data source and saving hands both back. A
 * commit copies current into original, and an undo copies original back into current.
 * OdbClassHelper drives the lifecycle through the provider, cache, state and transaction fields it
 * receives by reference, and calls the nn_ virtual methods as per-field hooks for loading, saving,
 * verifying, committing and rolling back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Nolics.ORMapper.Base;
using System.Collections;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.Data.Providers;

namespace Telerik.News.Data
{
	/// <summary>
	/// MetaDataProperties: 
	/// 	Summary		
	/// 	Author		
	/// 	Source		
	/// 	Publication_Date		
	/// 	Expiration_Date
	/// </summary>
	[SerializableAttribute]
	[DataSourceAttribute]
	[NObjectAttribute( TableName = "sf_stn_Article" )]
	public class Article : IContent, IOdbEventCreate, IOdbEventVerify, IOdbClass, IOdbView, INotifyPropertyChanged
	{
		/// <summary>
		/// Plain field with no persistence attribute, so it is neither loaded nor saved with the
		/// row and starts as Guid.Empty.
		/// </summary>
		public Guid ParentID
		{
			get { return parentId; }
			set { parentId = value; }
		}
		private Guid parentId = Guid.Empty;

		/// <summary>
		/// Explicit interface view of Content; the setter casts to string, so a non-string value
		/// throws InvalidCastException while null passes through.
		/// </summary>
		object IContent.Content
		{
			get
			{
				return this.Content;
			}
			set
			{
				this.Content = (string)value;
			}
		}
		/// <summary>
		/// Fixed at text/html; the setter accepts only that exact string and throws
		/// NotSupportedException for anything else, including null.
		/// </summary>
		public string MimeType
		{
			get
			{
				return "text/html";
			}
			set
			{
				if (value != "text/html")
					throw new NotSupportedException();
			}
		}
		/// <summary>
		/// Reads the name of the attached provider, so the object must first be created, loaded or
		/// attached; before that the provider field is null and this throws NullReferenceException.
		/// </summary>
		public string ProviderName
		{
			get
			{
				return (this as IOdbView).Provider.Name;
			}
		}	
		/// <summary>
		/// Held in memory only, like Languages; neither is read or written by the load and save
		/// methods.
		/// </summary>
		private string language = null;  
		public string Language
		{
			get { return language; }
			set { language = value; }
		}
		private List<string> languages = null;
		/// <summary>
		/// Created lazily as an empty list on first read, after which the same instance is
		/// returned, so callers can add to it.
		/// </summary>
		public IList<string> Languages
		{
			get 
			{
				if (languages == null)
					languages = new List<string>(0);
				return languages; 
			}
		}		
		public string ItemInfo
		{
			get
			{
				return string.Empty;
			}
			set { }
		}
		/// <summary>
		/// Maps a metadata key to its property by exact, case-sensitive match. A null or empty key
		/// returns null, but any other unlisted key, such as title in lower case, throws
		/// ArgumentException.
		/// </summary>
		public object GetMetaData(string key)
		{
			if (string.IsNullOrEmpty(key))
				return null;
			switch(key)
			{
				case "Title":
					return this.Title;
				case "Summary":
					return this.Summary;
				case "Author":
					return this.Author;
				case "Source":
					return this.Source;
				case "Publication_Date":
					return this.Publication_Date;
				case "Expiration_Date":
					return this.Expiration_Date;
				case "Thumbnail":
					return this.Thumbnail;
				default:
					throw new ArgumentException("Unknown key");
			}

		}
		/// <summary>
		/// Has no empty-key guard, so a null key falls to the default case and throws
		/// ArgumentException. Values are cast to the property type, so a date key given a string
		/// throws InvalidCastException and given null throws NullReferenceException. Each
		/// assignment goes through the property setter and raises PropertyChanged.
		/// </summary>
		public void SetMetaData(string key, object value)
		{
			switch (key)
			{
				case "Title":
					this.Title = (string)value;
					break;
				case "Summary":
					this.Summary = (string)value;
					break;
				case "Author":
					this.Author = (string)value;
					break;
				case "Source":
					this.Source = (string)value;
					break;
				case "Publication_Date":
					this.Publication_Date = (DateTime)value;
					break;
				case "Expiration_Date":
					this.Expiration_Date = (DateTime)value;
					break;
				case "Thumbnail":
					this.Thumbnail = (string)value;
					break;
				default:
					throw new ArgumentException("Unknown key");
			}
		}

		public IList Comments
		{
			get { return null; }
		}

		/// <summary>
		/// Stamps local creation time through the property setter, so the change is checked by
		/// CheckAssign and announced like any other edit.
		/// </summary>
		public void CreateObject(OdbDataProvider provider)
		{
			this.DateCreated = DateTime.Now;
		}
		/// <summary>
		/// Refreshes DateModified with local time on each verification, likewise through the
		/// setter.
		/// </summary>
		public void VerifyObject()
		{
			this.DateModified = DateTime.Now;
		}

		public int UnreadCommentsCount(string userName)
		{
			return 0;
		}
		public IList Thumbnails
		{
			get { return null; }
		}
		public string Url
		{
			get { return string.Empty; }
			set {; }
		}
		/// <summary>
		/// Appends the content extension registered for this article's provider to Url; the lookup
		/// goes through ProviderName, so it has the same attached-provider precondition.
		/// </summary>
		public string ThumbnailUrl
		{
			get
			{
				return Url + ContentManager.Providers[this.ProviderName].ContentExtension;
			}
		}
		public string UrlWithExtension
		{
			get
			{
				return Url;
			}
		}
		/// <summary>
		/// These lifecycle fields are filled by OdbClassHelper through ref parameters in Create,
		/// Attach, LoadDSData, Join and Leave; the state starts as New.
		/// </summary>
		private OdbDataProvider nn_provider = null;
		OdbDataProvider IOdbView.Provider
		{
			get { return nn_provider; }
		}
		private ObDataCache nn_cache = null;
		ObDataCache IOdbView.Cache
		{
			get { return nn_cache; }
		}
		private OdbObjectStates nn_state = OdbObjectStates.New;
		OdbObjectStates IOdbClass.CurrentState
		{
			get { return nn_state; }
		}
		private Transaction nn_transaction = null;
		Transaction IOdbClass.CurrentTransaction
		{
			get { return nn_transaction; }
		}

		/// <summary>
		/// Class constructor.
		/// </summary>
		public Article()
		{
			OdbClassHelper.ContructClass(this);
		}
		[NControlPropertyAttribute( NControlPropertyTypes.PrimaryKey )]
		[GuidValueAttribute( AutoGenGUID = true )]
		public virtual Guid ID
		{
			get
			{
				return _fld__ID;
			}
			set
			{
				OdbClassHelper.CheckCPAssign( this, "ID", _fld__ID, value );
				_fld__ID = value;
				FirePropertyChanged( "ID" );
			}
		}


		/// <summary>
		/// _fld__ fields hold current values and _org__ fields the values last loaded or committed;
		/// every persisted property below follows this same pair pattern.
		/// </summary>
		private Guid _fld__ID;
		private Guid _org__ID;

		/// <summary>
		/// The Length values in these attributes are repeated as the limits in nn_verifyData, so a
		/// change to one must be matched in the other.
		/// </summary>
		[StringValue( Length = 50 ), Index( "IX_sf_stn_Article_Title" )]
		public virtual string Title
		{
			get
			{
				return _fld__Title;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Title", _fld__Title, value );
				_fld__Title = value;
				FirePropertyChanged( "Title" );
			}
		}


		private string _fld__Title;
		private string _org__Title;

		[StringValue( Length = 250 ), Index( "IX_sf_stn_Article_Summary" )]
		public virtual string Summary
		{
			get
			{
				return _fld__Summary;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Summary", _fld__Summary, value );
				_fld__Summary = value;
				FirePropertyChanged( "Summary" );
			}
		}


		private string _fld__Summary;
		private string _org__Summary;

		[StringValue( Length = 50 ), Index( "IX_sf_stn_Article_Author" )]
		public virtual string Author
		{
			get
			{
				return _fld__Author;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Author", _fld__Author, value );
				_fld__Author = value;
				FirePropertyChanged( "Author" );
			}
		}


		private string _fld__Author;
		private string _org__Author;

		[StringValue( Length = 50 ), Index( "IX_sf_stn_Article_Source" )]
		public virtual string Source
		{
			get
			{
				return _fld__Source;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Source", _fld__Source, value );
				_fld__Source = value;
				FirePropertyChanged( "Source" );
			}
		}


		private string _fld__Source;
		private string _org__Source;

		[DateValue, Index( "IX_sf_stn_Article_Publication_Date" )]
		public virtual DateTime Publication_Date
		{
			get
			{
				return _fld__Publication_Date;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Publication_Date", _fld__Publication_Date, value );
				_fld__Publication_Date = value;
				FirePropertyChanged( "Publication_Date" );
			}
		}


		private DateTime _fld__Publication_Date;
		private DateTime _org__Publication_Date;

		[DateValue, Index( "IX_sf_stn_Article_Expiration_Date" )]
		public virtual DateTime Expiration_Date
		{
			get
			{
				return _fld__Expiration_Date;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Expiration_Date", _fld__Expiration_Date, value );
				_fld__Expiration_Date = value;
				FirePropertyChanged( "Expiration_Date" );
			}
		}


		private DateTime _fld__Expiration_Date;
		private DateTime _org__Expiration_Date;

		/// <summary>
		/// Set automatically by CreateObject, as DateModified is by VerifyObject, although both
		/// setters stay public.
		/// </summary>
		[DateValue, Index( "IX_ContentBase_DateCreated" )]
		public virtual DateTime DateCreated
		{
			get
			{
				return _fld__DateCreated;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "DateCreated", _fld__DateCreated, value );
				_fld__DateCreated = value;
				FirePropertyChanged( "DateCreated" );
			}
		}


		private DateTime _fld__DateCreated;
		private DateTime _org__DateCreated;

		[DateValue, Index( "IX_ContentBase_Modified" )]
		public virtual DateTime DateModified
		{
			get
			{
				return _fld__DateModified;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "DateModified", _fld__DateModified, value );
				_fld__DateModified = value;
				FirePropertyChanged( "DateModified" );
			}
		}


		private DateTime _fld__DateModified;
		private DateTime _org__DateModified;

		[StringValue( Length = 256 )]
		public virtual string Thumbnail
		{
			get
			{
				return _fld__Thumbnail;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Thumbnail", _fld__Thumbnail, value );
				_fld__Thumbnail = value;
				FirePropertyChanged( "Thumbnail" );
			}
		}


		private string _fld__Thumbnail;
		private string _org__Thumbnail;

		[StringValue()]
		public virtual string Content
		{
			get
			{
				return _fld__Content;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Content", _fld__Content, value );
				_fld__Content = value;
				FirePropertyChanged( "Content" );
			}
		}


		private string _fld__Content;
		private string _org__Content;

		[StringValue( Length = 50 )]
		public virtual string Owner
		{
			get
			{
				return _fld__Owner;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Owner", _fld__Owner, value );
				_fld__Owner = value;
				FirePropertyChanged( "Owner" );
			}
		}


		private string _fld__Owner;
		private string _org__Owner;

		/// <summary>
		/// Stored as its integer value; nn_SaveDSData casts it to int and loading converts it back
		/// through EnumValueAttribute.
		/// </summary>
		[Index( "IX_sf_stn_Article_Status" )]
		[EnumValue()]
		public virtual ContentStatus Status
		{
			get
			{
				return _fld__Status;
			}
			set
			{
				OdbClassHelper.CheckAssign( this, "Status", _fld__Status, value );
				_fld__Status = value;
				FirePropertyChanged( "Status" );
			}
		}


		private ContentStatus _fld__Status;
		private ContentStatus _org__Status;
		/// <summary>
		/// Excluded from serialization, so handlers attached to the event are not serialized along
		/// with the article.
		/// </summary>
		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Each property setter calls this after storing the new value, so handlers see the updated
		/// state.
		/// </summary>
		public virtual void FirePropertyChanged( string propertyName )
		{
			OdbClassHelper.PropertyChanged( PropertyChanged, this, propertyName );
		}

		/// <summary>
		/// An ID still equal to default(Guid) yields a key built with DBNull, which the nested
		/// class describes as a search key; any other ID yields an entity key. Both use the current
		/// provider, which is null until the object is attached.
		/// </summary>
		ObKey IOdbClass.GetPrimaryKey()
		{
			if ( this._fld__ID == default( Guid ) )
				return new PrimaryKey( this.nn_provider, DBNull.Value );
			else
				return new PrimaryKey( this.nn_provider, this._fld__ID );
		}

		/// <summary>
		/// The helper is told the load is starting, then the fields are copied out of serInfo, and
		/// EndLoadClass sets state, transaction, provider and cache through the refs; the method
		/// returns what EndLoadClass returns, not this.
		/// </summary>
		IOdbView IOdbView.LoadDSData( OdbSerializationLoad serInfo )
		{
			OdbClassHelper.BeginLoadClass( this, serInfo );
			nn_LoadDSData( serInfo );
			return OdbClassHelper.EndLoadClass( this, serInfo, ref nn_state, ref nn_transaction, ref nn_provider, ref nn_cache );
		}

		/// <summary>
		/// Each column is read twice, with the flag false for the current value and true for the
		/// original, so a loaded object carries both. Guid, date and enum columns pass through the
		/// attribute converters, while strings are cast directly.
		/// </summary>
		protected virtual void nn_LoadDSData( OdbSerializationLoad serInfo )
		{
			_fld__ID = (System.Guid)GuidValueAttribute.ValueFromDS( serInfo.GetValue( "ID", false ) );
			_org__ID = (System.Guid)GuidValueAttribute.ValueFromDS( serInfo.GetValue( "ID", true ) );
			_fld__Title = (string)serInfo.GetValue( "Title", false );
			_org__Title = (string)serInfo.GetValue( "Title", true );
			_fld__Summary = (string)serInfo.GetValue( "Summary", false );
			_org__Summary = (string)serInfo.GetValue( "Summary", true );
			_fld__Author = (string)serInfo.GetValue( "Author", false );
			_org__Author = (string)serInfo.GetValue( "Author", true );
			_fld__Source = (string)serInfo.GetValue( "Source", false );
			_org__Source = (string)serInfo.GetValue( "Source", true );
			_fld__Publication_Date = (System.DateTime)DateValueAttribute.ValueFromDS( serInfo.GetValue( "Publication_Date", false ) );
			_org__Publication_Date = (System.DateTime)DateValueAttribute.ValueFromDS( serInfo.GetValue( "Publication_Date", true ) );
			_fld__Expiration_Date = (System.DateTime)DateValueAttribute.ValueFromDS( serInfo.GetValue( "Expiration_Date", false ) );
			_org__Expiration_Date = (System.DateTime)DateValueAttribute.ValueFromDS( serInfo.GetValue( "Expiration_Date", true ) );
			_fld__DateCreated = (System.DateTime)DateValueAttribute.ValueFromDS( serInfo.GetValue( "DateCreated", false ) );
			_org__DateCreated = (System.DateTime)DateValueAttribute.ValueFromDS( serInfo.GetValue( "DateCreated", true ) );
			_fld__DateModified = (System.DateTime)DateValueAttribute.ValueFromDS( serInfo.GetValue( "DateModified", false ) );
			_org__DateModified = (System.DateTime)DateValueAttribute.ValueFromDS( serInfo.GetValue( "DateModified", true ) );
			_fld__Thumbnail = (string)serInfo.GetValue( "Thumbnail", false );
			_org__Thumbnail = (string)serInfo.GetValue( "Thumbnail", true );
			_fld__Content = (string)serInfo.GetValue( "Content", false );
			_org__Content = (string)serInfo.GetValue( "Content", true );
			_fld__Owner = (string)serInfo.GetValue( "Owner", false );
			_org__Owner = (string)serInfo.GetValue( "Owner", true );
			_fld__Status = (Telerik.Cms.Engine.ContentStatus)EnumValueAttribute.ValueFromDS( serInfo.GetValue( "Status", false ) );
			_org__Status = (Telerik.Cms.Engine.ContentStatus)EnumValueAttribute.ValueFromDS( serInfo.GetValue( "Status", true ) );
		}

		void IOdbView.LoadedDSData( GroupLoader loader )
		{
			nn_LoadedDSData( loader );
		}


		protected virtual void nn_LoadedDSData( GroupLoader loader ) {}

		/// <summary>
		/// SaveClass runs before the field values are written.
		/// </summary>
		void IOdbView.SaveDSData( OdbSerializationSave serInfo )
		{
			OdbClassHelper.SaveClass( this, serInfo );
			nn_SaveDSData( serInfo );
		}

		/// <summary>
		/// Writes each column as a current and original pair with its type; Status goes out as int.
		/// A new persisted property must be added here and in nn_LoadDSData, nn_undo and
		/// nn_committed, plus nn_verifyData if it is a string with a limit.
		/// </summary>
		protected virtual void nn_SaveDSData( OdbSerializationSave serInfo )
		{
			serInfo.SetValue( "ID", this, GuidValueAttribute.ValueToDS( _fld__ID ), GuidValueAttribute.ValueToDS( _org__ID ), typeof( System.Guid ) );
			serInfo.SetValue( "Title", this, _fld__Title, _org__Title, typeof( string ) );
			serInfo.SetValue( "Summary", this, _fld__Summary, _org__Summary, typeof( string ) );
			serInfo.SetValue( "Author", this, _fld__Author, _org__Author, typeof( string ) );
			serInfo.SetValue( "Source", this, _fld__Source, _org__Source, typeof( string ) );
			serInfo.SetValue( "Publication_Date", this, DateValueAttribute.ValueToDS( _fld__Publication_Date ), DateValueAttribute.ValueToDS( _org__Publication_Date ), typeof( System.DateTime ) );
			serInfo.SetValue( "Expiration_Date", this, DateValueAttribute.ValueToDS( _fld__Expiration_Date ), DateValueAttribute.ValueToDS( _org__Expiration_Date ), typeof( System.DateTime ) );
			serInfo.SetValue( "DateCreated", this, DateValueAttribute.ValueToDS( _fld__DateCreated ), DateValueAttribute.ValueToDS( _org__DateCreated ), typeof( System.DateTime ) );
			serInfo.SetValue( "DateModified", this, DateValueAttribute.ValueToDS( _fld__DateModified ), DateValueAttribute.ValueToDS( _org__DateModified ), typeof( System.DateTime ) );
			serInfo.SetValue( "Thumbnail", this, _fld__Thumbnail, _org__Thumbnail, typeof( string ) );
			serInfo.SetValue( "Content", this, _fld__Content, _org__Content, typeof( string ) );
			serInfo.SetValue( "Owner", this, _fld__Owner, _org__Owner, typeof( string ) );
			serInfo.SetValue( "Status", this, (int)_fld__Status, (int)_org__Status, typeof( int ) );
		}

		/// <summary>
		/// Creates a new object and writes this to the Data Source.
		/// </summary>
		/// <param name="tran">The transaction context in which the creation is to be performed</param>
		/// <param name="provider">The data provider to use.</param>
		/// <param name="cache">The data cache to use.</param>
		public virtual void Create( Transaction tran, OdbDataProvider provider, ObDataCache cache )
		{
			// A fresh ID is generated only when none was set, so a caller-assigned ID is kept.
			// nn_committed then makes the current values the originals before the row is created,
			// so a later undo returns to the created state rather than to blank fields.
			if ( _fld__ID == default( Guid ) )
				_fld__ID = Guid.NewGuid(); 

			nn_committed();
			OdbClassHelper.CreateClass( this, tran, provider, cache, ref nn_state, ref nn_provider, ref nn_cache );
		}
		void IOdbClass.Undelete()
		{
			OdbClassHelper.UndeleteClass( this, ref nn_state );
		}
		void IOdbView.Attach( OdbDataProvider provider, ObDataCache cache )
		{
			OdbClassHelper.AttachProvider( this, provider, cache, ref nn_state, ref nn_provider, ref nn_cache );
		}

		/// <summary>
		/// Deletes the object from the Data Source.  The object will still exist in memory and
		/// may be recreated at a later time using Create.
		/// </summary>
		public virtual void Delete()
		{
			// The subclass hook runs before the helper changes the state.
			nn_DeleteObject();
			OdbClassHelper.DeleteClass( this, ref nn_state );
		}

		protected virtual void nn_DeleteObject() {}

		void IOdbClass.BeginCommit()
		{
			// The helper's checks run first, then the length checks; a LengthException from
			// nn_verifyData stops the commit.
			OdbClassHelper.VerifyClass( this );
			nn_verifyData();
		}

		/// <summary>
		/// Limits match the StringValue lengths: a 51-character Title throws
		/// LengthException("Title", 50), while exactly 50 passes. Null values are skipped, and
		/// Content, which has no length limit, is not checked.
		/// </summary>
		protected virtual void nn_verifyData()
		{
			if ( Title != null && Title.Length > 50 )
				throw new LengthException( "Title", 50 );
			if ( Summary != null && Summary.Length > 250 )
				throw new LengthException( "Summary", 250 );
			if ( Author != null && Author.Length > 50 )
				throw new LengthException( "Author", 50 );
			if ( Source != null && Source.Length > 50 )
				throw new LengthException( "Source", 50 );
			if ( Thumbnail != null && Thumbnail.Length > 256 )
				throw new LengthException( "Thumbnail", 256 );
			if ( Owner != null && Owner.Length > 50 )
				throw new LengthException( "Owner", 50 );
		}
		void IOdbClass.Join( Transaction tran )
		{
			OdbClassHelper.JoinTransaction( this, tran, ref nn_transaction, ref nn_state );
		}
		void IOdbClass.Leave( Transaction tran, bool undo )
		{
			// The helper updates transaction and state first. Then an undo rolls fields back to
			// their originals, while a commit promotes current values to originals so the next
			// rollback returns to this point.
			OdbClassHelper.LeaveTransaction( this, tran, undo, ref nn_transaction, ref nn_state );
			if ( undo )
				nn_undo();
			else
				nn_committed();
		}

		/// <summary>
		/// Example: an article loaded with Title A, changed to B and then rolled back reads A
		/// again, and its originals stay A.
		/// </summary>
		protected virtual void nn_undo()
		{
			_fld__ID = _org__ID;
			_fld__Title = _org__Title;
			_fld__Summary = _org__Summary;
			_fld__Author = _org__Author;
			_fld__Source = _org__Source;
			_fld__Publication_Date = _org__Publication_Date;
			_fld__Expiration_Date = _org__Expiration_Date;
			_fld__DateCreated = _org__DateCreated;
			_fld__DateModified = _org__DateModified;
			_fld__Thumbnail = _org__Thumbnail;
			_fld__Content = _org__Content;
			_fld__Owner = _org__Owner;
			_fld__Status = _org__Status;
		}

		protected virtual void nn_committed()
		{
			_org__ID = _fld__ID;
			_org__Title = _fld__Title;
			_org__Summary = _fld__Summary;
			_org__Author = _fld__Author;
			_org__Source = _fld__Source;
			_org__Publication_Date = _fld__Publication_Date;
			_org__Expiration_Date = _fld__Expiration_Date;
			_org__DateCreated = _fld__DateCreated;
			_org__DateModified = _fld__DateModified;
			_org__Thumbnail = _fld__Thumbnail;
			_org__Content = _fld__Content;
			_org__Owner = _fld__Owner;
			_org__Status = _fld__Status;
		}

		/// <summary>
		/// Article declares no foreign keys, so both overloads return null for any index or type.
		/// </summary>
		ObKey IOdbClass.GetForeignKey( int index )
		{
			return nn_GetForeignKey( index );
		}
		ObKey IOdbClass.GetForeignKey( Type keyType )
		{
			return nn_GetForeignKey( keyType );
		}

		protected virtual ObKey nn_GetForeignKey( int index )
		{
			return null;
		}

		protected virtual ObKey nn_GetForeignKey( Type keyType )
		{
			return null;
		}

		/// <summary>
		/// Serializeable primary-key class for Article.
		/// </summary>
		/// <remarks>
		/// This is a Search Key( if the primary key contains a NULL value ) or a valid Entity key.
		///
		/// Primary keys may be created using:
		///  -	OdbFactory.CreateKey
		///  -	Constructor that's passed the value for each key property.
		/// 
		/// Primary keys may be tested using:
		///  -	IsNull
		/// </remarks>
		[SerializableAttribute]
		public class PrimaryKey: ObKey
		{
			private Guid f__ID;
			public PrimaryKey( OdbDataProvider _provider, Guid p__ID )
				: base( _provider )
			{
				f__ID = p__ID;
			}
			/// <summary>
			/// Copies the first element of another key's value array, which must be a Guid; an
			/// empty array throws IndexOutOfRangeException and any other element type throws
			/// InvalidCastException.
			/// </summary>
			public PrimaryKey( ObKey key )
				: base( key )
			{
				object[] keys = key.Keys();
				f__ID = (System.Guid)keys[0];
			}
			/// <summary>
			/// Builds the null form used for unsaved articles; f__ID keeps default(Guid).
			/// </summary>
			public PrimaryKey( OdbDataProvider _provider, DBNull _null ) 
				: base( _provider, _null )
			{
			}
			/// <summary>
			/// Compares only the Guid, and casts the other key to PrimaryKey to reach it.
			/// </summary>
			protected override bool KeysEqual( ObKey key )
			{
				return f__ID == ((PrimaryKey)key).f__ID;
			}
			/// <summary>
			/// Hashes the same Guid that KeysEqual compares, so equal keys hash alike.
			/// </summary>
			protected override int KeysHash()
			{
				return f__ID.GetHashCode();
			}
			/// <summary>
			/// Returns a new single-element array on each call, the shape the ObKey constructor
			/// above reads back.
			/// </summary>
			public override object[] Keys()
			{
				object[] o = new object[1];
				o[0] = f__ID;
				return o;
			}
		}

	} // Article
}
