/*
 * Maps the EXPORTTEMPLATES table (an integer key and four text columns) onto a dOOdads
 * FirebirdSqlEntity that loads and saves rows only through stored procedures. Loading calls PL_ or
 * PK_EXPORTTEMPLATES. Saving goes through the insert, update and delete commands built here, which
 * bind positional parameters to row columns by SourceColumn. Typed properties read and write the
 * current row by column name, while the s_ properties convert to and from strings and treat an
 * empty string as a database null. Where and Aggregate lazily create clause objects that add
 * conditions to the entity's Query, and FlushData drops both so the next access builds them anew.
 */
using System;
using System.Data;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using MyGeneration.dOOdads;

namespace TelreRo.Common.DAL
{
	public abstract class _EXPORTTEMPLATES : FirebirdSqlEntity
	{
		/// <summary>
		/// Cached clause objects created on first access to Where and Aggregate; FlushData sets
		/// both back to null.
		/// </summary>
		private WhereClause _whereClause = null;
		private AggregateClause _aggregateClause = null;
		public _EXPORTTEMPLATES()
		{
			// Both the query source and the mapping name point at the same table name.
			this.QuerySource = "EXPORTTEMPLATES";
			this.MappingName = "EXPORTTEMPLATES";
			Dialect = 3;
		}
		public override void AddNew()
		{
			base.AddNew();
		}
		public override void FlushData()
		{
			// The clauses are cleared before the base flush so no clause object survives the
			// reset.
			this._whereClause = null;
			this._aggregateClause = null;
			base.FlushData();
		}
		public bool LoadAll()
		{
			// A null parameter list is passed because the listing procedure takes no arguments.
			System.Collections.Specialized.ListDictionary parameters = null;
			return base.LoadFromSql("PL_EXPORTTEMPLATES", parameters);
		}
		/// <summary>
		/// Fills the entity with the rows that PK_EXPORTTEMPLATES returns for the given key; the
		/// bool is passed back unchanged from LoadFromSql.
		/// </summary>
		public virtual bool LoadByPrimaryKey(int EXPORTTEMPLATEID)
		{
			System.Collections.Specialized.ListDictionary parameters = new System.Collections.Specialized.ListDictionary();
			parameters.Add(_EXPORTTEMPLATES.Parameters.EXPORTTEMPLATEID, EXPORTTEMPLATEID);
			return base.LoadFromSql("PK_EXPORTTEMPLATES", parameters);
		}
		#region Parameters
		/// <summary>
		/// Factory for the column parameters; the sizes are 0 for the integer key, 50 for the name
		/// and record type, and 1024 for the filter and sort texts.
		/// </summary>
		protected class Parameters 
		{
			public static FbParameter EXPORTTEMPLATEID
			{
				// Each get builds a new FbParameter, so every command or where condition receives
				// its own instance rather than a shared one.
				get { return new FbParameter("@EXPORTTEMPLATEID", FbDbType.Integer, 0); }
			}
			public static FbParameter TEMPLATENAME
			{
				get { return new FbParameter("@TEMPLATENAME", FbDbType.VarChar, 50); }
			}
			public static FbParameter RECORDTYPE
			{
				get { return new FbParameter("@RECORDTYPE", FbDbType.VarChar, 50); }
			}
			public static FbParameter ROWFILTER
			{
				get { return new FbParameter("@ROWFILTER", FbDbType.VarChar, 1024); }
			}
			public static FbParameter SORTEXPRESSION
			{
				get { return new FbParameter("@SORTEXPRESSION", FbDbType.VarChar, 1024); }
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// Reads and writes the key on the current row through the base class, addressed by the
		/// column name string.
		/// </summary>
		public virtual int EXPORTTEMPLATEID
		{
			get { return base.Getint("EXPORTTEMPLATEID"); }
			set { base.Setint("EXPORTTEMPLATEID", value); }
		}
		public virtual string TEMPLATENAME
		{
			get { return base.Getstring("TEMPLATENAME"); }
			set { base.Setstring("TEMPLATENAME", value); }
		}
		public virtual string RECORDTYPE
		{
			get { return base.Getstring("RECORDTYPE"); }
			set { base.Setstring("RECORDTYPE", value); }
		}
		public virtual string ROWFILTER
		{
			get { return base.Getstring("ROWFILTER"); }
			set { base.Setstring("ROWFILTER", value); }
		}
		public virtual string SORTEXPRESSION
		{
			get { return base.Getstring("SORTEXPRESSION"); }
			set { base.Setstring("SORTEXPRESSION", value); }
		}
		#endregion
		
		#region String Properties
		/// <summary>
		/// The getter gives string.Empty for a null column. The setter maps string.Empty to a null
		/// column. For example, "" clears the key, while "42" goes through SetintAsString, and the
		/// int it returns is stored by the typed setter.
		/// </summary>
		public virtual string s_EXPORTTEMPLATEID
		{
			get
			{
				return this.IsColumnNull("EXPORTTEMPLATEID") ? string.Empty : base.GetintAsString("EXPORTTEMPLATEID");
			}
			set
			{
				// The comparison is with string.Empty only, so a null value is not treated as
				// empty and falls through to the else branch.
				if(string.Empty == value)
					this.SetColumnNull("EXPORTTEMPLATEID");
				else
					this.EXPORTTEMPLATEID = base.SetintAsString("EXPORTTEMPLATEID", value);
			}
		}
		/// <summary>
		/// Same empty-to-null rule as s_EXPORTTEMPLATEID; any non-empty text goes through
		/// SetstringAsString and then the typed setter.
		/// </summary>
		public virtual string s_TEMPLATENAME
		{
			get
			{
				return this.IsColumnNull("TEMPLATENAME") ? string.Empty : base.GetstringAsString("TEMPLATENAME");
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("TEMPLATENAME");
				else
					this.TEMPLATENAME = base.SetstringAsString("TEMPLATENAME", value);
			}
		}
		public virtual string s_RECORDTYPE
		{
			get
			{
				return this.IsColumnNull("RECORDTYPE") ? string.Empty : base.GetstringAsString("RECORDTYPE");
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("RECORDTYPE");
				else
					this.RECORDTYPE = base.SetstringAsString("RECORDTYPE", value);
			}
		}
		public virtual string s_ROWFILTER
		{
			get
			{
				return this.IsColumnNull("ROWFILTER") ? string.Empty : base.GetstringAsString("ROWFILTER");
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("ROWFILTER");
				else
					this.ROWFILTER = base.SetstringAsString("ROWFILTER", value);
			}
		}
		public virtual string s_SORTEXPRESSION
		{
			get
			{
				return this.IsColumnNull("SORTEXPRESSION") ? string.Empty : base.GetstringAsString("SORTEXPRESSION");
			}
			set
			{
				if(string.Empty == value)
					this.SetColumnNull("SORTEXPRESSION");
				else
					this.SORTEXPRESSION = base.SetstringAsString("SORTEXPRESSION", value);
			}
		}

		#endregion
	
		#region Where Clause
		/// <summary>
		/// Lazily creates one WhereClause bound to this entity and returns that same instance until
		/// FlushData clears it.
		/// </summary>
		public WhereClause Where
		{
			get
			{
				if (this._whereClause == null)
				{
					this._whereClause = new WhereClause(this);
				}
				return this._whereClause;
			}
		}
		#endregion

		#region Aggregate Clause
		/// <summary>
		/// Lazily creates one AggregateClause bound to this entity, cached the same way as Where.
		/// </summary>
		public AggregateClause Aggregate
		{
			get
			{
				if (this._aggregateClause == null)
				{
					this._aggregateClause = new AggregateClause(this);
				}
				return this._aggregateClause;
			}
		}
		#endregion

		#region IDbCommand Methods
		/// <summary>
		/// The five question marks are filled by position, so the parameters must be added in the
		/// procedure's argument order: key, name, record type, filter, sort.
		/// </summary>
		protected override IDbCommand GetInsertCommand()
		{
			FbCommand cmd = new FbCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "EXECUTE PROCEDURE PI_EXPORTTEMPLATES (?,?,?,?,?)";
			CreateParameters(cmd);
			FbParameter p;
			// The lookup uses a fresh parameter only for its name "@EXPORTTEMPLATEID". The key is
			// made InputOutput so a value the procedure returns in that position can be written
			// back to the row's key column.
			p = cmd.Parameters[_EXPORTTEMPLATES.Parameters.EXPORTTEMPLATEID.ParameterName];
			p.Direction = ParameterDirection.InputOutput;
			return cmd;
		}
		
		/// <summary>
		/// Same five positional parameters as insert, but the key stays input-only because the row
		/// already has its key.
		/// </summary>
		protected override IDbCommand GetUpdateCommand()
		{
			FbCommand cmd = new FbCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "EXECUTE PROCEDURE PU_EXPORTTEMPLATES (?,?,?,?,?)";
			CreateParameters(cmd);
			return cmd;
		}

		/// <summary>
		/// The delete procedure needs only the key, so it binds just that one column instead of
		/// calling CreateParameters.
		/// </summary>
		protected override IDbCommand GetDeleteCommand()
		{
			FbCommand cmd = new FbCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "EXECUTE PROCEDURE PD_EXPORTTEMPLATES (?)";
			FbParameter p;
			p = cmd.Parameters.Add(_EXPORTTEMPLATES.Parameters.EXPORTTEMPLATEID);
			p.SourceColumn = "EXPORTTEMPLATEID";
			p.SourceVersion = DataRowVersion.Current;
			return cmd;
		}
		
		/// <summary>
		/// Adds the five column parameters in the fixed order both PI_ and PU_ expect. Each
		/// parameter takes its value from the row's Current version. The returned command is the
		/// same object that was passed in.
		/// </summary>
		private IDbCommand CreateParameters(FbCommand cmd)
		{
			FbParameter p;
			p = cmd.Parameters.Add(_EXPORTTEMPLATES.Parameters.EXPORTTEMPLATEID);
			p.SourceColumn = "EXPORTTEMPLATEID";
			p.SourceVersion = DataRowVersion.Current;
			
			p = cmd.Parameters.Add(_EXPORTTEMPLATES.Parameters.TEMPLATENAME);
			p.SourceColumn = "TEMPLATENAME";
			p.SourceVersion = DataRowVersion.Current;
			
			p = cmd.Parameters.Add(_EXPORTTEMPLATES.Parameters.RECORDTYPE);
			p.SourceColumn = "RECORDTYPE";
			p.SourceVersion = DataRowVersion.Current;
			
			p = cmd.Parameters.Add(_EXPORTTEMPLATES.Parameters.ROWFILTER);
			p.SourceColumn = "ROWFILTER";
			p.SourceVersion = DataRowVersion.Current;
			
			p = cmd.Parameters.Add(_EXPORTTEMPLATES.Parameters.SORTEXPRESSION);
			p.SourceColumn = "SORTEXPRESSION";
			p.SourceVersion = DataRowVersion.Current;
			
			
			return cmd;
		}
		#endregion	

		#region Helper Functions
		/// <summary>
		/// Builds filter conditions on the owning entity's Query. Named properties add a condition
		/// once and cache it; TearOff adds a new one on every access.
		/// </summary>
		public class WhereClause
		{
			public WhereClause(BusinessEntity entity)
			{
				this._entity = entity;
			}
			
			/// <summary>
			/// Lazily creates the single tear-off helper that the named properties also use to
			/// create their parameters.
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

			#region WhereParameter TearOff's
			/// <summary>
			/// Every property get creates a new WhereParameter and registers it with the Query.
			/// Reading a property twice therefore adds two conditions, which is how one column can
			/// be filtered more than once.
			/// </summary>
			public class TearOffWhereParameter
			{
				public TearOffWhereParameter(WhereClause clause)
				{
					this._clause = clause;
				}
				
				public WhereParameter EXPORTTEMPLATEID
				{
					get
					{
						WhereParameter parm = new WhereParameter("EXPORTTEMPLATEID", _EXPORTTEMPLATES.Parameters.EXPORTTEMPLATEID);
	                  	// Registration happens inside the getter, so merely reading the property
	                  	// adds the condition to the query.
	                  	this._clause._entity.Query.AddWhereParameter(parm);
						return parm;
					}
				}
				
				public WhereParameter TEMPLATENAME
				{
					get
					{
						WhereParameter parm = new WhereParameter("TEMPLATENAME", _EXPORTTEMPLATES.Parameters.TEMPLATENAME);
	                  	this._clause._entity.Query.AddWhereParameter(parm);
						return parm;
					}
				}
				
				public WhereParameter RECORDTYPE
				{
					get
					{
						WhereParameter parm = new WhereParameter("RECORDTYPE", _EXPORTTEMPLATES.Parameters.RECORDTYPE);
	                  	this._clause._entity.Query.AddWhereParameter(parm);
						return parm;
					}
				}
				
				public WhereParameter ROWFILTER
				{
					get
					{
						WhereParameter parm = new WhereParameter("ROWFILTER", _EXPORTTEMPLATES.Parameters.ROWFILTER);
	                  	this._clause._entity.Query.AddWhereParameter(parm);
						return parm;
					}
				}
				
				public WhereParameter SORTEXPRESSION
				{
					get
					{
						WhereParameter parm = new WhereParameter("SORTEXPRESSION", _EXPORTTEMPLATES.Parameters.SORTEXPRESSION);
	                  	this._clause._entity.Query.AddWhereParameter(parm);
						return parm;
					}
				}
				
				private WhereClause _clause;
			}
			#endregion
		
			/// <summary>
			/// Caches the first tear-off parameter, so repeated reads return and configure the same
			/// condition instead of adding more.
			/// </summary>
			public WhereParameter EXPORTTEMPLATEID
			{
				get
				{
					if(_EXPORTTEMPLATEID_W == null)
					{
						_EXPORTTEMPLATEID_W = TearOff.EXPORTTEMPLATEID;
					}

					return _EXPORTTEMPLATEID_W;
				}
			}

			public WhereParameter TEMPLATENAME
			{
				get
				{
					if(_TEMPLATENAME_W == null)
					{
						_TEMPLATENAME_W = TearOff.TEMPLATENAME;
					}

					return _TEMPLATENAME_W;
				}
			}

			public WhereParameter RECORDTYPE
			{
				get
				{
					if(_RECORDTYPE_W == null)
					{
						_RECORDTYPE_W = TearOff.RECORDTYPE;
					}

					return _RECORDTYPE_W;
				}
			}

			public WhereParameter ROWFILTER
			{
				get
				{
					if(_ROWFILTER_W == null)
					{
						_ROWFILTER_W = TearOff.ROWFILTER;
					}

					return _ROWFILTER_W;
				}
			}

			public WhereParameter SORTEXPRESSION
			{
				get
				{
					if(_SORTEXPRESSION_W == null)
					{
						_SORTEXPRESSION_W = TearOff.SORTEXPRESSION;
					}

					return _SORTEXPRESSION_W;
				}
			}

			/// <summary>
			/// The cached parameters and the Query's where list have to be cleared together.
			/// Otherwise a cached parameter that is no longer in the query would be returned again
			/// and never re-added, so its settings would not take effect.
			/// </summary>
			public void WhereClauseReset()
			{
				_EXPORTTEMPLATEID_W = null;
				_TEMPLATENAME_W = null;
				_RECORDTYPE_W = null;
				_ROWFILTER_W = null;
				_SORTEXPRESSION_W = null;
				this._entity.Query.FlushWhereParameters();
			}
		
			private WhereParameter _EXPORTTEMPLATEID_W = null;
			private WhereParameter _TEMPLATENAME_W = null;
			private WhereParameter _RECORDTYPE_W = null;
			private WhereParameter _ROWFILTER_W = null;
			private WhereParameter _SORTEXPRESSION_W = null;

			/// <summary>
			/// Owning entity whose Query receives every parameter that this clause creates.
			/// </summary>
			private BusinessEntity _entity;
			private TearOffWhereParameter _tearOff;
			
		}

		/// <summary>
		/// Mirrors WhereClause for aggregate columns: named properties add and cache one
		/// AggregateParameter each, and TearOff adds a new one on every read.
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
			/// <summary>
			/// Each get registers a new AggregateParameter with the owning entity's Query and
			/// returns it.
			/// </summary>
			public class TearOffAggregateParameter
			{
				public TearOffAggregateParameter(AggregateClause clause)
				{
					this._clause = clause;
				}
				
				public AggregateParameter EXPORTTEMPLATEID
				{
					get
					{
						AggregateParameter parm = new AggregateParameter("EXPORTTEMPLATEID", _EXPORTTEMPLATES.Parameters.EXPORTTEMPLATEID);
	                  	this._clause._entity.Query.AddAggregateParameter(parm);
						return parm;
					}
				}
				
				public AggregateParameter TEMPLATENAME
				{
					get
					{
						AggregateParameter parm = new AggregateParameter("TEMPLATENAME", _EXPORTTEMPLATES.Parameters.TEMPLATENAME);
	                  	this._clause._entity.Query.AddAggregateParameter(parm);
						return parm;
					}
				}
				
				public AggregateParameter RECORDTYPE
				{
					get
					{
						AggregateParameter parm = new AggregateParameter("RECORDTYPE", _EXPORTTEMPLATES.Parameters.RECORDTYPE);
	                  	this._clause._entity.Query.AddAggregateParameter(parm);
						return parm;
					}
				}
				
				public AggregateParameter ROWFILTER
				{
					get
					{
						AggregateParameter parm = new AggregateParameter("ROWFILTER", _EXPORTTEMPLATES.Parameters.ROWFILTER);
	                  	this._clause._entity.Query.AddAggregateParameter(parm);
						return parm;
					}
				}
				
				public AggregateParameter SORTEXPRESSION
				{
					get
					{
						AggregateParameter parm = new AggregateParameter("SORTEXPRESSION", _EXPORTTEMPLATES.Parameters.SORTEXPRESSION);
	                  	this._clause._entity.Query.AddAggregateParameter(parm);
						return parm;
					}
				}
				
				private AggregateClause _clause;
			}
			#endregion
		
			/// <summary>
			/// Returns the cached aggregate parameter for the key, creating and registering it
			/// through TearOff on first read.
			/// </summary>
			public AggregateParameter EXPORTTEMPLATEID
			{
				get
				{
					if(_EXPORTTEMPLATEID_W == null)
					{
						_EXPORTTEMPLATEID_W = TearOff.EXPORTTEMPLATEID;
					}

					return _EXPORTTEMPLATEID_W;
				}
			}

			public AggregateParameter TEMPLATENAME
			{
				get
				{
					if(_TEMPLATENAME_W == null)
					{
						_TEMPLATENAME_W = TearOff.TEMPLATENAME;
					}

					return _TEMPLATENAME_W;
				}
			}

			public AggregateParameter RECORDTYPE
			{
				get
				{
					if(_RECORDTYPE_W == null)
					{
						_RECORDTYPE_W = TearOff.RECORDTYPE;
					}

					return _RECORDTYPE_W;
				}
			}

			public AggregateParameter ROWFILTER
			{
				get
				{
					if(_ROWFILTER_W == null)
					{
						_ROWFILTER_W = TearOff.ROWFILTER;
					}

					return _ROWFILTER_W;
				}
			}

			public AggregateParameter SORTEXPRESSION
			{
				get
				{
					if(_SORTEXPRESSION_W == null)
					{
						_SORTEXPRESSION_W = TearOff.SORTEXPRESSION;
					}

					return _SORTEXPRESSION_W;
				}
			}

			/// <summary>
			/// Clears the cached aggregate parameters together with the Query's aggregate list, so
			/// the next read registers fresh parameters.
			/// </summary>
			public void AggregateClauseReset()
			{
				_EXPORTTEMPLATEID_W = null;
				_TEMPLATENAME_W = null;
				_RECORDTYPE_W = null;
				_ROWFILTER_W = null;
				_SORTEXPRESSION_W = null;
				this._entity.Query.FlushAggregateParameters();
			}
		
			private AggregateParameter _EXPORTTEMPLATEID_W = null;
			private AggregateParameter _TEMPLATENAME_W = null;
			private AggregateParameter _RECORDTYPE_W = null;
			private AggregateParameter _ROWFILTER_W = null;
			private AggregateParameter _SORTEXPRESSION_W = null;

			private BusinessEntity _entity;
			private TearOffAggregateParameter _tearOff;
			
		}
		#endregion
		#region StringPropertyNames class
		/// <summary>
		/// Names of the s_ string properties, for code that addresses them by name.
		/// </summary>
		public class StringPropertyNames
		{
			public const string EXPORTTEMPLATEID = "s_EXPORTTEMPLATEID";
			public const string TEMPLATENAME = "s_TEMPLATENAME";
			public const string RECORDTYPE = "s_RECORDTYPE";
			public const string ROWFILTER = "s_ROWFILTER";
			public const string SORTEXPRESSION = "s_SORTEXPRESSION";
		}
		#endregion
	
