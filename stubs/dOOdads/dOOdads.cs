// Stand-in for MyGeneration dOOdads, which no package registry serves. Only what the TelreRo
// entities call and what their callers need to use them: an entity over a DataTable that loads
// through Firebird stored procedures and queries and saves through the entity's own commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

namespace MyGeneration.dOOdads
{
    /// <summary>An entity over a DataTable, positioned on one current row.</summary>
    public abstract class BusinessEntity
    {
        private DataTable dataTable;
        private int rowIndex;
        private DynamicQuery query;

        public string QuerySource { get; set; }
        public string MappingName { get; set; }
        public string ConnectionString { get; set; }

        public DynamicQuery Query
        {
            get
            {
                if (query == null)
                    query = new DynamicQuery(this);
                return query;
            }
        }

        public int RowCount
        {
            get { return dataTable == null ? 0 : dataTable.Rows.Count; }
        }

        protected DataRow CurrentRow
        {
            get { return dataTable.Rows[rowIndex]; }
        }

        protected DataTable DataTable
        {
            get { return dataTable; }
            set { dataTable = value; rowIndex = 0; }
        }

        /// <summary>Moves to the next row; false when there is none.</summary>
        public bool MoveNext()
        {
            if (rowIndex + 1 >= RowCount)
                return false;
            rowIndex++;
            return true;
        }

        /// <summary>Adds an empty row and makes it current; a new entity first reads its table's columns.</summary>
        public virtual void AddNew()
        {
            if (dataTable == null)
                LoadFromRawSql("SELECT * FROM " + QuerySource + " WHERE 1 = 0", null);
            dataTable.Rows.Add(dataTable.NewRow());
            rowIndex = dataTable.Rows.Count - 1;
        }

        public virtual void FlushData()
        {
            dataTable = null;
            rowIndex = 0;
            query = null;
        }

        public void MarkAsDeleted()
        {
            CurrentRow.Delete();
        }

        public bool IsColumnNull(string columnName)
        {
            return CurrentRow.IsNull(columnName);
        }

        public void SetColumnNull(string columnName)
        {
            CurrentRow[columnName] = DBNull.Value;
        }

        /// <summary>Runs a query with its parameters and makes the result the entity's data.</summary>
        protected internal abstract bool LoadFromRawSql(string sql, IList<IDataParameter> parameters);

        /// <summary>Sends the added, changed and deleted rows through the entity's commands.</summary>
        public abstract void Save();

        protected virtual IDbCommand GetInsertCommand() { throw new NotSupportedException(QuerySource + " has no insert command."); }
        protected virtual IDbCommand GetUpdateCommand() { throw new NotSupportedException(QuerySource + " has no update command."); }
        protected virtual IDbCommand GetDeleteCommand() { throw new NotSupportedException(QuerySource + " has no delete command."); }

        #region Typed column access

        protected int Getint(string columnName) { return Convert.ToInt32(CurrentRow[columnName], CultureInfo.InvariantCulture); }
        protected void Setint(string columnName, int value) { CurrentRow[columnName] = value; }
        protected string GetintAsString(string columnName) { return Getint(columnName).ToString(CultureInfo.CurrentCulture); }
        /// <summary>
        /// SetintAsString, SetshortAsString and SetstringAsString only return the parsed value and
        /// never write it to the row in this stub, while in dOOdads they set the column.
        /// </summary>
        protected int SetintAsString(string columnName, string value) { return int.Parse(value, CultureInfo.CurrentCulture); }

        protected short Getshort(string columnName) { return Convert.ToInt16(CurrentRow[columnName], CultureInfo.InvariantCulture); }
        protected void Setshort(string columnName, short value) { CurrentRow[columnName] = value; }
        protected string GetshortAsString(string columnName) { return Getshort(columnName).ToString(CultureInfo.CurrentCulture); }
        protected short SetshortAsString(string columnName, string value) { return short.Parse(value, CultureInfo.CurrentCulture); }

        protected string Getstring(string columnName) { return (string)CurrentRow[columnName]; }
        protected void Setstring(string columnName, string value) { CurrentRow[columnName] = value; }
        protected string GetstringAsString(string columnName) { return Getstring(columnName); }
        protected string SetstringAsString(string columnName, string value) { return value; }

        protected byte[] GetByteArray(string columnName) { return (byte[])CurrentRow[columnName]; }
        protected void SetByteArray(string columnName, byte[] value) { CurrentRow[columnName] = value; }

        #endregion
    }

    /// <summary>A dOOdads entity over a Firebird database.</summary>
    public abstract class FirebirdSqlEntity : BusinessEntity
    {
        /// <summary>The Firebird SQL dialect of the entity's statements.</summary>
        public int Dialect { get; set; }

