/*
 * Maps one name/value row onto the ORM so callers can load, create, edit, delete and commit it
 * through a Transaction. Each persisted property is kept twice: a current value the setters change
 * and an original value from the last load or commit. Loading fills both copies, saving hands both
 * to the serializer, and leaving a transaction either rolls the current values back to the
 * originals or makes them the new originals. The provider, cache, transaction and state fields are
 * written only by OdbClassHelper calls that take them by ref. BeginCommit enforces the column
 * lengths before anything is written.
 */
using System;
using System.Data;
using System.ComponentModel;
using Nolics.ORMapper.Base;

namespace Telerik.News.Data
{
[NObject(ClassName="StnVariable", TableName="sf_stn_Variables")]
[DataSource]
public class Variable : IOdbClass, IOdbView, INotifyPropertyChanged
{
  #region Internal Components
  /// <summary>
  /// These four fields are assigned only through ref arguments to OdbClassHelper (EndLoadClass,
  /// CreateClass, AttachProvider, JoinTransaction, LeaveTransaction, DeleteClass, UndeleteClass),
  /// never directly in this class.
  /// </summary>
  private OdbDataProvider nn_provider;
  private ObDataCache nn_cache;
  private Transaction nn_transaction;
  private OdbObjectStates nn_state;
  #endregion

  #region Constructors
  public Variable() : base()
  {
    OdbClassHelper.ContructClass(this);
  }
  #endregion

  #region "Internal Properties"
  OdbDataProvider IOdbView.Provider {
    get {
      return this.nn_provider;
    }
  }
  
  ObDataCache IOdbView.Cache {
    get {
      return this.nn_cache;
    }
  }
  
  OdbObjectStates IOdbClass.CurrentState {
    get {
      return this.nn_state;
    }
  }
  
  Transaction IOdbClass.CurrentTransaction {
    get {
      return this.nn_transaction;
    }
  }
  #endregion

  #region "Field Variables"
  /// <summary>
  /// The _fld field holds the value the setters change, and the _org field holds the value from the
  /// last load or commit; nn_undo and nn_committed copy between the two.
  /// </summary>
  private String _fld__Name;
  private String _org__Name;
  #endregion

  #region "Properties to access internal fields"
  [NControlProperty(NControlPropertyTypes.PrimaryKey)]
  [StringValue(Length=50)]
  public virtual String Name {
    get {
      return this._fld__Name;
    }
    set {
      // Name is the primary key, so its setter goes through CheckCPAssign, while Value's setter
      // uses CheckAssign.
      OdbClassHelper.CheckCPAssign(this, "Name", this._fld__Name, value);
      this._fld__Name = value;
      this.FirePropertyChanged("Name");
    }
  }
  
  private String _fld__Value;
  private String _org__Value;
  [StringValue(Length=256)]
  public virtual String Value {
    get {
      return this._fld__Value;
    }
    set {
      OdbClassHelper.CheckAssign(this, "Value", this._fld__Value, value);
      this._fld__Value = value;
      this.FirePropertyChanged("Value");
    }
  }
  #endregion

  #region Notify Property Changed Implementation
  private event PropertyChangedEventHandler _propertyChanged;
  /// <summary>
  /// The add and remove accessors lock the instance, so handlers registered from several threads do
  /// not overwrite each other's changes to the delegate.
  /// </summary>
  public event PropertyChangedEventHandler PropertyChanged {
    add {
      lock(this) {
        this._propertyChanged += value;
      }
    }
    remove {
      lock(this) {
        this._propertyChanged -= value;
      }
    }
  }
  
  public virtual void FirePropertyChanged(string propertyName) {
    OdbClassHelper.PropertyChanged(this._propertyChanged, this, propertyName);
  }
  #endregion
  #region Primary Key class
  public class PrimaryKey : ObKey
  {
    private String f__Name;
    public PrimaryKey(OdbDataProvider _provider, String p__Name) : 
        base(_provider)
    {
      this.f__Name = p__Name;
    }
    
    public PrimaryKey(ObKey key) : 
        base(key)
    {
      // This takes the first element of the key's Keys() array as the name, matching the
      // single-element array that Keys() below returns.
      object[] k = key.Keys();
      this.f__Name = ((String)(k[0]));
    }
    
    public PrimaryKey(OdbDataProvider _provider, DBNull _null) : 
        base(_provider, _null)
    {
    }
    
    protected override Boolean KeysEqual(ObKey key)
    {
      return (this.f__Name == ((PrimaryKey)(key)).f__Name);
    }
    
    protected override int KeysHash()
    {
      return this.f__Name.GetHashCode();
    }
    
    public override object[] Keys()
    {
      object[] keys = new object[1];
      keys[0] = this.f__Name;
      return keys;
    }
  }
  #endregion


  ObKey IOdbClass.GetPrimaryKey()
  {
    // A null Name produces a key built from DBNull.Value instead of a key holding a null string.
    if ((this._fld__Name == null)) {
      return new PrimaryKey(this.nn_provider, DBNull.Value);
    }
    else {
      return new PrimaryKey(this.nn_provider, this._fld__Name);
    }
  }
  
