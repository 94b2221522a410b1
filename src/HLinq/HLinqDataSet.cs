/*
 * Holds a model of a database's design in twelve typed DataTables: database settings,
 * configuration, tables, columns, unique keys, stored procedures with their parameters and result
 * sets, SQL scripts, foreign-key relations, enum values and table-to-procedure dependencies.
 * CreateInstance is the only way to build one: it runs the private constructor, then Initialize,
 * which calls each nested table's Create factory. Each factory names the table, adds its columns
 * and primary key, and registers it in Tables. InitializeRelation then links the tables by those
 * names and by column position. ConvertVersion upgrades the rows in place, and each nested table
 * offers positional AddRow methods and quote-escaped Select lookups.
 */
namespace Taldario.HLinq {
	using System;
	using System.Data;
	using System.Linq;
	using System.Collections.Generic;
	using Taldario.Extensions;

	///<summary>
	///Represents a strongly typed in-memory cache of data.
	///</summary>
	public class HLinqDataSet : DataSet {
		/// <summary>
		/// Configuration stores values of this type in its Version column. ConvertVersion acts only
		/// on V001 and V002, and Beta has no conversion branch. IsBetaVersion does not read this
		/// value; it decides by whether Configuration has any rows.
		/// </summary>
		public enum Version {
			Beta,
			V001,
			V002,
		}

		/// <summary>
		/// Database 정보
		/// </summary>
		public DatabaseSchema Database {
			// The setters in this class only replace the field reference. The table that
			// Initialize registered in Tables stays there, and relations and lookups by name keep
			// using it.
			get { return zDatabaseSchema; }
			set { zDatabaseSchema = value; }
		}
		/// <summary>
		/// Assigned by Initialize, so after CreateInstance it is the same object as
		/// Tables["Database"].
		/// </summary>
		private DatabaseSchema zDatabaseSchema = null;

		/// <summary>
		/// 환경 정보
		/// </summary>
		public ConfigurationSchema Configuration {
			get { return zConfigurationSchema; }
			set { zConfigurationSchema = value; }
		}
		private ConfigurationSchema zConfigurationSchema = null;

		/// <summary>
		/// Database의 Table 정보
		/// </summary>
		public TableSchema Table {
			get { return zTableSchema; }
			set { zTableSchema = value; }
		}
		private TableSchema		zTableSchema = null;

		/// <summary>
		/// Table의 Column 정보
		/// </summary>
		public ColumnSchema	Column			{
			get { return zColumnSchema; }
			set { zColumnSchema = value; }
		}
		private ColumnSchema	zColumnSchema = null;

		/// <summary>
		/// Table의 Unique Constaint 정보
		/// </summary>
		public UniqueKeyConstraintSchema UniqueKeyConstraint			{
			get { return zUniqueKeyConstraintSchema; }
			set { zUniqueKeyConstraintSchema = value; }
		}
		private UniqueKeyConstraintSchema zUniqueKeyConstraintSchema = null;

		/// <summary>
		/// Table의 Stored Procedure 정보
		/// </summary>
		public StoredProcedureSchema StoredProcedure			{
			get { return zStoredProcedureSchema; }
			set { zStoredProcedureSchema = value; }
		}
		private StoredProcedureSchema zStoredProcedureSchema = null;

		/// <summary>
		/// Table의 Sql Script 정보
		/// </summary>
		public SqlScriptSchema SqlScript			{
			get { return zSqlScriptSchema; }
			set { zSqlScriptSchema = value; }
		}
		private SqlScriptSchema zSqlScriptSchema = null;

		/// <summary>
		/// Table의 Stored Procedure의 Parameter 정보
		/// </summary>
		public ParameterSchema Parameter		{
			get { return zParameterSchema; }
			set { zParameterSchema = value; }
		}
		private ParameterSchema zParameterSchema = null;

		/// <summary>
		/// Table의 Stored Procedure의 ResultSet 정보
		/// </summary>
		public ResultSetSchema ResultSet		{
			get { return zResultSetSchema; }
			set { zResultSetSchema = value; }
		}
		private ResultSetSchema zResultSetSchema = null;

		/// <summary>
		/// Table의 Relation 정보
		/// </summary>
		public RelationSchema Relation {
			get { return zRelationSchema; }
			set { zRelationSchema = value; }
		}
		private RelationSchema zRelationSchema = null;

		/// <summary>
		/// Table의 Column에 대한 EnumSelect 정보
		/// </summary>
		public EnumConstraintSchema EnumConstraint {
			get { return zEnumConstraintSchema; }
			set { zEnumConstraintSchema = value; }
		}
		private EnumConstraintSchema zEnumConstraintSchema = null;

		/// <summary>
		/// Table과 Stored Procedure의 Dependency 정보
		/// </summary>
		public DependencySchema Dependency {
			get { return zDependencySchema; }
			set { zDependencySchema = value; }
		}
		private DependencySchema zDependencySchema = null;

		/// <summary>
		/// Private, so instances come only from CreateInstance, which guarantees the tables and
		/// relations exist before use.
		/// </summary>
		private HLinqDataSet() {
		}

		/// <summary>
		/// Construction and setup are split because Initialize calls Create(this), which adds
		/// tables to this DataSet, and the relations need every table in place first.
		/// </summary>
		public static HLinqDataSet CreateInstance() {
			var dataset = new HLinqDataSet();
			dataset.Initialize();
			return dataset;
		}

		/// <summary>
		/// Every Create call must run before InitializeRelation, which looks up tables by name. A
		/// missing table would give a null from Tables[...] and then throw when its PrimaryKey is
		/// read. The order of the calls here is the order of the tables in Tables.
		/// </summary>
		private void Initialize() {
			zDatabaseSchema = DatabaseSchema.Create(this);
			zConfigurationSchema = ConfigurationSchema.Create(this);
			zTableSchema = TableSchema.Create(this);
			zColumnSchema = ColumnSchema.Create(this);
			zUniqueKeyConstraintSchema = UniqueKeyConstraintSchema.Create(this);
			zStoredProcedureSchema = StoredProcedureSchema.Create(this);
			zParameterSchema = ParameterSchema.Create(this);
			zResultSetSchema = ResultSetSchema.Create(this);
			zSqlScriptSchema = SqlScriptSchema.Create(this);
			zRelationSchema = RelationSchema.Create(this);
			zEnumConstraintSchema = EnumConstraintSchema.Create(this);
			zDependencySchema = DependencySchema.Create(this);
			InitializeRelation();
		}

