/*
 * Maps rows of the Firebird table tblAttachments, with columns AttachmentID, Asset_ID and
 * FilePath, onto an entity built on FirebirdSqlEntity. Loading goes through the stored procedures
 * PL_TBLATTACHMENTS and PK_TBLATTACHMENTS. Saving goes through insert, update and delete commands
 * that call PI_, PU_ and PD_ procedures, with each parameter bound to a row column. The Where and
 * Aggregate clause objects are created lazily per entity; reading one of their column properties
 * builds a parameter and registers it on the entity's Query. FlushData discards both clause
 * objects.
 */
using System;
using System.Data;
using MyGeneration.dOOdads;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using System.Collections;
using System.Collections.Specialized;
using FirebirdSql.Data.FirebirdClient;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// Abstract, so a derived class is what gets instantiated; the constructor points both the
	/// query source and the mapping at tblAttachments and sets SQL dialect 3.
	/// </summary>
	public abstract class _tblAttachments : FirebirdSqlEntity
	{
		public _tblAttachments() 
		{
			this.QuerySource = "tblAttachments";
			this.MappingName = "tblAttachments";
			this.Dialect = 3;

		}	


		public override void AddNew()
		{
			base.AddNew();
			
		}
		

		/// <summary>
		/// The cached clause objects are dropped first, so the next Where or Aggregate access
		/// builds a new clause instead of reusing one that holds cached parameters.
		/// </summary>
		public override void FlushData()
		{
			this._whereClause = null;
			this._aggregateClause = null;		
			base.FlushData();
		}	
		
		#region LoadAll
		
		public bool LoadAll() 
		{
			ListDictionary parameters = null;
			// Passing null means the listing procedure is called with no parameters; the result is
			// whatever LoadFromSql reports.
			return base.LoadFromSql("PL_TBLATTACHMENTS", parameters);
		}
		#endregion
		
		#region LoadByPrimaryKey
				
		public virtual bool LoadByPrimaryKey(int AttachmentID)
		{
			ListDictionary parameters = new ListDictionary();
			// The key travels as the integer parameter @AttachmentID, built fresh by
			// Parameters.AttachmentID.
			parameters.Add(Parameters.AttachmentID, AttachmentID);
			return base.LoadFromSql("PK_TBLATTACHMENTS", parameters);
		}
		#endregion
				
		#region Properties	

			
		public virtual int AttachmentID
		{
			get
			{
				return base.Getint("AttachmentID");
			}
			set
			{
				base.Setint("AttachmentID", value);
			}
		}
		
		public virtual int Asset_ID
		{
			get
			{
				return base.Getint("Asset_ID");
			}
			set
			{
				base.Setint("Asset_ID", value);
			}
		}
		
		public virtual string FilePath
		{
			get
			{
				return base.Getstring("FilePath");
			}
			set
			{
				base.Setstring("FilePath", value);
			}
		}
		#endregion
		
		#region String Properties

		/// <summary>
		/// The string properties map the empty string to a database null and a null column back to
		/// the empty string. For example, s_Asset_ID = "" nulls the column, while s_Asset_ID = "42"
		/// goes through SetintAsString and its result is assigned through Asset_ID. Only the empty
		/// string takes the null branch; a null value does not.
		/// </summary>
		public virtual string s_AttachmentID
		{
			get
			{
				return  this.IsColumnNull("AttachmentID") ? string.Empty : base.GetintAsString("AttachmentID");
			}
			set
			{
				if(string.Empty == value)
				{
					this.SetColumnNull("AttachmentID");
				}
				else
				{
					this.AttachmentID = base.SetintAsString("AttachmentID", value);
				}
			}
		}
		
		public virtual string s_Asset_ID
		{
			get
			{
				return  this.IsColumnNull("Asset_ID") ? string.Empty : base.GetintAsString("Asset_ID");
			}
			set
			{
				if(string.Empty == value)
				{
					this.SetColumnNull("Asset_ID");
				}
				else
				{
					this.Asset_ID = base.SetintAsString("Asset_ID", value);
				}
			}
		}
		
		public virtual string s_FilePath
		{
			get
			{
				return  this.IsColumnNull("FilePath") ? string.Empty : base.GetstringAsString("FilePath");
			}
			set
			{
				if(string.Empty == value)
				{
					this.SetColumnNull("FilePath");
				}
				else
				{
					this.FilePath = base.SetstringAsString("FilePath", value);
				}
			}
		}
		#endregion
		
		#region Where Clause
		/// <summary>
		/// Created on first access and reused until FlushData clears it.
		/// </summary>
		public WhereClause Where
		{
			get
			{
				if(_whereClause == null)
				{
					_whereClause = new WhereClause(this);
				}
				
				return _whereClause;
			}
		}
		
		private WhereClause _whereClause = null;
		#endregion
	
		#region Aggregate Clause
		public AggregateClause Aggregate
		{
			get
			{
				if(_aggregateClause == null)
				{
					_aggregateClause = new AggregateClause(this);
				}
				
				return _aggregateClause;
			}
		}
		
		private AggregateClause _aggregateClause = null;
		#endregion	
		
		/// <summary>
		/// The three placeholders are filled in the order CreateParameters adds them: AttachmentID,
		/// Asset_ID, FilePath. AttachmentID is marked InputOutput, so the procedure's value for it
		/// is read back as well as sent.
		/// </summary>
		protected override IDbCommand GetInsertCommand() 
		{
			FbCommand cmd = new FbCommand();
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.CommandText = "EXECUTE PROCEDURE PI_TBLATTACHMENTS (?,?,?)";
			CreateParameters(cmd);
			FbParameter p;
			p = cmd.Parameters[Parameters.AttachmentID.ParameterName];
			
			p.Direction = System.Data.ParameterDirection.InputOutput;
		
			return cmd;
		}
	 
		/// <summary>
		/// Uses the same parameter set and order as the insert command, with AttachmentID again
		/// marked InputOutput.
		/// </summary>
		protected override IDbCommand GetUpdateCommand() 
		{
			FbCommand cmd = new FbCommand();
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.CommandText = "EXECUTE PROCEDURE PU_TBLATTACHMENTS (?,?,?)";
			CreateParameters(cmd);
			FbParameter p;
			p = cmd.Parameters[Parameters.AttachmentID.ParameterName];
			
			p.Direction = System.Data.ParameterDirection.InputOutput;
		
			return cmd;
		}
	
		/// <summary>
		/// Only the key is sent; it is taken from the Current version of the row.
		/// </summary>
		protected override IDbCommand GetDeleteCommand() 
		{
			FbCommand cmd = new FbCommand();
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.CommandText = "EXECUTE PROCEDURE PD_TBLATTACHMENTS (?)";
			FbParameter p;
			p = cmd.Parameters.Add(Parameters.AttachmentID);
			p.SourceColumn = "AttachmentID";
			p.SourceVersion = System.Data.DataRowVersion.Current;
			return cmd;
		}	
		
		/// <summary>
		/// The order of the Add calls must match the placeholders in the procedure calls above.
		/// Each parameter takes its value from the same-named column in the row's Current version.
		/// </summary>
		private IDbCommand CreateParameters(FbCommand cmd)
		{
			// AttachmentID
			FbParameter p;
			p = cmd.Parameters.Add(Parameters.AttachmentID);
			p.SourceColumn = "AttachmentID";
			p.SourceVersion = System.Data.DataRowVersion.Current;
		
			// Asset_ID
			p = cmd.Parameters.Add(Parameters.Asset_ID);
			p.SourceColumn = "Asset_ID";
			p.SourceVersion = System.Data.DataRowVersion.Current;
		
			// FilePath
			p = cmd.Parameters.Add(Parameters.FilePath);
			p.SourceColumn = "FilePath";
			p.SourceVersion = System.Data.DataRowVersion.Current;
		
			return cmd;
		}
		
		#region Parameters
		
		/// <summary>
		/// Each getter returns a new FbParameter on every access, so commands and clause parameters
		/// never share one object. The integer parameters have size 0, and FilePath is Char with
		/// size 50.
		/// </summary>
		protected class Parameters
		{
		
			public static FirebirdSql.Data.FirebirdClient.FbParameter AttachmentID
			{
				get
				{
					return new FirebirdSql.Data.FirebirdClient.FbParameter("@AttachmentID", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 0);
				}
			}
			
			public static FirebirdSql.Data.FirebirdClient.FbParameter Asset_ID
			{
				get
				{
					return new FirebirdSql.Data.FirebirdClient.FbParameter("@Asset_ID", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 0);
				}
			}
			
			public static FirebirdSql.Data.FirebirdClient.FbParameter FilePath
			{
				get
				{
					return new FirebirdSql.Data.FirebirdClient.FbParameter("@FilePath", FirebirdSql.Data.FirebirdClient.FbDbType.Char, 50);
				}
			}
			
		}
		#endregion
		
		#region ColumnNames
		
		public class ColumnNames
		{ 
			public const string AttachmentID = "AttachmentID";
			public const string Asset_ID = "Asset_ID";
			public const string FilePath = "FilePath";

			/// <summary>
			/// The lookup table is built on the first call. Column and property names are identical
			/// here, so a known name maps to itself; an unknown name returns null.
			/// </summary>
			static public string ToPropertyName(string columnName)
			{
				if(ht == null)
				{
					ht = new Hashtable();
				
					ht[AttachmentID] = _tblAttachments.PropertyNames.AttachmentID;
					ht[Asset_ID] = _tblAttachments.PropertyNames.Asset_ID;
					ht[FilePath] = _tblAttachments.PropertyNames.FilePath;
	
				}
				
				return (string)ht[columnName];
			}

			static private Hashtable ht = null; 			 
		}
		#endregion
		
		#region PropertyNames
		
		public class PropertyNames
		{ 
			public const string AttachmentID = "AttachmentID";
			public const string Asset_ID = "Asset_ID";
			public const string FilePath = "FilePath";

			/// <summary>
			/// Mirrors ColumnNames.ToPropertyName with the same lazy table; an unknown property
			/// name returns null.
			/// </summary>
			static public string ToColumnName(string propertyName)
			{
				if(ht == null)
				{
					ht = new Hashtable();
				
					ht[AttachmentID] = _tblAttachments.ColumnNames.AttachmentID;
					ht[Asset_ID] = _tblAttachments.ColumnNames.Asset_ID;
					ht[FilePath] = _tblAttachments.ColumnNames.FilePath;
	
				}
				
				return (string)ht[propertyName];
			}

			static private Hashtable ht = null; 
		}
		#endregion
		
		#region StringPropertyNames
		
		/// <summary>
		/// Names of the s_ string properties, for code that refers to them by name.
		/// </summary>
		public class StringPropertyNames
		{ 
			public const string AttachmentID = "s_AttachmentID";
			public const string Asset_ID = "s_Asset_ID";
			public const string FilePath = "s_FilePath";
		}
		#endregion
		
		#region WhereClause

		/// <summary>
		/// Each named property caches the WhereParameter made on its first access, so repeated
		/// reads of Where.Asset_ID return one parameter registered once.
		/// </summary>
		public class WhereClause
		{
			public WhereClause(BusinessEntity entity)
			{
				this._entity = entity;
			}
			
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

			#region WhereParameter TearOff's
			/// <summary>
			/// Every read of a TearOff property creates and registers another parameter. This is
			/// how one column can be filtered twice: two reads of Where.TearOff.Asset_ID add two
			/// parameters to the query.
			/// </summary>
			public class TearOffWhereParameter
			{
				public TearOffWhereParameter(WhereClause clause)
				{
					this._clause = clause;
				}
				
			
				public WhereParameter AttachmentID
				{
					get
					{
						WhereParameter parm = new WhereParameter("AttachmentID", _tblAttachments.Parameters.AttachmentID);
					    _clause._entity.Query.AddWhereParameter(parm);
						return parm;
					}
				}
				
				public WhereParameter Asset_ID
				{
					get
					{
						WhereParameter parm = new WhereParameter("Asset_ID", _tblAttachments.Parameters.Asset_ID);
					    _clause._entity.Query.AddWhereParameter(parm);
						return parm;
					}
				}
				
				public WhereParameter FilePath
				{
					get
					{
						WhereParameter parm = new WhereParameter("FilePath", _tblAttachments.Parameters.FilePath);
					    _clause._entity.Query.AddWhereParameter(parm);
						return parm;
					}
				}
				
				private WhereClause _clause;
			}
			#endregion
		
			public WhereParameter AttachmentID
			{
				get
				{
				    if(_AttachmentID_W == null)
				    {
				        _AttachmentID_W = TearOff.AttachmentID;
				    }
				
					return _AttachmentID_W;
				}
			}
			
			public WhereParameter Asset_ID
			{
				get
				{
				    if(_Asset_ID_W == null)
				    {
				        _Asset_ID_W = TearOff.Asset_ID;
				    }
				
					return _Asset_ID_W;
				}
			}
			
			public WhereParameter FilePath
			{
				get
				{
				    if(_FilePath_W == null)
				    {
				        _FilePath_W = TearOff.FilePath;
				    }
				
					return _FilePath_W;
				}
			}
			
			/// <summary>
			/// Clears the cached parameters and flushes all where parameters from the entity's
			/// query, so the next property access registers anew.
			/// </summary>
			public void WhereClauseReset()
			{
				_AttachmentID_W = null;
				_Asset_ID_W = null;
				_FilePath_W = null;
	
				this._entity.Query.FlushWhereParameters();
			}
			
			private WhereParameter _AttachmentID_W = null;			
			private WhereParameter _Asset_ID_W = null;			
			private WhereParameter _FilePath_W = null;			
			private BusinessEntity _entity;
			private TearOffWhereParameter _tearOff;
		}
		#endregion
		
		#region AggregateClause
		/// <summary>
		/// Follows the WhereClause pattern: named properties cache one AggregateParameter each,
		/// while TearOff properties add a new one per read through AddAggregateParameter.
		/// </summary>
		public class AggregateClause
		{
			public AggregateClause(BusinessEntity entity)
			{
				this._entity = entity;
			}
			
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

			#region AggregateParameter TearOff's
			public class TearOffAggregateParameter
			{
				public TearOffAggregateParameter(AggregateClause clause)
				{
					this._clause = clause;
				}
				
			
				public AggregateParameter AttachmentID
				{
					get
					{
						AggregateParameter parm = new AggregateParameter("AttachmentID", _tblAttachments.Parameters.AttachmentID);
					    _clause._entity.Query.AddAggregateParameter(parm);
						return parm;
					}
				}
				
				public AggregateParameter Asset_ID
				{
					get
					{
						AggregateParameter parm = new AggregateParameter("Asset_ID", _tblAttachments.Parameters.Asset_ID);
					    _clause._entity.Query.AddAggregateParameter(parm);
						return parm;
					}
				}
				
				public AggregateParameter FilePath
				{
					get
					{
						AggregateParameter parm = new AggregateParameter("FilePath", _tblAttachments.Parameters.FilePath);
					    _clause._entity.Query.AddAggregateParameter(parm);
						return parm;
					}
				}
				
				private AggregateClause _clause;
			}
			#endregion
		
			public AggregateParameter AttachmentID
			{
				get
				{
				    if(_AttachmentID_W == null)
				    {
				        _AttachmentID_W = TearOff.AttachmentID;
				    }
				
					return _AttachmentID_W;
				}
			}
			
			public AggregateParameter Asset_ID
			{
				get
				{
				    if(_Asset_ID_W == null)
				    {
				        _Asset_ID_W = TearOff.Asset_ID;
				    }
				
					return _Asset_ID_W;
				}
			}
			
			public AggregateParameter FilePath
			{
				get
				{
				    if(_FilePath_W == null)
				    {
				        _FilePath_W = TearOff.FilePath;
				    }
				
					return _FilePath_W;
				}
			}
		
			/// <summary>
			/// Clears the cached aggregate parameters and flushes them from the entity's query.
			/// </summary>
			public void AggregateClauseReset()
			{
				_AttachmentID_W = null;
				_Asset_ID_W = null;
				_FilePath_W = null;

				this._entity.Query.FlushAggregateParameters();
			}
			
			private AggregateParameter _AttachmentID_W = null;
			private AggregateParameter _Asset_ID_W = null;
			private AggregateParameter _FilePath_W = null;
			private BusinessEntity _entity;
			private TearOffAggregateParameter _tearOff;
		}
		
		#endregion
		
	}
}
