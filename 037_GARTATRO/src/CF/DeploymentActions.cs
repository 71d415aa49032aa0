using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using GARTATRO.Exceptions;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    public static class DeploymentActions
    {
        /// <summary>
        /// True when the default package share has a path, which deployments need.
        /// </summary>
        public static bool IsShareFilledIn()
        {
            return Utils.FixDbNull<int>(Database.ExecuteScalar("SELECT COUNT(*) FROM tsysPackageShares WHERE LocationID = 0 AND ISNULL(SharePath, '') <> ''")) > 0;
        }

        /// <summary>"True" when the package shuts down or restarts the computer after its steps, else "False".</summary>
        public static string IsShutDownPackage(string packageId)
        {
            return (Utils.FixDbNull<int>(Database.ExecuteScalar("SELECT ShutdownOption FROM tsysPackages WHERE PackageID = @p1", Database.NewDBParameter("@p1", packageId))) != 0).ToString();
        }

        // The package settings the package page posts one at a time, with the column each sets.
        private static readonly Dictionary<string, string> PackageSettings = new Dictionary<string, string> {
            { "editPackageName", "PackageName" }, { "editPackageDescription", "Description" }, { "editEnabled", "Enabled" },
            { "editRescan", "Rescan" }, { "editRunMode", "RunMode" }, { "editShutdownOption", "ShutdownOption" },
            { "editShutdownTime", "ShutdownTime" }, { "editTimeout", "Timeout" } };

        /// <summary>
        /// The posts of deployment/DeploymentActions.aspx (other actions save nothing here): saves
        /// a package or step form, each field under the name of its column (a single package
        /// setting comes as "value", "enabled", or "hours", "mins" and "secs"), and answers JSON:
        /// AddedRows holds the id and name of the package or step saved.
        /// </summary>
        public static void Save()
        {
            HttpRequest request = HttpContext.Current.Request;
            string action = request["action"];
            if (!PackageSettings.ContainsKey(action ?? "") && !new[] { "addPackage", "addStep", "editStep", "changeStepNr", "duplicatePackage", "LoadImportPackage" }.Contains(action))
                return;
            // The package: id, packageID or PackageID, whichever the form or link carries.
            string packageId = new[] { request["id"], request["packageID"] }.FirstOrDefault(id => !string.IsNullOrEmpty(id));
            JsReturnObject jro = new JsReturnObject();
            try
            {
                int id;
                Dictionary<string, object> changed = new Dictionary<string, object> { { "ChangedBy", User.Current().WindowsName }, { "Lastchanged", DateTime.Now } };
                switch (action)
                {
                    case "addPackage":
                        Dictionary<string, object> package = Values("tsysPackages", "PackageID", Posted);
                        package["Createdby"] = User.Current().WindowsName;
                        jro.AddedRows.Add(new[] { Insert("tsysPackages", package).ToString(), request["PackageName"] });
                        break;
                    case "duplicatePackage":
                    case "LoadImportPackage":
                        DataSet copy = action == "duplicatePackage" ? Export(packageId) : new DataSet();
                        if (action == "LoadImportPackage")
                            copy.ReadXml(request.Files[0].InputStream);
                        if (copy.Tables["tsysPackages"] == null || copy.Tables["tsysPackages"].Rows.Count == 0)
                            throw new CustomException("There is no package to copy.");
                        string name = (action == "duplicatePackage" ? "Copy of " : "") + copy.Tables["tsysPackages"].Rows[0]["PackageName"];
                        jro.AddedRows.Add(new[] { Copy(copy, name).ToString(), name });
                        break;
                    case "addStep":
                    case "editStep":
                        Dictionary<string, object> step = Values("tsysPackageSteps", "PackageStepID", Posted);
                        step["PackageID"] = int.Parse(packageId);
                        if (action == "addStep")
                        {
                            step["StepNr"] = Utils.FixDbNull<int>(Database.ExecuteScalar("SELECT ISNULL(MAX(StepNr), 0) + 1 FROM tsysPackageSteps WHERE PackageID = @p1", Database.NewDBParameter("@p1", packageId)));
                            id = Insert("tsysPackageSteps", step);
                        }
                        else
                        {
                            id = int.Parse(request["stepId"]);
                            Update("tsysPackageSteps", "PackageStepID", id, step);
                        }
                        Update("tsysPackages", "PackageID", packageId, changed);
                        jro.AddedRows.Add(new[] { id.ToString(), request["stepName"] });
                        break;
                    case "changeStepNr":
                        // The moved step takes the number of the one it swaps with, and that one takes its number.
                        Update("tsysPackageSteps", "PackageStepID", request["stepID"], new Dictionary<string, object> { { "StepNr", int.Parse(request["swapNr"]) } });
                        Update("tsysPackageSteps", "PackageStepID", request["swapID"], new Dictionary<string, object> { { "StepNr", int.Parse(request["stepNr"]) } });
                        Update("tsysPackages", "PackageID", packageId, changed);
                        jro.AddedRows.Add(new[] { request["stepID"], request["swapNr"] });
                        break;
                    default:
                        string column = PackageSettings[action];
                        if (column == "Timeout" || column == "ShutdownTime")
                            changed[column] = Seconds(request["hours"]) * 3600 + Seconds(request["mins"]) * 60 + Seconds(request["secs"]);
                        else
                            changed[column] = Value(Database.ExecuteDataset("SELECT " + column + " FROM tsysPackages WHERE 1 = 0").Columns[0], request[column == "Enabled" ? "enabled" : "value"]);
                        Update("tsysPackages", "PackageID", packageId, changed);
                        jro.AddedRows.Add(new[] { packageId, changed[column].ToString() });
                        break;
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            HttpContext.Current.Response.Write(jro.GetJson());
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// A package as the import reads it: its row, its steps and their conditions, as tables
        /// named after theirs.
        /// </summary>
        public static DataSet Export(string packageId)
        {
            DataSet package = new DataSet("Package");
            foreach (KeyValuePair<string, string> table in new Dictionary<string, string> {
                { "tsysPackages", "SELECT * FROM tsysPackages WHERE PackageID = @p1" },
                { "tsysPackageSteps", "SELECT * FROM tsysPackageSteps WHERE PackageID = @p1 ORDER BY StepNr" },
                { "tsysPackageStepConditions", "SELECT c.* FROM tsysPackageStepConditions c INNER JOIN tsysPackageSteps s ON s.PackageStepID = c.PackageStepID WHERE s.PackageID = @p1" } })
            {
                package.Tables.Add(Database.ExecuteDataset(table.Value, Database.NewDBParameter("@p1", packageId)));
                package.Tables[package.Tables.Count - 1].TableName = table.Key;
            }
            return package;
        }

        /// <summary>A new package named name, with the steps and conditions of package; its id.</summary>
        private static int Copy(DataSet package, string name)
        {
            Dictionary<string, object> values = Values("tsysPackages", "PackageID", column => Field(package.Tables["tsysPackages"].Rows[0], column));
            values["PackageName"] = name;
            values["Createdby"] = User.Current().WindowsName;
            values["Created"] = DateTime.Now;
            values["ChangedBy"] = values["Lastchanged"] = DBNull.Value;
            int id = Insert("tsysPackages", values);
            foreach (DataRow row in package.Tables["tsysPackageSteps"].Rows)
            {
                values = Values("tsysPackageSteps", "PackageStepID", column => Field(row, column));
                values["PackageID"] = id;
                int step = Insert("tsysPackageSteps", values);
                foreach (DataRow condition in package.Tables["tsysPackageStepConditions"].Select("PackageStepID = " + Convert.ToInt32(row["PackageStepID"])))
                {
                    values = Values("tsysPackageStepConditions", "ConditionID", column => Field(condition, column));
                    values["PackageStepID"] = step;
                    Insert("tsysPackageStepConditions", values);
                }
            }
            return id;
        }

        /// <summary>
        /// The columns of table, but its key, that value gives a value for (not null), with that
        /// value. Only the table's own column names go into the SQL.
        /// </summary>
        private static Dictionary<string, object> Values(string table, string key, Func<DataColumn, object> value)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (DataColumn column in Database.ExecuteDataset("SELECT * FROM " + table + " WHERE 1 = 0").Columns)
            {
                object v = column.ColumnName.Equals(key, StringComparison.OrdinalIgnoreCase) ? null : value(column);
                if (v != null)
                    values[column.ColumnName] = v;
            }
            return values;
        }

        // The posted field named as the column, of the column's type; null when none is posted.
        private static object Posted(DataColumn column)
        {
            string text = HttpContext.Current.Request.Form[column.ColumnName];
            return text == null ? null : Value(column, text);
        }

        // The row's value of the column; null when the row has no such column.
        private static object Field(DataRow row, DataColumn column)
        {
            return row.Table.Columns.Contains(column.ColumnName) ? row[column.ColumnName] : null;
        }

        // Posted text as a value of the column: empty is NULL but for text, a checkbox's "on" is true.
        private static object Value(DataColumn column, string text)
        {
            if (text == "" && column.DataType != typeof(string))
                return DBNull.Value;
            if (column.DataType == typeof(bool))
                return text == "on" || text == "1" || text.ToLower() == "true";
            return Convert.ChangeType(text, column.DataType, CultureInfo.InvariantCulture);
        }

        private static int Seconds(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : int.Parse(text);
        }

        private static int Insert(string table, Dictionary<string, object> values)
        {
            string[] columns = values.Keys.ToArray();
            int id;
            Database.ExecuteInsert("INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")", out id,
                columns.Select((c, i) => Database.NewDBParameter("@p" + i, values[c])).ToArray());
            return id;
        }

        private static void Update(string table, string key, object id, Dictionary<string, object> values)
        {
            string[] columns = values.Keys.ToArray();
            Database.ExecuteNonQuery("UPDATE " + table + " SET " + string.Join(", ", columns.Select((c, i) => c + " = @p" + i)) + " WHERE " + key + " = @id",
                columns.Select((c, i) => Database.NewDBParameter("@p" + i, values[c])).Concat(new[] { Database.NewDBParameter("@id", id) }).ToArray());
        }
    }
}