		/// <summary>
		/// Columns are picked by index, so this depends on the column order in each
		/// SetColumnSchema. Relations.Add with these arguments also creates constraints: a unique
		/// constraint on the parent columns and a foreign key on the child columns. When
		/// constraints are enforced, a child row must match an existing parent row unless its key
		/// columns are null.
		/// </summary>
		private void InitializeRelation() {
			var parentTable = default(DataTable);
			var childTable = default(DataTable);

			parentTable = Tables["Table"];
			childTable = Tables["Column"];
			// Parent key Table.TableName to Column.TableName (column 0). A Column row therefore
			// needs its table to be added first.
			Relations.Add("TableColumn", new DataColumn[] { parentTable.PrimaryKey[0] }, new DataColumn[] { childTable.Columns[0] });

			parentTable = Tables["Column"];
			childTable = Tables["Relation"];
			// Column (TableName, ColumnName) to Relation columns 0 and 1, ChildTableName and
			// ChildColumnName: the column that holds the foreign key.
			Relations.Add("ColumnRelationChild", new DataColumn[] { parentTable.PrimaryKey[0], parentTable.PrimaryKey[1] }, new DataColumn[] { childTable.Columns[0], childTable.Columns[1] });

			parentTable = Tables["Column"];
			childTable = Tables["Relation"];
			// Same parent key to Relation columns 3 and 4, ParentTableName and ParentColumnName. A
			// relation row must name an existing referenced column as well as an existing child
			// column.
			Relations.Add("ColumnRelationParent", new DataColumn[] { parentTable.PrimaryKey[0], parentTable.PrimaryKey[1] }, new DataColumn[] { childTable.Columns[3], childTable.Columns[4] });

			parentTable = Tables["Column"];
			childTable = Tables["EnumConstraint"];
			// Column key to EnumConstraint (TableName, ColumnName), so enum values can only be
			// stored for existing columns.
			Relations.Add("ColumnEnumConstraint", new DataColumn[] { parentTable.PrimaryKey[0], parentTable.PrimaryKey[1] }, new DataColumn[] { childTable.Columns[0], childTable.Columns[1] });

			parentTable = Tables["Column"];
			childTable = Tables["UniqueKeyConstraint"];
			// UniqueKeyConstraint starts with ConstraintName, so the matching columns are
			// positions 1 and 2 rather than 0 and 1.
			Relations.Add("ColumnUniqueKeyConstraint", new DataColumn[] { parentTable.PrimaryKey[0], parentTable.PrimaryKey[1] }, new DataColumn[] { childTable.Columns[1], childTable.Columns[2] });

			parentTable = Tables["StoredProcedure"];
			childTable = Tables["Parameter"];
			Relations.Add("StoredProcedureParameter", new DataColumn[] { parentTable.PrimaryKey[0] }, new DataColumn[] { childTable.Columns[0] });

			parentTable = Tables["StoredProcedure"];
			childTable = Tables["ResultSet"];
			// StoredProcedure.StoredProcedureName to ResultSet column 0, matching the Parameter
			// relation above.
			Relations.Add("StoredProcedureResultSet", new DataColumn[] { parentTable.PrimaryKey[0] }, new DataColumn[] { childTable.Columns[0] });

			parentTable = Tables["Table"];
			childTable = Tables["Dependency"];
			// Dependency is the child of two relations, this one and StoredProcedureDependency
			// below. A dependency row needs both its table and its stored procedure to exist.
			Relations.Add("TableDependency", new DataColumn[] { parentTable.PrimaryKey[0] }, new DataColumn[] { childTable.Columns[0] });

			parentTable = Tables["StoredProcedure"];
			childTable = Tables["Dependency"];
			// Dependency column 1 is StoredProcedureName.
			Relations.Add("StoredProcedureDependency", new DataColumn[] { parentTable.PrimaryKey[0] }, new DataColumn[] { childTable.Columns[1] });
		}

