using System;
using System.Data;

namespace GARTATRO
{
    /// <summary>
    /// The reports saved from the report editor: their name, title and who saved them when in
    /// tsysreports, their SQL in tsysDBobjects under the same name.
    /// </summary>
    public static class LsTemplate
    {
        /// <summary>One row per saved report: QueryID (its name), Title, Owner and TemplateDate.</summary>
        public static DataTable GetSavedTemplates()
        {
            return DB.ExecuteDataset("SELECT r.Reportquery AS QueryID, r.Reporttitle AS Title, r.ChangedBy AS Owner, r.LastChanged AS TemplateDate FROM tsysreports r INNER JOIN tsysDBobjects o ON o.DBobjName = r.Reportquery ORDER BY r.Reporttitle");
        }
    }
}
