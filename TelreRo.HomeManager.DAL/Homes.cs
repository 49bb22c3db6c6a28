/*
 * A dOOdads entity over the Homes table: the constructor binds it to TelreRoDatabase's connection
 * string, LoadAll fills it by running PL_HOMES with no parameters, and the properties read columns
 * of the current row.
 */
using System.Collections.Specialized;
using MyGeneration.dOOdads;
using TelreRo.Common.DAL;

namespace TelreRo.HomeManager.BLL
{
	/// <summary>
	/// The residence records of the Homes table, read over TelreRoDatabase's connection.
	/// </summary>
	public class Homes : FirebirdSqlEntity
	{
		public Homes()
		{
			this.QuerySource = "Homes";
			this.MappingName = "Homes";
			this.Dialect = 3;
			// The connection string is read when the object is made, so TelreRoDatabase must
			// already be set up.
			this.ConnectionString = TelreRoDatabase.ConnectionString;
		}

		public bool LoadAll()
		{
			ListDictionary parameters = null;
			return base.LoadFromSql("PL_HOMES", parameters);
		}

		public virtual string HomeDescription
		{
			get { return base.Getstring("HomeDescription"); }
		}

		public virtual string City
		{
			get { return base.Getstring("City"); }
		}

		public virtual string State
		{
			get { return base.Getstring("State"); }
		}
	}
}