  #region "Load Support Methods for DataSource"
  IOdbView IOdbView.LoadDSData(OdbSerializationLoad serInfo)
  {
    OdbClassHelper.BeginLoadClass(this, serInfo);
    this.nn_LoadDSData(serInfo);
    return OdbClassHelper.EndLoadClass(this, serInfo, ref this.nn_state, ref this.nn_transaction, ref this.nn_provider, ref this.nn_cache);
  }
  
  protected virtual void nn_LoadDSData(OdbSerializationLoad serInfo)
  {
    // The false and true flags fill the current and original fields respectively, so a freshly
    // loaded object starts with both copies set.
    this._fld__Name = ((String)(serInfo.GetValue("Name", false)));
    this._org__Name = ((String)(serInfo.GetValue("Name", true)));
    this._fld__Value = ((String)(serInfo.GetValue("Value", false)));
    this._org__Value = ((String)(serInfo.GetValue("Value", true)));
  }
  
  void IOdbView.LoadedDSData(GroupLoader loader)
  {
    this.nn_LoadedDSData(loader);
  }
  
  protected virtual void nn_LoadedDSData(GroupLoader loader)
  {
  }
  #endregion

  #region "Save Support Methods for DataSource"
  void IOdbView.SaveDSData(OdbSerializationSave serInfo)
  {
    OdbClassHelper.SaveClass(this, serInfo);
    this.nn_SaveDSData(serInfo);
  }
  
  protected virtual void nn_SaveDSData(OdbSerializationSave serInfo)
  {
    // Both the current and the original value are passed for each column, so the serializer
    // receives the pair for each property.
    serInfo.SetValue("Name", this, this._fld__Name, this._org__Name, typeof(String));
    serInfo.SetValue("Value", this, this._fld__Value, this._org__Value, typeof(String));
  }
  #endregion
  
  #region "State Information Methods"
  public virtual void Create(Transaction tran, OdbDataProvider provider, ObDataCache cache)
  {
    // Running nn_committed first makes the original fields equal the current ones at the moment
    // the object is created.
    this.nn_committed();
    OdbClassHelper.CreateClass(this, tran, provider, cache, ref this.nn_state, ref this.nn_provider, ref this.nn_cache);
  }
  
  void IOdbClass.Undelete()
  {
    OdbClassHelper.UndeleteClass(this, ref this.nn_state);
  }
  
  void IOdbView.Attach(OdbDataProvider provider, ObDataCache cache)
  {
    OdbClassHelper.AttachProvider(this, provider, cache, ref this.nn_state, ref this.nn_provider, ref this.nn_cache);
  }
  
  public virtual void Delete()
  {
    this.nn_DeleteObject();
    // nn_DeleteObject is a hook that runs before DeleteClass changes the state; it is empty here.
    OdbClassHelper.DeleteClass(this, ref this.nn_state);
  }
  
  protected virtual void nn_DeleteObject()
  {
  }
  
  void IOdbClass.BeginCommit()
  {
    OdbClassHelper.VerifyClass(this);
    this.nn_verifyData();
  }
  
  /// <summary>
  /// This is called from BeginCommit after VerifyClass. A 51-character Name throws
  /// LengthException("Name", 50), and a 257-character Value throws LengthException("Value", 256); a
  /// null value skips the check.
  /// </summary>
  protected virtual void nn_verifyData()
  {
    if ((this.Name != null)) {
      if ((this.Name.Length > 50)) {
        throw new LengthException("Name", 50);
      }
    }
    if ((this.Value != null)) {
      if ((this.Value.Length > 256)) {
        throw new LengthException("Value", 256);
      }
    }
  }
  
  void IOdbClass.Join(Transaction tran)
  {
    OdbClassHelper.JoinTransaction(this, tran, ref this.nn_transaction, ref this.nn_state);
  }
  
  void IOdbClass.Leave(Transaction tran, bool undo)
  {
    OdbClassHelper.LeaveTransaction(this, tran, undo, ref this.nn_transaction, ref this.nn_state);
    // After LeaveTransaction, undo restores the originals, for example Value "5" is reset to a
    // loaded "4". Otherwise the current values become the new originals.
    if (undo) {
      this.nn_undo();
    }
    else {
      this.nn_committed();
    }
  }
  
  protected virtual void nn_undo()
  {
    this._fld__Name = this._org__Name;
    this._fld__Value = this._org__Value;
  }
  
  protected virtual void nn_committed()
  {
    this._org__Name = this._fld__Name;
    this._org__Value = this._fld__Value;
  }
  #endregion
  #region "Foreign Key Methods"
  ObKey IOdbClass.GetForeignKey(int index)
  {
    return this.nn_GetForeignKey(index);
  }
  
  ObKey IOdbClass.GetForeignKey(Type keyType)
  {
    return this.nn_GetForeignKey(keyType);
  }
  
  /// <summary>
  /// Variable has no foreign keys, so both overloads return null.
  /// </summary>
  protected virtual ObKey nn_GetForeignKey(int index)
  {
    return null;
  }
  
  protected virtual ObKey nn_GetForeignKey(Type keyType)
  {
    return null;
  }
  #endregion
}
}