		#region ColumnNames class
		/// <summary>
		/// Database column names. Here they are spelled exactly like the property names.
		/// </summary>
		public class ColumnNames
		{
			public const string EXPORTTEMPLATEID = "EXPORTTEMPLATEID";
			public const string TEMPLATENAME = "TEMPLATENAME";
			public const string RECORDTYPE = "RECORDTYPE";
			public const string ROWFILTER = "ROWFILTER";
			public const string SORTEXPRESSION = "SORTEXPRESSION";
		
			/// <summary>
			/// Builds the map on first call and then reuses it. ToPropertyName("ROWFILTER") returns
			/// "ROWFILTER", while an unknown or differently cased name such as "rowfilter" is not a
			/// key, so the Hashtable returns null.
			/// </summary>
			static public string ToPropertyName(string columnName)
			{
				if(ht == null)
				{
					ht = new Hashtable();
				
					ht[EXPORTTEMPLATEID] = _EXPORTTEMPLATES.PropertyNames.EXPORTTEMPLATEID;
					ht[TEMPLATENAME] = _EXPORTTEMPLATES.PropertyNames.TEMPLATENAME;
					ht[RECORDTYPE] = _EXPORTTEMPLATES.PropertyNames.RECORDTYPE;
					ht[ROWFILTER] = _EXPORTTEMPLATES.PropertyNames.ROWFILTER;
					ht[SORTEXPRESSION] = _EXPORTTEMPLATES.PropertyNames.SORTEXPRESSION;
	
				}
				return (string)ht[columnName];
			}