		/// <summary>
		/// Checks Rows.Count directly. Reading any Configuration property would go through LastRow
		/// and add a default row, so an empty table could no longer be detected.
		/// </summary>
		public bool IsBetaVersion() {
			if (zConfigurationSchema.Rows.Count == 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reading Version goes through LastRow. On an empty Configuration this inserts a V001 row
		/// and returns true, and afterwards IsBetaVersion returns false.
		/// </summary>
		public bool IsV001Version() {
			if (zConfigurationSchema.Version == Version.V001) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs a single step only: passing V002 does not run the V001 conversion first. Beta and
		/// any other value leave the data unchanged.
		/// </summary>
		public void ConvertVersion(Version version) {
			switch (version) {
			case Version.V001:
				ConvertToVersion001();
				break;
			case Version.V002:
				ConvertToVersion002();
				break;
			}
		}

		/// <summary>
		/// Used both as the column name and as the alias of the added timestamp column.
		/// </summary>
		private static readonly string TimeStampColumnName = "TimeStampColumn";
		/// <summary>
		/// Copies the Database settings into a new Configuration row marked V001. Reading dbTable's
		/// properties inserts an empty Database row if there is none. The method then appends a
		/// timestamp column to each table flagged HasTimeStampColumn. Running it again adds another
		/// Configuration row, and Rows.Add throws on the duplicate (TableName, TimeStampColumn)
		/// key.
		/// </summary>
		public void ConvertToVersion001() {
			var dbTable = zDatabaseSchema;
			var tableTable = zTableSchema;
			var columnTable = zColumnSchema;
			var rows = default(DataRow[]);
			var hasTimeStamp = default(bool?);
			var name = "";
			var maxIndex = 0;

			zConfigurationSchema.AddRow(dbTable.DatabaseType, dbTable.ApplicationName, dbTable.NamespaceName, dbTable.ClassName, dbTable.Detail, Version.V001);

			foreach (DataRow tableRow in tableTable.Rows) {
				name = tableRow["TableName"].ToString();
				// The "as bool?" cast turns DBNull into null, so a table with the flag unset is
				// skipped exactly as if it were false.
				hasTimeStamp = tableRow["HasTimeStampColumn"] as bool?;
				rows = columnTable.SelectBy_TableName(name);
				// Reset per table so the ordinal of one table's new column never comes from
				// another table's columns.
				maxIndex = 0;
				if (rows.Length > 0) {
					// The new column goes after the highest existing ordinal. For ordinals that
					// convert to 1, 2 and 5, maxIndex is 5 and the timestamp column gets ordinal
					// 6. A table with no columns skips this and gets ordinal 1.
					maxIndex = rows.Max(dr => dr["Ordinal"].ToInt32(maxIndex + 1));
				}
				if (hasTimeStamp != null && (bool)hasTimeStamp) {
					// Positional arguments, in ColumnSchema.AddRow order: type "Timestamp", no
					// length or scale, not a key, AllowNull false, not auto-increment, empty
					// default, no stored procedure, no insert or update date-time option, IsSearch
					// true, EditType "Default", and no enum name, range or detail.
					zColumnSchema.AddRow(tableRow["TableName"].ToString(), TimeStampColumnName,
						maxIndex + 1, TimeStampColumnName, "Timestamp", null, null, false, false, false, "", false, false, null, false, null, true,
						"Default", "", null, false, null, false, "");
				}
			}
		}

		/// <summary>
		/// The Version setter goes through LastRow, so an empty Configuration first gets a V001
		/// row, which is then changed to V002.
		/// </summary>
		public void ConvertToVersion002() {
			zConfigurationSchema.Version = Version.V002;
			var tableTable = zTableSchema;
			var columnTable = zColumnSchema;
			var dr = default(DataRow);

			foreach (var obj in tableTable.Rows) {
				dr = (DataRow)obj;
				// Every table row gets this value, and any earlier LockOption is overwritten.
				dr["LockOption"] = "WITH(NOLOCK)";
			}

			foreach (var obj in columnTable.Rows) {
				dr = (DataRow)obj;
                // A bool column's value prints as "True" or "False" and DBNull prints as "", so
                // only rows with the flag set to true are changed. The flag itself is left as it
                // is.
                if (dr["InsertWithDatabaseDateTime"].ToString() == "True") {
					dr["InsertOption"] = "GETDATE()";
				}
                if (dr["UpdateWithDatabaseDateTime"].ToString() == "True") {
					dr["UpdateOption"] = "GETDATE()";
				}
			}
		}

		#region RelationSchema
		/// <summary>
		/// Foreign keys, one row per child column. The key (ChildTableName, ChildColumnName) lets a
		/// column belong to at most one relation. The columns of a composite key share a
		/// RelationName and are ordered by Ordinal.
		/// </summary>
		public class RelationSchema : DataTable {
			/// <summary>
			/// Table의 Foreign Key 정보
			/// </summary>
			private RelationSchema() {
			}

			/// <summary>
			/// Same factory pattern as every nested table. The TableName set here is the name
			/// InitializeRelation and Tables lookups depend on.
			/// </summary>
			internal static RelationSchema Create(HLinqDataSet dataSet) {
				var dataTable = new RelationSchema();
				dataTable.TableName = "Relation";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("ChildTableName",		typeof(string));
				dataTable.Columns.Add("ChildColumnName",	typeof(string));
				dataTable.Columns.Add("RelationName",		typeof(string));
				dataTable.Columns.Add("ParentTableName",	typeof(string));
				dataTable.Columns.Add("ParentColumnName",	typeof(string));
				dataTable.Columns.Add("Ordinal",			typeof(double));
				dataTable.Columns.Add("OnUpdate",			typeof(string));
				dataTable.Columns.Add("OnDelete",			typeof(string));
				dataTable.Columns.Add("AliasName",			typeof(string));
				dataTable.Columns.Add("Detail",				typeof(string));
				dataTable.Columns["Ordinal"].DefaultValue = 0;

				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0], dataTable.Columns[1] };
			}

			/// <summary>
			/// Values are placed by position, so the argument order must stay in step with the
			/// column order in SetColumnSchema.
			/// </summary>
			public void AddRow(string childTableName, string childColumnName,
				string relationName, string parentTableName, string parentColumnName,
				double ordinal, string onUpdate, string inOnDelete, string aliasName, string detail) {
				Rows.Add(new object[] { childTableName, childColumnName,
					relationName, parentTableName, parentColumnName,
					ordinal, onUpdate, inOnDelete, aliasName, detail });
			}

			public DataRow[] SelectBy_RelationName(string relationName) {
				// Doubling single quotes is how a DataTable filter expression writes a quote
				// inside a literal. A name such as O'Brien becomes 'O''Brien', which keeps the
				// filter valid.
				return Select(string.Format("RelationName = '{0}'", relationName.Replace("'", "''")), "Ordinal asc");
			}

			public DataRow[] SelectBy_ParentTableName(string tableName) {
				return Select(string.Format("ParentTableName = '{0}'", tableName.Replace("'", "''")), "Ordinal asc");
			}

			public DataRow[] SelectBy_ChildTableName(string tableName) {
				return Select(string.Format("ChildTableName = '{0}'", tableName.Replace("'", "''")), "Ordinal asc");
			}

			/// <summary>
			/// Rows.Find searches the primary key (ChildTableName, ChildColumnName) and returns
			/// null when there is no match.
			/// </summary>
			public DataRow SelectBy_PrimaryKey(string tableName, string columnName) {
				return Rows.Find(new object[] { tableName, columnName });
			}

			/// <summary>
			/// Finds the relation the given column is a child of, then returns every row of that
			/// relation in Ordinal order. For a two-column foreign key, asking about either column
			/// returns both rows. A column that is not a child gives an empty array.
			/// </summary>
			public DataRow[] SelectBy_ChildColumnName(string tableName, string childColumnName) {
				var rows = default(DataRow[]);
				var row = default(DataRow);

				row = SelectBy_PrimaryKey(tableName, childColumnName);
				if (row == null) {
					rows = new DataRow[0];
				} else {
					rows = Select(string.Format("RelationName = '{0}'", row["RelationName"].ToString().Replace("'", "''")), "Ordinal asc");
				}

				return rows;
			}
		}
		#endregion RelationSchema

		#region StoredProcedureSchema
		/// <summary>
		/// Keyed by StoredProcedureName alone, which is the parent value for the Parameter,
		/// ResultSet and Dependency relations.
		/// </summary>
		public class StoredProcedureSchema : DataTable {
			private StoredProcedureSchema() {
			}

			internal static StoredProcedureSchema Create(HLinqDataSet dataSet) {
				var dataTable = new StoredProcedureSchema();
				dataTable.TableName = "StoredProcedure";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("StoredProcedureName",	typeof(string));
				dataTable.Columns.Add("Ordinal",				typeof(double));
				dataTable.Columns.Add("Body",					typeof(string));
				dataTable.Columns.Add("Detail",					typeof(string));
				dataTable.Columns.Add("Error",					typeof(string));
				dataTable.Columns["Ordinal"].DefaultValue = 0;

				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0] };
			}

