/*
 * Handles the database options page by branching on the request's "action" value: reporting table
 * sizes, running posted SQL scripts, validating or importing CSV asset rows, and switching
 * log-file shrinking on or off. Table sizes come back through the ref parameters. Script output is
 * written straight to the response, and import results go into the page's "litData" literal.
 * Validate and import share the parsed rows in session key "IACSV", which this code reads and
 * clears but never fills. A failed validation drops those rows, so an import request that follows
 * it finds none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using GARTATRO;
using System.Web;
using GARTATRO.CF;
using System.Data.SqlClient;
using LS.Exceptions;
using GARTATRO.Enums;


namespace GARTATRO.CF
{
    public static class Databaseoptions
    {
        public static void Load(ref DataTable dsTableSpace, ref Dictionary<string, long> size)
        {
            HttpContext current = HttpContext.Current;
            
            // Only one of the two outputs changes per request: SQL Server fills dsTableSpace from
            // the stored procedure, any other database fills size from primary key cardinalities.
            if (current.Request["action"] == "getsizes")
            {
                if ((Boolean)HttpContext.Current.Application["IsSqlServer"])
                    dsTableSpace = Database.ExecuteDataset("execute psystablesizes");
                else
                    size = GetTableSizes();
            }

            if (current.Request["action"] == "execsql")
            {
                // The redirect check runs first, and IsInRole guards the call again, so scripts
                // run only for users holding ExecuteDBscripts.
                User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ExecuteDBscripts);
                if (User.Current().IsInRole(GARTATRO.Enums.Permission.ExecuteDBscripts))
                    ExecuteSqlCode();
            }
            if (current.Request["action"] == "assetimports")
            {
                if (HttpContext.Current.Request["type"] == "import")
                {
                    try
                    {
                       
                        ((Literal)((Page)(HttpContext.Current.Handler)).FindControl("litData")).Text = Assetimports.ImportData((List<string[]>)HttpContext.Current.Session["IACSV"]);
                        // Clearing the session rows after a successful import keeps the same rows
                        // from being imported again.
                        HttpContext.Current.Session["IACSV"] = null;

                    }
                    catch (Exception ex)
                    {
                        // Only exceptions whose exact type is CustomException skip the log;
                        // subclasses and all other exceptions are logged, and the literal keeps
                        // whatever text it had.
                        if (ex.GetType() != typeof(CustomException))
                            ErrorLogging.LogToFile(ex);
                    }
                }
                else if (HttpContext.Current.Request["type"] == "validate")
                {
                    try
                    {
                        if (HttpContext.Current.Session["IACSV"] == null)
                        {
                            ((Literal)((Page)(HttpContext.Current.Handler)).FindControl("litData")).Text = "No file selected!";
                        }
                        else
                        {
                            ((Literal)((Page)(HttpContext.Current.Handler)).FindControl("litData")).Text = Assetimports.ValidateData((List<string[]>)HttpContext.Current.Session["IACSV"]);
                            // Any text other than the exact success message counts as errors: it
                            // is kept under "AssetImportErrors" and the pending rows are
                            // discarded.
                            if (((Literal)((Page)(HttpContext.Current.Handler)).FindControl("litData")).Text != "Everything checked out.")
                            {
                                HttpContext.Current.Session["AssetImportErrors"] = ((Literal)((Page)(HttpContext.Current.Handler)).FindControl("litData")).Text;
                                HttpContext.Current.Session["IACSV"] = null;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        if (ex.GetType() != typeof(CustomException))
                            ErrorLogging.LogToFile(ex);
                    }
                } 
            }

            if (current.Request["action"] == "shrinkLog")
            {
                // bool.Parse needs "shrink" to be "true" or "false". The page value means "shrink"
                // while the stored column means "do not shrink", hence the negations on write and
                // read.
                bool newValue = bool.Parse(current.Request["shrink"]);
                bool newVal = newValue;
                // Inverting the stored flag puts oldValue in the same "shrink" sense as newVal for
                // the audit entry.
                bool oldValue = !(Boolean)Database.ExecuteScalar("Select DoNotShrinkLogFiles from tsysconfig");
                string description = "";
                if (current.Request["description"] != null)
                {
                    description = current.Request["description"];
                }
                Database.ExecuteNonQuery("UPDATE tsysConfig SET DoNotShrinkLogFiles = @DontShrink", Database.NewDBParameter("@DontShrink", !newValue));
                // Records the time of the configuration change in the tsysupdate row where
                // Config=1.
                Database.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
                AuditLog.AddAuditTrailActivity(1, "Altered '" + description + "' checkbox. (Database scripts options)", oldValue, newVal, User.Current(), "checkbox");


            }




        }

        /// <summary>
        /// Returns the primary key index cardinality, or -1 when the query yields no row, for
        /// example for a table without a primary key.
        /// </summary>
        internal static long GetPrimaryKeyCardinality(string tableName)
        {
            object o = Database.ExecuteScalar("SELECT CARDINALITY FROM INFORMATION_SCHEMA.INDEXES WHERE PRIMARY_KEY = 1 AND TABLE_NAME = @TableName", Database.NewDBParameter("@TableName", tableName));
            if (o != null)
                return (Int64)o;
            else
                return -1;
        }

        /// <summary>
        /// Runs one cardinality query per table listed in information_schema.tables, then rebuilds
        /// the dictionary in descending count order; e.g. {A:5, B:-1, C:20} becomes C, A, B.
        /// </summary>
        internal static Dictionary<string, long> GetTableSizes()
        {
            var retVal = new Dictionary<string, long>();
            DataTable dt = Database.ExecuteDataset("SELECT * from information_schema.tables");

            foreach (DataRow r in dt.Rows)
            {
                long size = GetPrimaryKeyCardinality(r["TABLE_NAME"].ToString());
                // Add throws if two rows carry the same table name.
                retVal.Add(r["TABLE_NAME"].ToString(), size);

            }

            retVal = retVal.OrderByDescending(pair => pair.Value).ToDictionary(pair => pair.Key, pair => pair.Value);
            return retVal;
        }
        static void ExecuteSqlCode()
        {
            Page current = (Page)HttpContext.Current.Handler;
            HttpContext current2 = HttpContext.Current;
            string s = current2.Request["sqltext"];
            string response = RunSqlBatch(s);
            current.Response.Write(response);

        }

        /// <summary>
        /// Splits the script into batches on lines reading GO, runs each batch separately and
        /// returns one HTML span per executed batch. A failing batch does not stop later ones, and
        /// every successful batch adds an audit entry. The appended "\n GO" makes the final batch
        /// run without a trailing separator; e.g. "a\nGO\nb" runs "\na" and then "\nb".
        /// </summary>
        internal static string RunSqlBatch(string script)
        {

            string line = "";
            int go = 0;
            string sql = "";
            string response = "";
            script = script.Trim();
            script += "\n GO";
            using (var reader = new StringReader(script))
            {
                while ((line = reader.ReadLine()) != null)
                {

                    // The match is trimmed and case-insensitive, so "  go " separates batches but
                    // "GO 5" becomes part of the SQL.
                    if (line.ToUpperInvariant().Trim() == "GO" && sql != "")
                    {
                        go++;
                        try
                        {
                            Database.ExecuteNonQuery(sql);
                            response += "<span>- Command completed successfully</span>";
                            AuditLog.AddAuditTrailActivity(1, "Executed SQL code. (Database scripts)", User.Current());
                        }
                        catch (Exception h)
                        {
                            // The database error message is HTML-encoded before it goes into the
                            // returned markup.
                            response +="<span class='rred'>- " + HttpUtility.HtmlEncode(h.Message) + "</span>";
                            sql = "";
                        }
                        sql = "";
                    }
                    else
                    {
                        // Each line is trimmed and prefixed with a newline, so every batch text
                        // starts with "\n".
                        sql += "\n" + line.Trim();
                    }
                }
            }

            return response;

        }
        
    }
}
