/*
 * Maps rows of the FileAttachments table in a Firebird database onto a dOOdads entity, with typed
 * and string-typed accessors for each column. Reads go through the PL_FILEATTACHMENTS and
 * PK_FILEATTACHMENTS stored procedures via LoadFromSql. Saves use the insert, update and delete
 * command factories here, which bind each procedure argument to a data-row column by SourceColumn.
 * The Where and Aggregate properties lazily create clause objects; reading a column on a clause
 * creates a parameter and registers it with the entity's Query, and FlushData drops both cached
 * clauses. ColumnNames and PropertyNames translate between column and property names through
 * lazily built hashtables.
 */
using System.Collections;
using System.Data;
using MyGeneration.dOOdads;
using FirebirdSql.Data.FirebirdClient;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// Encapsulates the 'FileAttachments' table
	/// </summary>
	public abstract class _FileAttachments : MyGeneration.dOOdads.FirebirdSqlEntity
	{
    /// <summary>
    /// Cached Where clause. It is created on the first read of Where and cleared by FlushData, so
    /// one entity shares one clause until the next flush.
    /// </summary>
    private _FileAttachments.WhereClause _whereClause;
    /// <summary>
    /// Cached Aggregate clause, with the same lifetime rules as _whereClause.
    /// </summary>
    private _FileAttachments.AggregateClause _aggregateClause;

		/// <summary>
		/// QuerySource and MappingName are both set to the table name. Dialect 3 selects the
		/// Firebird SQL dialect the base uses when it builds queries.
		/// </summary>
		public _FileAttachments()
		{
			this.QuerySource = "FileAttachments";
			this.MappingName = "FileAttachments";
      base.Dialect = 3;
}

    /// <summary>
    /// Only forwards to the base and sets no column. FileAttachmentID can come back from the insert
    /// procedure through the InputOutput parameter set up in GetInsertCommand.
    /// </summary>
    public override void AddNew()
      {
        base.AddNew();
      }
      
    /// <summary>
    /// The cached clauses are cleared before the base flush. Without this, later reads of Where or
    /// Aggregate would hand back parameter objects tied to the query state that was just discarded.
    /// </summary>
    public override void FlushData()
    { 
      this._whereClause = null;
      this._aggregateClause = null;
      base.FlushData();
    }

		/// <summary>
		/// No parameters are passed, so PL_FILEATTACHMENTS runs with no arguments. The result is
		/// whatever bool the base LoadFromSql returns.
		/// </summary>
		public bool LoadAll()
		{
			System.Collections.Specialized.ListDictionary parameters = null;

            return base.LoadFromSql("PL_FILEATTACHMENTS", parameters);
		}

		/// <summary>
		/// Builds a one-entry ListDictionary keyed by a fresh FbParameter from Parameters, with the
		/// key value, and runs PK_FILEATTACHMENTS with it.
		/// </summary>
		public virtual bool LoadByPrimaryKey(int FileAttachmentID)
		{
			System.Collections.Specialized.ListDictionary parameters = new System.Collections.Specialized.ListDictionary();
			parameters.Add(_FileAttachments.Parameters.FileAttachmentID, FileAttachmentID);

            return base.LoadFromSql("PK_FILEATTACHMENTS", parameters);
		}

		#region Properties

        
		/// <summary>
		/// The typed properties read and write through the base getters and setters, using a column
		/// name equal to the property name.
		/// </summary>
		public virtual int FileAttachmentID
		{
			get
			{
				return base.Getint("FileAttachmentID");
			}
			set
			{
				base.Setint("FileAttachmentID", value);
			}
		}
        
		public virtual string RecordType
		{
			get
			{
				return base.Getstring("RecordType");
			}
			set
			{
				base.Setstring("RecordType", value);
			}
		}
        
		public virtual int Record_ID
		{
			get
			{
				return base.Getint("Record_ID");
			}
			set
			{
				base.Setint("Record_ID", value);
			}
		}
        
		/// <summary>
		/// FileData is a byte array and has no s_ string counterpart.
		/// </summary>
		public virtual byte[] FileData
		{
			get
			{
				return base.GetByteArray("FileData");
			}
			set
			{
				base.SetByteArray("FileData", value);
			}
		}
        
		public virtual string FileName
		{
			get
			{
				return base.Getstring("FileName");
			}
			set
			{
				base.Setstring("FileName", value);
			}
		}
        
		/// <summary>
		/// The flag is stored as a short rather than a bool. This class does not interpret its
		/// values.
		/// </summary>
		public virtual short IsPicture
		{
			get
			{
				return base.Getshort("IsPicture");
			}
			set
			{
				base.Setshort("IsPicture", value);
			}
		}
		
		/// <summary>
		/// String accessor pattern, shared by every s_ property: a null column reads as an empty
		/// string, and assigning an empty string sets the column to null. Any other value goes
		/// through the base's AsString conversion, and its result is assigned via the typed
		/// property. For example, s_FileAttachmentID = "" nulls the column, while "7" is converted
		/// and stored as 7. A null value does not equal string.Empty, so it takes the conversion
		/// branch.
		/// </summary>
		public virtual string s_FileAttachmentID
		{
			get
			{
				if(!base.IsColumnNull("FileAttachmentID"))
					return base.GetintAsString("FileAttachmentID");
				return string.Empty;
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("FileAttachmentID");
				else
					this.FileAttachmentID = base.SetintAsString("FileAttachmentID", value);
			}
		}
		
		public virtual string s_RecordType
		{
			get
			{
				if(!base.IsColumnNull("RecordType"))
					return base.GetstringAsString("RecordType");
				return string.Empty;
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("RecordType");
				else
					this.RecordType = base.SetstringAsString("RecordType", value);
			}
		}
		
		/// <summary>
		/// For example, s_Record_ID = "42" passes "42" to SetintAsString, and the returned int
		/// becomes Record_ID.
		/// </summary>
		public virtual string s_Record_ID
		{
			get
			{
				if(!base.IsColumnNull("Record_ID"))
					return base.GetintAsString("Record_ID");
				return string.Empty;
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("Record_ID");
				else
					this.Record_ID = base.SetintAsString("Record_ID", value);
			}
		}
		
		public virtual string s_FileName
		{
			get
			{
				if(!base.IsColumnNull("FileName"))
					return base.GetstringAsString("FileName");
				return string.Empty;
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("FileName");
				else
					this.FileName = base.SetstringAsString("FileName", value);
			}
		}
		
		/// <summary>
		/// IsPicture uses the short conversions, so text assigned here must fit a short for
		/// SetshortAsString.
		/// </summary>
		public virtual string s_IsPicture
		{
			get
			{
				if(!base.IsColumnNull("IsPicture"))
					return base.GetshortAsString("IsPicture");
				return string.Empty;
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("IsPicture");
				else
					this.IsPicture = base.SetshortAsString("IsPicture", value);
			}
		}

		#endregion
		
		#region Where Clause
        /// <summary>
        /// Lazily creates one WhereClause bound to this entity. Repeated reads return the same
        /// instance until FlushData clears it.
        /// </summary>
        public _FileAttachments.WhereClause Where
        {
            get
            {
                if(_whereClause == null)
                {
                    _whereClause = new _FileAttachments.WhereClause(this);
                }
				
                return _whereClause;
            }
        }

        /// <summary>
        /// Lazily creates one AggregateClause bound to this entity, with the same caching rules as
        /// Where.
        /// </summary>
        public _FileAttachments.AggregateClause Aggregate
        {
            get
            {
                if(_aggregateClause == null)
                {
                    _aggregateClause = new _FileAttachments.AggregateClause(this);
                }
				
                return _aggregateClause;
            }
        }

		#endregion
	
		#region IDbCommand Generators

        /// <summary>
        /// Gets an IDbCommand for Inserting a record
        /// </summary>
        /// <returns>IDbCommand</returns>
		protected override IDbCommand GetInsertCommand()
        {
			// The six ? markers are positional. The order in which CreateParameters adds
			// parameters must match the argument order of PI_FILEATTACHMENTS.
			FbCommand insertCommand = new FbCommand();
            insertCommand.CommandType = CommandType.StoredProcedure;
            insertCommand.CommandText = "EXECUTE PROCEDURE PI_FILEATTACHMENTS (?,?,?,?,?,?)";
			
			CreateParameters(insertCommand);

			// The key parameter is looked up by its ParameterName, "@FileAttachmentID". It is made
			// InputOutput so the value the procedure returns can flow back into the row's key
			// column.
			FbParameter parameter = insertCommand.Parameters[_FileAttachments.Parameters.FileAttachmentID.ParameterName];
			parameter.Direction = ParameterDirection.InputOutput;

            return insertCommand;
		}
		
        /// <summary>
        /// Gets an IDbCommand for Updating the current record
        /// </summary>
        /// <returns>An IDbCommand</returns>
		protected override IDbCommand GetUpdateCommand()
		{
			// Update sends the same six parameters in the same order, all input-only, so the key
			// is only passed in to identify the row.
			FbCommand updateCommand = new FbCommand();
            updateCommand.CommandType = CommandType.StoredProcedure;
            updateCommand.CommandText = "EXECUTE PROCEDURE PU_FILEATTACHMENTS (?,?,?,?,?,?)";
			CreateParameters(updateCommand);
			return updateCommand;	
		}
		
		/// <summary>
        /// Generates the IDbCommand for deleting the current record from the database
		/// </summary>
        /// <returns>FbCommand that can be Executed to delete the current record</returns>
		protected override IDbCommand GetDeleteCommand()
		{
			// Delete needs only the key. The single ? is filled from the FileAttachmentID column
			// of the row being deleted.
			FbCommand deleteCommand = new FbCommand();
            deleteCommand.CommandType = CommandType.StoredProcedure;
            deleteCommand.CommandText = "EXECUTE PROCEDURE PD_FILEATTACHMENTS (?)";

			FbParameter parameter = deleteCommand.Parameters.Add(_FileAttachments.Parameters.FileAttachmentID);
            parameter.SourceColumn = "FileAttachmentID";
            parameter.SourceVersion = DataRowVersion.Current;

			return deleteCommand;
		}
		/// <summary>
		/// Adds one parameter per column, in procedure argument order. Each Parameters getter
		/// returns a new FbParameter, so no two commands share a parameter object. SourceColumn
		/// ties a parameter to its DataRow column, and DataRowVersion.Current sends the edited
		/// values rather than the loaded ones. Callers ignore the returned command.
		/// </summary>
		private IDbCommand CreateParameters(FbCommand cmd)
		{
			FbParameter param;
			param = cmd.Parameters.Add(_FileAttachments.Parameters.FileAttachmentID);
			param.SourceColumn = "FileAttachmentID";
			param.SourceVersion = DataRowVersion.Current;
			
			param = cmd.Parameters.Add(_FileAttachments.Parameters.RecordType);
			param.SourceColumn = "RecordType";
			param.SourceVersion = DataRowVersion.Current;
			
			param = cmd.Parameters.Add(_FileAttachments.Parameters.Record_ID);
			param.SourceColumn = "Record_ID";
			param.SourceVersion = DataRowVersion.Current;
			
			param = cmd.Parameters.Add(_FileAttachments.Parameters.FileData);
			param.SourceColumn = "FileData";
			param.SourceVersion = DataRowVersion.Current;
			
			param = cmd.Parameters.Add(_FileAttachments.Parameters.FileName);
			param.SourceColumn = "FileName";
			param.SourceVersion = DataRowVersion.Current;
			
			param = cmd.Parameters.Add(_FileAttachments.Parameters.IsPicture);
			param.SourceColumn = "IsPicture";
			param.SourceVersion = DataRowVersion.Current;
			return cmd;
		}
		#endregion
	
		#region Parameters

		/// <summary>
		/// Each getter builds a new FbParameter on every read. The sizes are 20 for RecordType and
		/// 1024 for FileName; the other parameters pass 0.
		/// </summary>
		protected class Parameters
		{
			public static FbParameter FileAttachmentID
			{
				get
				{
					return new FbParameter("@FileAttachmentID", FbDbType.Integer, 0);
				}
			}
			
			public static FbParameter RecordType
			{
				get
				{
					return new FbParameter("@RecordType", FbDbType.VarChar, 20);
				}
			}
			
			public static FbParameter Record_ID
			{
				get
				{
					return new FbParameter("@Record_ID", FbDbType.Integer, 0);
				}
			}
			
			public static FbParameter FileData
			{
				get
				{
					return new FbParameter("@FileData", FbDbType.Binary, 0);
				}
			}
			
			public static FbParameter FileName
			{
				get
				{
					return new FbParameter("@FileName", FbDbType.VarChar, 1024);
				}
			}
			
			public static FbParameter IsPicture
			{
				get
				{
					return new FbParameter("@IsPicture", FbDbType.SmallInt, 0);
				}
			}
		}
		#endregion
	
		#region ColumnNames

        /// <summary>
        /// Column names in the database table. Here they are identical to the property names.
        /// </summary>
        public class ColumnNames
        {
            public const string FileAttachmentID = "FileAttachmentID";
            public const string RecordType = "RecordType";
            public const string Record_ID = "Record_ID";
            public const string FileData = "FileData";
            public const string FileName = "FileName";
            public const string IsPicture = "IsPicture";

            /// <summary>
            /// Builds the lookup table on the first call and reuses it afterwards. A name that is
            /// not one of the six columns is not a key, so the Hashtable returns null and the
            /// method returns null.
            /// </summary>
            static public string ToPropertyName(string columnName)
            {
                if(ht == null)
                {
                    ht = new Hashtable();
					
                    ht[FileAttachmentID] = _FileAttachments.PropertyNames.FileAttachmentID;
                    ht[RecordType] = _FileAttachments.PropertyNames.RecordType;
                    ht[Record_ID] = _FileAttachments.PropertyNames.Record_ID;
                    ht[FileData] = _FileAttachments.PropertyNames.FileData;
                    ht[FileName] = _FileAttachments.PropertyNames.FileName;
                    ht[IsPicture] = _FileAttachments.PropertyNames.IsPicture;
				
                }
				
                return (string)ht[columnName];
            }

			/// <summary>
			/// Lookup table for ToPropertyName, created on first use.
			/// </summary>
			static private Hashtable ht = null;        }
		#endregion
		
		#region PropertyNames

        /// <summary>
        /// Entity property names, used as keys by ToColumnName.
        /// </summary>
        public class PropertyNames
        {
            public const string FileAttachmentID = "FileAttachmentID";
            public const string RecordType = "RecordType";
            public const string Record_ID = "Record_ID";
            public const string FileData = "FileData";
            public const string FileName = "FileName";
            public const string IsPicture = "IsPicture";
            /// <summary>
            /// Mirrors ColumnNames.ToPropertyName in the other direction. An unknown property name
            /// yields null, and because the names match, each known name maps to itself.
            /// </summary>
            static public string ToColumnName(string propertyName)
            {
                if(ht == null)
                {
                    ht = new Hashtable();
					
                    ht[FileAttachmentID] = _FileAttachments.ColumnNames.FileAttachmentID;
                    ht[RecordType] = _FileAttachments.ColumnNames.RecordType;
                    ht[Record_ID] = _FileAttachments.ColumnNames.Record_ID;
                    ht[FileData] = _FileAttachments.ColumnNames.FileData;
                    ht[FileName] = _FileAttachments.ColumnNames.FileName;
                    ht[IsPicture] = _FileAttachments.ColumnNames.IsPicture;
				
                }
				
                return (string)ht[propertyName];
            }

			/// <summary>
			/// Lookup table for ToColumnName, created on first use.
			/// </summary>
			static private Hashtable ht = null;
        }
		#endregion

		#region StringPropertyNames

		/// <summary>
		/// Names of the s_ string accessors. FileData has no entry because it has no string
		/// accessor.
		/// </summary>
		public class StringPropertyNames
		{
			public const string FileAttachmentID = "s_FileAttachmentID";
			public const string RecordType = "s_RecordType";
			public const string Record_ID = "s_Record_ID";
			public const string FileName = "s_FileName";
			public const string IsPicture = "s_IsPicture";
		}
		#endregion

		#region WhereClause
		/// <summary>
		/// Holds the owning entity so that each column property can add its WhereParameter to that
		/// entity's Query.
		/// </summary>
		public class WhereClause
		{
			public WhereClause(BusinessEntity entity)
			{
				this._entity = entity;
			}
			
			
		
			/// <summary>
			/// Lazily created tear-off that builds a new, already registered WhereParameter on
			/// every property read.
			/// </summary>
			public TearOffWhereParameter TearOff
			{
				get
				{
					if(_tearOff == null)
					{
						_tearOff = new TearOffWhereParameter(this);
					}
			
					return _tearOff;
				}
			}

			#region FileAttachmentID
			
			/// <summary>
			/// The first read takes a parameter from TearOff, which registers it with the Query,
			/// and caches it. Later reads return the cached one without registering again. So
			/// reading Where.FileAttachmentID twice adds one condition, while reading
			/// Where.TearOff.FileAttachmentID twice adds two.
			/// </summary>
			public WhereParameter FileAttachmentID
			{
				get
				{
					if(_FileAttachmentID_W == null)
					{
						_FileAttachmentID_W = TearOff.FileAttachmentID;
					}
			
					return _FileAttachmentID_W;
				}
			}
			#endregion

			#region RecordType
			
			public WhereParameter RecordType
			{
				get
				{
					if(_RecordType_W == null)
					{
						_RecordType_W = TearOff.RecordType;
					}
			
					return _RecordType_W;
				}
			}
			#endregion

			#region Record_ID
			
			public WhereParameter Record_ID
			{
				get
				{
					if(_Record_ID_W == null)
					{
						_Record_ID_W = TearOff.Record_ID;
					}
			
					return _Record_ID_W;
				}
			}
			#endregion

			#region FileData
			
			public WhereParameter FileData
			{
				get
				{
					if(_FileData_W == null)
					{
						_FileData_W = TearOff.FileData;
					}
			
					return _FileData_W;
				}
			}
			#endregion

			#region FileName
			
			public WhereParameter FileName
			{
				get
				{
					if(_FileName_W == null)
					{
						_FileName_W = TearOff.FileName;
					}
			
					return _FileName_W;
				}
			}
			#endregion

			#region IsPicture
			
			public WhereParameter IsPicture
			{
				get
				{
					if(_IsPicture_W == null)
					{
						_IsPicture_W = TearOff.IsPicture;
					}
			
					return _IsPicture_W;
				}
			}
			#endregion

			/// <summary>
			/// Clears every cached parameter, then flushes the Query's where parameters. The caches
			/// must be cleared too, or the next read would return a parameter the Query no longer
			/// holds.
			/// </summary>
			public void WhereClauseReset()
			{

				_FileAttachmentID_W = null;
		
				_RecordType_W = null;
		
				_Record_ID_W = null;
		
				_FileData_W = null;
		
				_FileName_W = null;
		
				_IsPicture_W = null;
		
				this._entity.Query.FlushWhereParameters();
				
			}

			private TearOffWhereParameter _tearOff;
			
			/// <summary>
			/// Each getter creates a WhereParameter from the column name and a fresh FbParameter
			/// and adds it to the Query on every read. This lets the same column appear in more
			/// than one condition.
			/// </summary>
			public class TearOffWhereParameter
			{
				public TearOffWhereParameter(WhereClause clause)
				{
					this._clause = clause;
				}
			
		
				public WhereParameter FileAttachmentID
				{
					get
					{
						WhereParameter where = new WhereParameter(_FileAttachments.ColumnNames.FileAttachmentID, _FileAttachments.Parameters.FileAttachmentID);
						this._clause._entity.Query.AddWhereParameter(where);
						return where;
					}
				}
		
				public WhereParameter RecordType
				{
					get
					{
						WhereParameter where = new WhereParameter(_FileAttachments.ColumnNames.RecordType, _FileAttachments.Parameters.RecordType);
						this._clause._entity.Query.AddWhereParameter(where);
						return where;
					}
				}
		
				public WhereParameter Record_ID
				{
					get
					{
						WhereParameter where = new WhereParameter(_FileAttachments.ColumnNames.Record_ID, _FileAttachments.Parameters.Record_ID);
						this._clause._entity.Query.AddWhereParameter(where);
						return where;
					}
				}
		
				public WhereParameter FileData
				{
					get
					{
						WhereParameter where = new WhereParameter(_FileAttachments.ColumnNames.FileData, _FileAttachments.Parameters.FileData);
						this._clause._entity.Query.AddWhereParameter(where);
						return where;
					}
				}
		
				public WhereParameter FileName
				{
					get
					{
						WhereParameter where = new WhereParameter(_FileAttachments.ColumnNames.FileName, _FileAttachments.Parameters.FileName);
						this._clause._entity.Query.AddWhereParameter(where);
						return where;
					}
				}
		
				public WhereParameter IsPicture
				{
					get
					{
						WhereParameter where = new WhereParameter(_FileAttachments.ColumnNames.IsPicture, _FileAttachments.Parameters.IsPicture);
						this._clause._entity.Query.AddWhereParameter(where);
						return where;
					}
				}
		
				private WhereClause _clause;
			}

			private WhereParameter _FileAttachmentID_W = null;
	
			private WhereParameter _RecordType_W = null;
	
			private WhereParameter _Record_ID_W = null;
	
			private WhereParameter _FileData_W = null;
	
			private WhereParameter _FileName_W = null;
	
			private WhereParameter _IsPicture_W = null;
	
			/// <summary>
			/// Owning entity, whose Query receives the registered where parameters.
			/// </summary>
			private BusinessEntity _entity;
		}
		#endregion

		#region AggregateClause
		/// <summary>
		/// Same lazy, cached pattern as WhereClause, but it builds AggregateParameter objects and
		/// registers them with the Query's aggregate list.
		/// </summary>
		public class AggregateClause
		{
			public AggregateClause(BusinessEntity entity)
			{
				this._entity = entity;
			}

			/// <summary>
			/// Lazily created tear-off that registers a new AggregateParameter on every property
			/// read.
			/// </summary>
			public TearOffAggregateParameter TearOff
			{
				get
				{
					if(_tearOff == null)
					{
						_tearOff = new TearOffAggregateParameter(this);
					}
			
					return _tearOff;
				}
			}

			#region FileAttachmentID
			
			/// <summary>
			/// The first read registers one aggregate for the column through TearOff and caches it.
			/// Later reads reuse it without adding another.
			/// </summary>
			public AggregateParameter FileAttachmentID
			{
				get
				{
					if(_FileAttachmentID_W == null)
					{
						_FileAttachmentID_W = TearOff.FileAttachmentID;
					}
			
					return _FileAttachmentID_W;
				}
			}
			#endregion
		
			#region RecordType
			
			public AggregateParameter RecordType
			{
				get
				{
					if(_RecordType_W == null)
					{
						_RecordType_W = TearOff.RecordType;
					}
			
					return _RecordType_W;
				}
			}
			#endregion
		
			#region Record_ID
			
			public AggregateParameter Record_ID
			{
				get
				{
					if(_Record_ID_W == null)
					{
						_Record_ID_W = TearOff.Record_ID;
					}
			
					return _Record_ID_W;
				}
			}
			#endregion
		
			#region FileData
			
			public AggregateParameter FileData
			{
				get
				{
					if(_FileData_W == null)
					{
						_FileData_W = TearOff.FileData;
					}
			
					return _FileData_W;
				}
			}
			#endregion
		
			#region FileName
			
			public AggregateParameter FileName
			{
				get
				{
					if(_FileName_W == null)
					{
						_FileName_W = TearOff.FileName;
					}
			
					return _FileName_W;
				}
			}
			#endregion
		
			#region IsPicture
			
			public AggregateParameter IsPicture
			{
				get
				{
					if(_IsPicture_W == null)
					{
						_IsPicture_W = TearOff.IsPicture;
					}
			
					return _IsPicture_W;
				}
			}
			#endregion

			/// <summary>
			/// Clears the cached aggregate parameters, then flushes the Query's aggregate list, so
			/// later reads register fresh parameters.
			/// </summary>
			public void AggregateClauseReset()
			{
			
				_FileAttachmentID_W = null;
		
				_RecordType_W = null;
		
				_Record_ID_W = null;
		
				_FileData_W = null;
		
				_FileName_W = null;
		
				_IsPicture_W = null;
		
				this._entity.Query.FlushAggregateParameters();
				
			}

			private TearOffAggregateParameter _tearOff;
			
			/// <summary>
			/// Every read of a property here adds a new AggregateParameter for that column to the
			/// Query. Reading one twice adds two aggregates.
			/// </summary>
			public class TearOffAggregateParameter
			{
				public TearOffAggregateParameter(AggregateClause clause)
				{
					this._clause = clause;
				}
			
		
				public AggregateParameter FileAttachmentID
				{
					get
					{
						// Pairs the column name with a fresh FbParameter carrying that column's
						// type and size.
						AggregateParameter aggregate = new AggregateParameter(_FileAttachments.ColumnNames.FileAttachmentID, _FileAttachments.Parameters.FileAttachmentID);
						this._clause._entity.Query.AddAggregateParameter(aggregate);
						return aggregate;
					}
				}
		
				public AggregateParameter RecordType
				{
					get
					{
						AggregateParameter aggregate = new AggregateParameter(_FileAttachments.ColumnNames.RecordType, _FileAttachments.Parameters.RecordType);
						this._clause._entity.Query.AddAggregateParameter(aggregate);
						return aggregate;
					}
				}
		
				public AggregateParameter Record_ID
				{
					get
					{
						AggregateParameter aggregate = new AggregateParameter(_FileAttachments.ColumnNames.Record_ID, _FileAttachments.Parameters.Record_ID);
						this._clause._entity.Query.AddAggregateParameter(aggregate);
						return aggregate;
					}
				}
		
				public AggregateParameter FileData
				{
					get
					{
						AggregateParameter aggregate = new AggregateParameter(_FileAttachments.ColumnNames.FileData, _FileAttachments.Parameters.FileData);
						this._clause._entity.Query.AddAggregateParameter(aggregate);
						return aggregate;
					}
				}
		
				public AggregateParameter FileName
				{
					get
					{
						AggregateParameter aggregate = new AggregateParameter(_FileAttachments.ColumnNames.FileName, _FileAttachments.Parameters.FileName);
						this._clause._entity.Query.AddAggregateParameter(aggregate);
						return aggregate;
					}
				}
		
				public AggregateParameter IsPicture
				{
					get
					{
						AggregateParameter aggregate = new AggregateParameter(_FileAttachments.ColumnNames.IsPicture, _FileAttachments.Parameters.IsPicture);
						this._clause._entity.Query.AddAggregateParameter(aggregate);
						return aggregate;
					}
				}
		
				private AggregateClause _clause;
			}

			private AggregateParameter _FileAttachmentID_W = null;
	
			private AggregateParameter _RecordType_W = null;
	
			private AggregateParameter _Record_ID_W = null;
	
			private AggregateParameter _FileData_W = null;
	
			private AggregateParameter _FileName_W = null;
	
			private AggregateParameter _IsPicture_W = null;
	
			/// <summary>
			/// Owning entity, whose Query receives the registered aggregate parameters.
			/// </summary>
			private BusinessEntity _entity;
		}
		#endregion
	}
}