        /// <summary>Selects from the stored procedure, passing the values keyed by their parameters in order.</summary>
        protected bool LoadFromSql(string storedProcedure, ListDictionary parameters)
        {
            List<IDataParameter> values = new List<IDataParameter>();
            if (parameters != null)
            {
                foreach (DictionaryEntry entry in parameters)
                {
                    IDataParameter parameter = (IDataParameter)entry.Key;
                    parameter.Value = entry.Value;
                    values.Add(parameter);
                }
            }

            string sql = "SELECT * FROM " + storedProcedure;
            if (values.Count > 0)
                sql += "(" + string.Join(", ", values.ConvertAll(p => p.ParameterName).ToArray()) + ")";
            return LoadFromRawSql(sql, values);
        }

        protected internal override bool LoadFromRawSql(string sql, IList<IDataParameter> parameters)
        {
            using (FbConnection connection = new FbConnection(ConnectionString))
            using (FbCommand command = new FbCommand(sql, connection))
            using (FbDataAdapter adapter = new FbDataAdapter(command))
            {
                if (parameters != null)
                    foreach (IDataParameter parameter in parameters)
                        command.Parameters.Add((FbParameter)parameter);

                DataTable table = new DataTable(MappingName);
                adapter.Fill(table);
                command.Parameters.Clear();
                DataTable = table;
                return table.Rows.Count > 0;
            }
        }

        public override void Save()
        {
            if (DataTable == null)
                return;

            using (FbConnection connection = new FbConnection(ConnectionString))
            {
                connection.Open();
                using (FbTransaction transaction = connection.BeginTransaction())
                using (FbDataAdapter adapter = new FbDataAdapter())
                {
                    adapter.InsertCommand = prepare(GetInsertCommand(), connection, transaction);
                    adapter.UpdateCommand = prepare(GetUpdateCommand(), connection, transaction);
                    adapter.DeleteCommand = prepare(GetDeleteCommand(), connection, transaction);
                    adapter.Update(DataTable);
                    transaction.Commit();
                }
            }
        }

        private static FbCommand prepare(IDbCommand command, FbConnection connection, FbTransaction transaction)
        {
            FbCommand fbCommand = (FbCommand)command;
            fbCommand.Connection = connection;
            fbCommand.Transaction = transaction;
            return fbCommand;
        }
    }

    /// <summary>A condition "column = Value" of the entity's query.</summary>
    public class WhereParameter
    {
        public WhereParameter(string column, IDataParameter param)
        {
            Column = column;
            Param = param;
        }

        public string Column { get; private set; }
        public IDataParameter Param { get; private set; }

        public object Value
        {
            get { return Param.Value; }
            set { Param.Value = value; }
        }
    }

    /// <summary>An aggregate of a column, read back under its Alias (the column name by default).</summary>
    public class AggregateParameter
    {
        public enum Func { Avg, Count, Max, Min, Sum }

        public AggregateParameter(string column, IDataParameter param)
        {
            Column = column;
            Alias = column;
            Function = Func.Sum;
        }

        public string Column { get; private set; }
        public string Alias { get; set; }
        public Func Function { get; set; }
    }

    /// <summary>The where conditions and aggregates of an entity; Load runs them over its QuerySource.</summary>
    public class DynamicQuery
    {
        private readonly BusinessEntity entity;
        private readonly List<WhereParameter> whereParameters = new List<WhereParameter>();
        private readonly List<AggregateParameter> aggregateParameters = new List<AggregateParameter>();

        public DynamicQuery(BusinessEntity entity) { this.entity = entity; }

        public void AddWhereParameter(WhereParameter wItem) { whereParameters.Add(wItem); }
        public void AddAggregateParameter(AggregateParameter wItem) { aggregateParameters.Add(wItem); }
        public void FlushWhereParameters() { whereParameters.Clear(); }
        public void FlushAggregateParameters() { aggregateParameters.Clear(); }

        public bool Load()
        {
            StringBuilder sql = new StringBuilder("SELECT ");
            if (aggregateParameters.Count == 0)
                sql.Append("*");
            for (int i = 0; i < aggregateParameters.Count; i++)
            {
                AggregateParameter aggregate = aggregateParameters[i];
                sql.Append(i > 0 ? ", " : "").Append(aggregate.Function.ToString().ToUpperInvariant())
                    .Append("(").Append(aggregate.Column).Append(") AS ").Append(aggregate.Alias);
            }
            sql.Append(" FROM ").Append(entity.QuerySource);

            List<IDataParameter> parameters = new List<IDataParameter>();
            for (int i = 0; i < whereParameters.Count; i++)
            {
                IDataParameter parameter = whereParameters[i].Param;
                parameter.ParameterName = "@W" + i.ToString(CultureInfo.InvariantCulture);
                parameters.Add(parameter);
                // Every condition here is an equality and all are joined by AND, while dOOdads
                // where parameters also take other operators and OR.
                sql.Append(i == 0 ? " WHERE " : " AND ").Append(whereParameters[i].Column).Append(" = ").Append(parameter.ParameterName);
            }
            return entity.LoadFromRawSql(sql.ToString(), parameters);
        }
    }
}