			static private Hashtable ht = null; 
		}
		#endregion
		
		#region PropertyNames class
		public class PropertyNames
		{
			public const string EXPORTTEMPLATEID = "EXPORTTEMPLATEID";
			public const string TEMPLATENAME = "TEMPLATENAME";
			public const string RECORDTYPE = "RECORDTYPE";
			public const string ROWFILTER = "ROWFILTER";
			public const string SORTEXPRESSION = "SORTEXPRESSION";
		
			/// <summary>
			/// Reverse of ColumnNames.ToPropertyName, with the same lazy map and the same null
			/// result for names not in the map.
			/// </summary>
			static public string ToColumnName(string propertyName)
			{
				if(ht == null)
				{
					ht = new Hashtable();
				
					ht[EXPORTTEMPLATEID] = _EXPORTTEMPLATES.ColumnNames.EXPORTTEMPLATEID;
					ht[TEMPLATENAME] = _EXPORTTEMPLATES.ColumnNames.TEMPLATENAME;
					ht[RECORDTYPE] = _EXPORTTEMPLATES.ColumnNames.RECORDTYPE;
					ht[ROWFILTER] = _EXPORTTEMPLATES.ColumnNames.ROWFILTER;
					ht[SORTEXPRESSION] = _EXPORTTEMPLATES.ColumnNames.SORTEXPRESSION;
	
				}
				return (string)ht[propertyName];
			}

			static private Hashtable ht = null; 
		}
		#endregion
	}
}