			public void AddRow(string storedProcedureName,
				double ordinal, string body, string detail, string errorText) {
				Rows.Add(new object[] { storedProcedureName,
					ordinal, body, detail, errorText });
			}
		}
		#endregion StoredProcedureSchema

		#region DependencySchema
		/// <summary>
		/// Links a table to a stored procedure. The key (TableName, StoredProcedureName) allows one
		/// row per pair, and IsChecked is true unless set otherwise.
		/// </summary>
		public class DependencySchema : DataTable {
			private DependencySchema() {
			}

			internal static DependencySchema Create(HLinqDataSet dataSet) {
				var dataTable = new DependencySchema();
				dataTable.TableName = "Dependency";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("TableName",				typeof(string));
				dataTable.Columns.Add("StoredProcedureName",	typeof(string));
				dataTable.Columns.Add("IsChecked",				typeof(bool));
                dataTable.Columns["IsChecked"].DefaultValue = true;

				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0], dataTable.Columns[1] };
			}

			/// <summary>
			/// Returns the procedures linked to one table, sorted by procedure name.
			/// </summary>
			public DataRow[] SelectBy_TableName(string tableName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("TableName = '{0}'", tableName.Replace("'", "''")), "StoredProcedureName asc");
				return rows;
			}

			public DataRow[] SelectBy_StoredProcedureName(string storedProcedureName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("StoredProcedureName = '{0}'", storedProcedureName.Replace("'", "''")), "TableName asc");
				return rows;
			}

			/// <summary>
			/// isChecked goes into a bool column, so it must be text the column can convert to a
			/// Boolean, such as "True" or "False".
			/// </summary>
			public void AddRow(string tableName, string storedProcedureName, string isChecked) {
				Rows.Add(new object[] { tableName, storedProcedureName, isChecked});
			}
		}
		#endregion DependencySchema

		#region ParameterSchema
		/// <summary>
		/// One row per procedure parameter, keyed by (StoredProcedureName, ParameterName). It is
		/// the child of StoredProcedure through column 0.
		/// </summary>
		public class ParameterSchema : DataTable {
			private ParameterSchema() {
			}

			internal static ParameterSchema Create(HLinqDataSet dataSet) {
				var dataTable = new ParameterSchema();
				dataTable.TableName = "Parameter";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			public DataRow[] SelectBy_StoredProcedureName(string storedProcedureName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("StoredProcedureName = '{0}'", storedProcedureName.Replace("'", "''")), "Ordinal asc");
				return rows;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("StoredProcedureName",	typeof(string));
				dataTable.Columns.Add("ParameterName",			typeof(string));
				dataTable.Columns.Add("Ordinal",				typeof(double));
				dataTable.Columns.Add("ParameterType",			typeof(string));
				dataTable.Columns.Add("ParameterLength",		typeof(int));
				dataTable.Columns.Add("ParameterScale",			typeof(int));
				dataTable.Columns.Add("DefaultValue",			typeof(string));
				dataTable.Columns.Add("ParameterDirection",		typeof(string));
				dataTable.Columns.Add("EditType",				typeof(string));
				dataTable.Columns.Add("EnumName",				typeof(string));
				dataTable.Columns.Add("Detail",					typeof(string));

				dataTable.Columns["Ordinal"].DefaultValue = 0;
				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0], dataTable.Columns[1] };
			}

			public void AddRow(string storedProcedureName, string parameterName,
				double ordinal, string parameterType, int? paramterLength, int? parameterScale,
				string defaultValue, string parameterDirection, string editType, string enumName, string detail) {
				Rows.Add(new object[] { storedProcedureName, parameterName,
					ordinal, parameterType, paramterLength, parameterScale,
					defaultValue, parameterDirection, editType, enumName, detail });
			}

			/// <summary>
			/// Looks up the key with Select and returns a row only when exactly one matches, which
			/// the primary key allows at most once. Otherwise it returns null.
			/// </summary>
			public DataRow SelectBy_PrimaryKey(string storedProcedureName, string parameterName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("StoredProcedureName='{0}' and ParameterName='{1}'",
					storedProcedureName.Replace("'", "''"), parameterName.Replace("'", "''")));
				if (rows.Length == 1) {
					return rows[0];
				}
				return null;
			}

			public DataRow CreateFromColumnDataRow(string storedProcedureName, DataRow dataRow) {
				var dr = NewRow();
				dr["StoredProcedureName"]	= storedProcedureName;
				dr["ParameterName"]			= "@" + dataRow["ColumnName"];
				dr["Ordinal"]				= 0;
				dr["ParameterType"]			= dataRow["ColumnType"];
				dr["ParameterLength"]		= dataRow["ColumnLength"];
				dr["ParameterScale"]		= dataRow["ColumnScale"];
				dr["DefaultValue"]			= dataRow["DefaultValue"];
				dr["ParameterDirection"]	= ParameterDirection.Input;
				dr["EditType"]				= dataRow["EditType"];
				// For an Enum edit type the enum name is built from the source column, so table
				// Order and column Status give "Order.Status". Otherwise a non-empty EnumName is
				// copied, and an empty one leaves the field DBNull.
				if (dataRow["EditType"].ToString() == "Enum") {
					dr["EnumName"]			= dataRow["TableName"] + "." + dataRow["ColumnName"];
				} else if (!string.IsNullOrEmpty(dataRow["EnumName"].ToString())) {
					dr["EnumName"]			= dataRow["EnumName"];
				}
				dr["Detail"]				= dataRow["Detail"];
				return dr;
			}
		}
		#endregion ParameterSchema

		#region ColumnSchema
		/// <summary>
		/// One row per table column, keyed by (TableName, ColumnName) and the child of Table
		/// through TableName. ColumnType may not be DBNull, IsSearch is true unless set, and
		/// Ordinal sets the order that the index-based methods below use.
		/// </summary>
		public class ColumnSchema : DataTable {
			private ColumnSchema() {
			}

			internal static ColumnSchema Create(HLinqDataSet dataSet) {
				var dataTable = new ColumnSchema();
				dataTable.TableName = "Column";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("TableName",						typeof(string));
				dataTable.Columns.Add("ColumnName",						typeof(string));
				dataTable.Columns.Add("Ordinal",						typeof(double));
				dataTable.Columns.Add("AliasName",						typeof(string));
				dataTable.Columns.Add("ColumnType",						typeof(string));
				dataTable.Columns.Add("ColumnLength",					typeof(int));
				dataTable.Columns.Add("ColumnScale",					typeof(int));
				dataTable.Columns.Add("IsPrimaryKey",					typeof(bool));
				dataTable.Columns.Add("AllowNull",						typeof(bool));
				dataTable.Columns.Add("AutoIncrement",					typeof(bool));
				dataTable.Columns.Add("DefaultValue",					typeof(string));
				dataTable.Columns.Add("CreateStoredProcedure",			typeof(bool));
				dataTable.Columns.Add("InsertWithDatabaseDateTime",		typeof(bool));
				dataTable.Columns.Add("InsertOption",					typeof(string));
				dataTable.Columns.Add("UpdateWithDatabaseDateTime",		typeof(bool));
				dataTable.Columns.Add("UpdateOption",					typeof(string));
				dataTable.Columns.Add("IsSearch",						typeof(bool));
				dataTable.Columns.Add("EditType",						typeof(string));
				dataTable.Columns.Add("EnumName",						typeof(string));
				dataTable.Columns.Add("MinValue",						typeof(double));
				dataTable.Columns.Add("AllowEqualOfMinValue",			typeof(bool));
				dataTable.Columns.Add("MaxValue",						typeof(double));
				dataTable.Columns.Add("AllowEqualOfMaxValue",			typeof(bool));
				dataTable.Columns.Add("Detail",							typeof(string));

				dataTable.Columns["Ordinal"].DefaultValue = 0;
				dataTable.Columns["ColumnType"].AllowDBNull = false;
				dataTable.Columns["IsSearch"].DefaultValue = true;
				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0], dataTable.Columns[1] };
			}

			/// <summary>
			/// Positional like the other AddRow methods. A null inColumnType is rejected because
			/// ColumnType disallows DBNull, and a TableName missing from Table breaks the
			/// TableColumn foreign key.
			/// </summary>
			public void AddRow(string tableName, string columnName,
				double ordinal, string aliasName, string inColumnType,
				int? columnLength, int? columnScale, bool isPrimaryKey,
				bool? allowNull, bool? inAutoIncrement, string defaultValue,
				bool inCreateStoredProcedure,
				bool inInsertWithDatabaseDateTime, string inInsertOption,
				bool? inUpdateWithDatabaseDateTime, string updateOption,
				bool inIsSearch, string editType, string enumName,
				double? minValue, bool allowEqualOfMinValue,
				double? maxValue, bool allowEqualOfMaxValue,
				string detail) {
				Rows.Add(new object[] {
					tableName, columnName, 
					ordinal, aliasName, inColumnType,
					columnLength, columnScale, isPrimaryKey,
					allowNull, inAutoIncrement, defaultValue,
					inCreateStoredProcedure,
					inInsertWithDatabaseDateTime, inInsertOption,
					inUpdateWithDatabaseDateTime, updateOption,
					inIsSearch, editType, enumName,
					minValue, allowEqualOfMinValue,
					maxValue, allowEqualOfMaxValue, detail });
			}

			/// <summary>
			/// Sorted by Ordinal. The indexes used by SelectBy_PrimaryKey(string, int),
			/// GetPrimaryKeyColumnIndexBy_TableName and GetColumnIndex are positions in this sorted
			/// array.
			/// </summary>
			public DataRow[] SelectBy_TableName(string tableName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("TableName = '{0}'", tableName.Replace("'", "''")), "Ordinal asc");
				return rows;
			}

			public DataRow SelectBy_PrimaryKey(string tableName, string columnName) {
				var row = default(DataRow);
				row = Rows.Find(new object[] { tableName, columnName });
				return row;
			}

			/// <summary>
			/// inColumnIndex is a position in Ordinal order, not an Ordinal value. An index outside
			/// the table's column count throws.
			/// </summary>
			public DataRow SelectBy_PrimaryKey(string tableName, int inColumnIndex) {
				var row = default(DataRow);
				var rows = SelectBy_TableName(tableName);
				row = rows[inColumnIndex];
				return row;
			}

			public DataRow[] SelectPrimaryKeyColumnBy_TableName(string tableName) {
				var rows = default(DataRow[]);
				var dtblTemp = default(DataRow[]);
				var list = new List<DataRow>();
				dtblTemp = SelectBy_TableName(tableName);
				for (int i = 0; i < dtblTemp.Length; i++) {
					// The value is compared as lower-cased text, so DBNull (which prints as "")
					// counts as not a key.
					if (dtblTemp[i]["IsPrimaryKey"].ToString().ToLower() == "true") {
						list.Add(dtblTemp[i]);
					}
				}
				rows = new DataRow[list.Count];
				rows = list.ToArray();
				return rows;
			}

			/// <summary>
			/// Returns positions in the Ordinal-sorted columns. For columns [Id, Name, Code] with
			/// Id and Code as keys, the result is [0, 2].
			/// </summary>
			public List<int> GetPrimaryKeyColumnIndexBy_TableName(string tableName) {
				var list = new List<int>();
				var dtblTemp = default(DataRow[]);
				dtblTemp = SelectBy_TableName(tableName);
				for (int i = 0; i < dtblTemp.Length; i++) {
					if (dtblTemp[i]["IsPrimaryKey"].ToString().ToLower() == "true") {
						list.Add(i);
					}
				}
				return list;
			}

			/// <summary>
			/// Returns the position of the first exact, case-sensitive name match in Ordinal order,
			/// or -1 when there is none.
			/// </summary>
			public int GetColumnIndex(string tableName, string columnName) {
				var index = -1;
				var dtblTemp = default(DataRow[]);
				dtblTemp = SelectBy_TableName(tableName);
				for (int i = 0; i < dtblTemp.Length; i++) {
					if (dtblTemp[i]["ColumnName"].ToString() == columnName) {
						index = i;
						break;
					}
				}
				return index;
			}
		}
		#endregion ColumnSchema

		#region UniqueKeyConstraintSchema
		/// <summary>
		/// One row per column of each unique constraint, keyed by all three columns. Columns 1 and
		/// 2 are the child of Column.
		/// </summary>
		public class UniqueKeyConstraintSchema : DataTable {
			private UniqueKeyConstraintSchema() {
			}

			internal static UniqueKeyConstraintSchema Create(HLinqDataSet dataSet) {
				var dataTable = new UniqueKeyConstraintSchema();
				dataTable.TableName = "UniqueKeyConstraint";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("ConstraintName",			typeof(string));
				dataTable.Columns.Add("TableName",				typeof(string));
				dataTable.Columns.Add("ColumnName",				typeof(string));

				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0], dataTable.Columns[1], dataTable.Columns[2]};
			}

			/// <summary>
			/// No sort is passed, so the rows are not ordered by any column here.
			/// </summary>
			public DataRow[] SelectBy_ConstraintName(string constraintName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("ConstraintName='{0}'", constraintName.Replace("'", "''")));
				return rows;
			}

			public DataRow[] SelectBy_TableName(string tableName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("TableName='{0}'", tableName.Replace("'", "''")));
				return rows;
			}

			/// <summary>
			/// Uses the same filter as SelectBy_ConstraintName and keeps only the column names, for
			/// example ["Code", "Region"] for a two-column constraint.
			/// </summary>
			public List<string> GetColumnNameList(string constraintName) {
				var rows = default(DataRow[]);
				var list = new List<string>();
				rows = Select(string.Format("ConstraintName='{0}'", constraintName.Replace("'", "''")));
				for (int i = 0; i < rows.Length; i++) {
					list.Add(rows[i]["ColumnName"].ToString());
				}
				return list;
			}

			public void AddRow(string constraintName, string tableName, string columnName) {
				Rows.Add(new object[] { constraintName, tableName, columnName });
			}
		}
		#endregion UniqueKeyConstraintSchema

		#region EnumConstraintSchema
		/// <summary>
		/// Enum values for a column. Ordinal is part of the key, so one column can hold many
		/// entries, one per Ordinal.
		/// </summary>
		public class EnumConstraintSchema : DataTable {
			private EnumConstraintSchema() {
			}

			internal static EnumConstraintSchema Create(HLinqDataSet dataSet) {
				var dataTable = new EnumConstraintSchema();
				dataTable.TableName = "EnumConstraint";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("TableName",				typeof(string));
				dataTable.Columns.Add("ColumnName",				typeof(string));
				dataTable.Columns.Add("Ordinal",				typeof(double));
				dataTable.Columns.Add("Value",					typeof(string));
				dataTable.Columns.Add("EnumName",				typeof(string));
				dataTable.Columns.Add("Text",					typeof(string));

				dataTable.Columns["Ordinal"].DefaultValue = 0;
				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0], dataTable.Columns[1],
						dataTable.Columns[2] };
			}

			public DataRow[] SelectBy_TableName_ColumnName(string tableName, string columnName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("TableName='{0}' and ColumnName='{1}'",
					tableName.Replace("'", "''"), columnName.Replace("'", "''")), "Ordinal asc");
				return rows;
			}

			public DataRow[] SelectBy_TableName_ColumnName_EnumName(string tableName, string columnName, string enumName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("TableName='{0}' and ColumnName='{1}' and EnumName='{2}'",
					tableName.Replace("'", "''"), columnName.Replace("'", "''"), enumName.Replace("'", "''")), "Ordinal asc");
				return rows;
			}

			/// <summary>
			/// The double is written into the filter text as a number. The method returns a row
			/// only when exactly one matches and otherwise returns null.
			/// </summary>
			public DataRow SelectBy_PrimaryKey(string tableName, string columnName, double ordinal) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("TableName='{0}' and ColumnName='{1}' and Ordinal={2}",
					tableName.Replace("'", "''"), columnName.Replace("'", "''"), ordinal));
				if (rows.Length == 1) {
					return rows[0];
				}
				return null;
			}

			/// <summary>
			/// Returns "" unless exactly one row matches, so both a missing entry and duplicate
			/// entries give an empty text.
			/// </summary>
			public string GetText(string tableName, string columnName, string enumName) {
				var text = "";
				var rows = default(DataRow[]);
				rows = Select(string.Format("TableName='{0}' and ColumnName='{1}' and EnumName='{2}'",
					tableName.Replace("'", "''"), columnName.Replace("'", "''")
					, enumName.Replace("'", "''")), "Ordinal asc");
				if (rows.Length == 1) {
					text = rows[0]["Text"].ToString();
				}
				return text;
			}

			public void AddRow(string tableName, string columnName,
				double ordinal, string value, string enumName, string inText) {
				Rows.Add(new object[] { tableName, columnName,
					ordinal, value, enumName, inText });
			}
		}
		#endregion EnumConstraintSchema

		#region DatabaseSchema
		/// <summary>
		/// Has no primary key. The properties below always read and write the last row, and LastRow
		/// inserts a row of empty strings on first use, so even a read on an empty table adds a
		/// row.
		/// </summary>
		public class DatabaseSchema : DataTable {
			private DatabaseSchema() {
			}

			internal static DatabaseSchema Create(HLinqDataSet dataSet) {
				var dataTable = new DatabaseSchema();
				dataTable.TableName = "Database";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("DatabaseType",		typeof(string));
				dataTable.Columns.Add("ApplicationName",	typeof(string));
				dataTable.Columns.Add("NamespaceName",		typeof(string));
				dataTable.Columns.Add("ClassName",			typeof(string));
				dataTable.Columns.Add("Detail",				typeof(string));
			}

			private DataRow LastRow {
				get {
					if (Rows.Count == 0) {
						Rows.Add(new object[] { "", "", "", "", "" });
					}
					return Rows[Rows.Count - 1];
				}
			}

			public string DatabaseType {
				get { return LastRow["DatabaseType"].ToString(); }
				set { LastRow["DatabaseType"] = value; }
			}

			public string ApplicationName {
				get { return LastRow["ApplicationName"].ToString(); }
				set { LastRow["ApplicationName"] = value; }
			}

			public string NamespaceName {
				get { return LastRow["NamespaceName"].ToString(); }
				set { LastRow["NamespaceName"] = value; }
			}

			public string ClassName {
				get { return LastRow["ClassName"].ToString(); }
				set { LastRow["ClassName"] = value; }
			}

			public string Detail {
				get { return LastRow["Detail"].ToString(); }
				set { LastRow["Detail"] = value; }
			}

			/// <summary>
			/// Appends a row, which becomes the one the properties expose because they read the
			/// last row.
			/// </summary>
			public void AddRow(string databaseType, string applicationName,
					string namespaceName, string inClassName, string detail, Version version) {
				Rows.Add(new object[] { databaseType, applicationName,
					namespaceName, inClassName, detail });
			}
		}
		#endregion DatabaseSchema

		#region ResultSetSchema
		/// <summary>
		/// One row per result-set column, keyed by (StoredProcedureName, ResultSetName). It is the
		/// child of StoredProcedure through column 0.
		/// </summary>
		public class ResultSetSchema : DataTable {
			private ResultSetSchema() {
			}

			internal static ResultSetSchema Create(HLinqDataSet dataSet) {
				var dataTable = new ResultSetSchema();
				dataTable.TableName = "ResultSet";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("StoredProcedureName",	typeof(string));
				dataTable.Columns.Add("ResultSetName",			typeof(string));
				dataTable.Columns.Add("Ordinal",				typeof(double));
				dataTable.Columns.Add("ResultSetType",			typeof(string));
				dataTable.Columns.Add("ResultSetLength",		typeof(int));
				dataTable.Columns.Add("ResultSetScale",			typeof(int));
				dataTable.Columns.Add("EditType",				typeof(string));
				dataTable.Columns.Add("EnumName",				typeof(string));
				dataTable.Columns.Add("Detail",					typeof(string));

				dataTable.Columns["Ordinal"].DefaultValue = 0;
				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0], dataTable.Columns[1] };
			}

			public void AddRow(string storedProcedureName, string resultSetName,
				double ordinal, string resultSetType, int? resultSetLength, int? resultSetScale,
				string editType, string enumName, string detail) {
				Rows.Add(new object[] { storedProcedureName, resultSetName,
					ordinal, resultSetType, resultSetLength, resultSetScale,
					editType, enumName, detail });
			}

			public DataRow[] SelectBy_StoredProcedureName(string storedProcedureName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("StoredProcedureName = '{0}'", storedProcedureName.Replace("'", "''")), "Ordinal asc");
				return rows;
			}

			/// <summary>
			/// Like the Parameter lookup, this returns a row only on exactly one match and
			/// otherwise returns null.
			/// </summary>
			public DataRow SelectBy_PrimaryKey(string storedProcedureName, string resultSetName) {
				var rows = default(DataRow[]);
				rows = Select(string.Format("StoredProcedureName = '{0}' AND ResultSetName = '{1}'",
					storedProcedureName.Replace("'", "''"), resultSetName.Replace("'", "''")));
				if (rows.Length == 1) {
					return rows[0];
				}
				return null;
			}

			/// <summary>
			/// Same mapping as ParameterSchema.CreateFromColumnDataRow, except the name is not
			/// prefixed and there are no default value or direction fields. The row is detached and
			/// has Ordinal 0.
			/// </summary>
			public DataRow CreateFromColumnDataRow(string storedProcedureName, DataRow dataRow) {
				var dr = NewRow();
				dr["StoredProcedureName"]	= storedProcedureName;
				dr["ResultSetName"]			= dataRow["ColumnName"];
				dr["Ordinal"]				= 0;
				dr["ResultSetType"]			= dataRow["ColumnType"];
				dr["ResultSetLength"]		= dataRow["ColumnLength"];
				dr["ResultSetScale"]		= dataRow["ColumnScale"];
				dr["EditType"]				= dataRow["EditType"];
				if (dataRow["EditType"].ToString() == "Enum") {
					dr["EnumName"]			= dataRow["TableName"] + "." + dataRow["ColumnName"];
				} else if (!string.IsNullOrEmpty(dataRow["EnumName"].ToString())) {
					dr["EnumName"]			= dataRow["EnumName"];
				}
				dr["Detail"]				= dataRow["Detail"];
				return dr;
			}
		}
		#endregion ResultSetSchema

		#region ConfigurationSchema
		/// <summary>
		/// Mirrors DatabaseSchema and adds a Version column typed with the Version enum. The last
		/// row holds the current configuration.
		/// </summary>
		public class ConfigurationSchema : DataTable {
			private ConfigurationSchema() {
			}

			internal static ConfigurationSchema Create(HLinqDataSet dataSet) {
				var dataTable = new ConfigurationSchema();
				dataTable.TableName = "Configuration";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("DatabaseType",		typeof(string));
				dataTable.Columns.Add("ApplicationName",	typeof(string));
				dataTable.Columns.Add("NamespaceName",		typeof(string));
				dataTable.Columns.Add("ClassName",			typeof(string));
				dataTable.Columns.Add("Detail",				typeof(string));
				dataTable.Columns.Add("Version",			typeof(Version));
			}

			/// <summary>
			/// An empty table gets a row with empty strings and Version V001. This row does not
			/// exist until a property is read or written.
			/// </summary>
			private DataRow LastRow {
				get {
					if (Rows.Count == 0) {
						Rows.Add(new object[] { "", "", "", "", "", Version.V001 });
					}
					return Rows[Rows.Count - 1];
				}
			}

			public string DatabaseType {
				get { return LastRow["DatabaseType"].ToString(); }
				set { LastRow["DatabaseType"] = value; }
			}

			public string ApplicationName {
				get { return LastRow["ApplicationName"].ToString(); }
				set { LastRow["ApplicationName"] = value; }
			}

			public string NamespaceName {
				get { return LastRow["NamespaceName"].ToString(); }
				set { LastRow["NamespaceName"] = value; }
			}

			public string ClassName {
				get { return LastRow["ClassName"].ToString(); }
				set { LastRow["ClassName"] = value; }
			}

			public string Detail {
				get { return LastRow["Detail"].ToString(); }
				set { LastRow["Detail"] = value; }
			}

			public Version Version {
				// The cast requires the last row's Version to be set; a DBNull value there would
				// fail to cast.
				get { return (Version)LastRow["Version"]; }
				set { LastRow["Version"] = value; }
			}

			public void AddRow(string databaseType, string applicationName,
					string namespaceName, string inClassName, string detail, Version version) {
				Rows.Add(new object[] { databaseType, applicationName,
					namespaceName, inClassName, detail, version });
			}
		}
		#endregion ConfigurationSchema

		#region SqlScriptSchema
		/// <summary>
		/// Keyed by SqlScriptName alone. It has no relations to the other tables.
		/// </summary>
		public class SqlScriptSchema : DataTable {
			private SqlScriptSchema() {
			}

			internal static SqlScriptSchema Create(HLinqDataSet dataSet) {
				var dataTable = new SqlScriptSchema();
				dataTable.TableName = "SqlScript";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("SqlScriptName",	typeof(string));
				dataTable.Columns.Add("Ordinal",				typeof(double));
				dataTable.Columns.Add("Body",					typeof(string));
				dataTable.Columns.Add("Detail",					typeof(string));
				dataTable.Columns["Ordinal"].DefaultValue = 0;

				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0] };
			}

			public void AddRow(string sqlScriptName,
				double ordinal, string body, string detail) {
				Rows.Add(new object[] { sqlScriptName,
					ordinal, body, detail });
			}
		}
		#endregion SqlScriptSchema

		#region TableSchema
		/// <summary>
		/// Keyed by TableName. It is the parent of Column and Dependency.
		/// </summary>
		public class TableSchema : DataTable {
			/// <summary>
			/// Reads and changes the column's DefaultValue, not any row. It only affects rows
			/// created later without an explicit value, such as rows from NewRow.
			/// </summary>
			public bool PrimaryKeyIsClusterIndex {
				get { return (bool)Columns["PrimaryKeyIsClusterIndex"].DefaultValue; }
				set { Columns["PrimaryKeyIsClusterIndex"].DefaultValue = value; }
			}

			private TableSchema() {
			}

			internal static TableSchema Create(HLinqDataSet dataSet) {
				var dataTable = new TableSchema();
				dataTable.TableName = "Table";
				dataTable.SetColumnSchema(dataTable);
				dataSet.Tables.Add(dataTable);
				return dataTable;
			}

			private void SetColumnSchema(DataTable table) {
				var dataTable = table;
				dataTable.Columns.Add("TableName",							typeof(string));
				dataTable.Columns.Add("Ordinal",							typeof(double));
				dataTable.Columns.Add("AliasName",							typeof(string));
				dataTable.Columns.Add("HasTimeStampColumn",					typeof(bool));
				dataTable.Columns.Add("PrimaryKeyIsClusterIndex",			typeof(bool));
				dataTable.Columns.Add("LockOptionSelect",					typeof(string));
				dataTable.Columns.Add("LockOption",							typeof(string));
				dataTable.Columns.Add("TableTypeName",						typeof(string));
				dataTable.Columns.Add("Detail",								typeof(string));

				dataTable.Columns["PrimaryKeyIsClusterIndex"].DefaultValue = true;
				dataTable.Columns["Ordinal"].DefaultValue = 0;
				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns[0] };
			}

			/// <summary>
			/// The LockOptionSelect slot receives null, so it gets that column's default, which is
			/// DBNull because none is set.
			/// </summary>
			public void AddRow(string tableName, double ordinal, string aliasName, bool hasTimeStampColumn, bool inPrimaryKeyIsClusterIndex, string inLockOption, string tableTypeName, string detail) {
				Rows.Add(new object[] { tableName, ordinal,
					aliasName, hasTimeStampColumn, inPrimaryKeyIsClusterIndex, 
					null, inLockOption, tableTypeName, detail});
			}

			/// <summary>
			/// Collects the distinct TableTypeName texts, with DBNull counted as "". The order of
			/// the result follows the dictionary's enumeration and is not sorted.
			/// </summary>
			public string[] GetTableTypeNameList() {
				var rst = default(string[]);
				var htbl = new Dictionary<string, string>();
				var column = Columns["TableTypeName"];

				int i;
				for (i = 0; i < Rows.Count; i++) {
					if (!htbl.ContainsKey(Rows[i][column].ToString())) {
						htbl[Rows[i][column].ToString()] = null;
					}
				}

				rst = new string[htbl.Count];

				int ix = 0;
				foreach (var key in htbl.Keys) {
					rst[ix] = key;
					ix++;
				}
				return rst;
			}

			/// <summary>
			/// Finds by the single-column key. Unlike the lookups that return null, an unknown name
			/// throws ArgumentException here.
			/// </summary>
			public string GetAliasName(string tableName) {
				var dr = default(DataRow);
				dr = Rows.Find(tableName);
				if (dr == null) {
					throw new ArgumentException("tableName does not existed.");
				}
				return dr["AliasName"].ToString();
			}
		}
		#endregion TableSchema
	}
}
