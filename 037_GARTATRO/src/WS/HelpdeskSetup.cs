/*
 * Gathers what a helpdesk settings page needs in one call. Load fills its ref parameters from
 * helpdesk tables, the server's specific cultures and time zones, and the icon folder on disk.
 * When no link host name is stored, it also writes a default one back. Business hours are not
 * queried by Load but read from application state, which LoadBusinessHours fills from the default
 * zone, so Load returns null for them unless LoadBusinessHours has run. Both methods need a live
 * HttpContext.
 */
using GARTATRO.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;

namespace GARTATRO.WS
{
    public class HelpdeskSetup
    {
        /// <summary>
        /// Each ref parameter is overwritten, so any value passed in is discarded; the setup row
        /// and the business-hours row come back as DataRow, the rest as tables or lists.
        /// </summary>
        public static void Load(ref DataTable dsPriorities, ref DataRow dsSetup, ref DataTable dsAgentExclusions, ref DataTable dsOtherExclusions, ref DataTable dsZones, ref System.Globalization.CultureInfo[] cultureInfo, ref ReadOnlyCollection<TimeZoneInfo> timezoneinfo, ref DataTable dsScheduleTypes, ref DataTable dsTicketTypes, ref DataTable dsShownClientRelations, ref DataTable dsDeadlines, ref List<string> icons, ref DataTable dsSLAs, ref DataRow businesshours)
        {
            HttpContext context = HttpContext.Current;

            // Get priorities
            dsPriorities = Database.ExecuteDataset("SELECT priority, name, color from htblpriorities");
            // The cross join yields one row per pair of rows in the two setup tables, and only the
            // first row is kept; if either table is empty there is no row and Rows[0] throws.
            dsSetup = Database.ExecuteDataset("SELECT * FROM htblsetup CROSS JOIN htblemailsetup").Rows[0];

            // Credential Encryption Setting
            Nullable<int> selectedAttachmentFolderPassEncryptionHash = ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash;
            // The column becomes a flag held only in the in-memory row: 0 when an attachment
            // folder password is set and its stored hash differs from the application's current
            // credential hash, otherwise 1. A Nullable<int> with no value prints as an empty
            // string, so a missing current hash compares as "".
            dsSetup["attfolderkeyhash"] = (dsSetup["attfolderpass"].ToString() != "" && dsSetup["attfolderkeyhash"].ToString() != selectedAttachmentFolderPassEncryptionHash.ToString()) ? 0 : 1;

            if (dsSetup["interfacelinkhostname"].ToString() == "")
            {
                Database.ExecuteDataset("UPDATE htblemailsetup SET interfacelinkhostname = @p1", Database.NewDBParameter("@p1", "http" + (context.Request.IsSecureConnection ? "s" : "") + "://" + HttpContext.Current.Request.Url.Host + ":" + HttpContext.Current.Request.Url.Port + General.PathPrefix()));
                // The same value goes into the in-memory row so the caller sees it without
                // reloading.
                dsSetup["interfacelinkhostname"] = "http" + (context.Request.IsSecureConnection ? "s" : "") + "://" + HttpContext.Current.Request.Url.Host + ":" + HttpContext.Current.Request.Url.Port + General.PathPrefix();
            }

            // Get agent exclusions
            dsAgentExclusions = Database.ExecuteDataset(@"SELECT htblassignexclusions.assignexclusionid, htblagents.agentid, htblusers.name, htblassignexclusions.type
                                                    FROM htblassignexclusions INNER JOIN htblagents ON htblassignexclusions.typeid = htblagents.agentid INNER JOIN
                                                    htblusers ON htblagents.userid = htblusers.userid 
                                                    WHERE (htblassignexclusions.type = 1) ORDER BY htblusers.name");

            // Get other exclusions
            dsOtherExclusions = Database.ExecuteDataset(@"SELECT htblassignexclusions.assignexclusionid, htblassignexclusions.type, 
                                                    CASE htblassignexclusions.type WHEN 2 THEN htblteams.teamname 
                                                    WHEN 3 THEN htbltickettypes.typename WHEN 4 THEN htblticketstates.statename
                                                    ELSE htblpriorities.name END AS name
                                                    FROM htblassignexclusions LEFT OUTER JOIN
                                                    htblticketstates ON htblassignexclusions.typeid = htblticketstates.ticketstateid LEFT OUTER JOIN
                                                    htbltickettypes ON htblassignexclusions.typeid = htbltickettypes.tickettypeid LEFT OUTER JOIN
                                                    htblpriorities ON htblassignexclusions.typeid = htblpriorities.priority LEFT OUTER JOIN
                                                    htblteams ON htblassignexclusions.typeid = htblteams.teamid
                                                    WHERE (htblassignexclusions.type <> 1)");

            // Get zones
            dsZones = Database.ExecuteDataset("SELECT zoneid, name, timezone, country, dateformat, [default] FROM htblzones");

            // Get available cultures
            cultureInfo = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures);
            // Bubble sort of the cultures by their region's native name, using culture-sensitive
            // string comparison. A swap happens only when a name is strictly greater, so cultures
            // sharing a region keep their relative order. Each outer pass carries the largest
            // remaining name to the end.
            for (Int32 previousIndex = 0; previousIndex < cultureInfo.Length; previousIndex++)
            {
                for (Int32 index = 0; index < cultureInfo.Length - 1; index++)
                {
                    // RegionInfo is built from each culture's name on every comparison, so every
                    // specific culture must map to a region or this throws.
                    if (new System.Globalization.RegionInfo(cultureInfo[index].Name).NativeName.CompareTo(new System.Globalization.RegionInfo(cultureInfo[index + 1].Name).NativeName) > 0)
                    {
                        var swap = cultureInfo[index + 1];
                        cultureInfo[index + 1] = cultureInfo[index];
                        cultureInfo[index] = swap;
                    }
                }
            }

            // Get available timezones
            timezoneinfo = TimeZoneInfo.GetSystemTimeZones();

            dsScheduleTypes = Database.ExecuteDataset("SELECT * FROM htblscheduletypes");

            dsTicketTypes = Database.ExecuteDataset("SELECT * FROM htbltickettypes");

            dsShownClientRelations = Database.ExecuteDataset(@"SELECT htblshownclientrelations.RelationTypeID, tsysAssetRelationTypes.RelationTypeIcon16 AS icon, 
                                                        tsysAssetRelationTypes.Name FROM htblshownclientrelations INNER JOIN tsysAssetRelationTypes 
                                                        ON htblshownclientrelations.RelationTypeID = tsysAssetRelationTypes.RelationTypeID");

            dsDeadlines = Database.ExecuteDataset("SELECT * FROM htbldeadlines ORDER BY [time] ASC");

            icons = new List<string>();
            // Only bare file names are collected, for every file directly in the icons folder
            // whatever its extension.
            DirectoryInfo directoryInfo = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/helpdesk/icons"));
            FileInfo[] availableIconFiles = directoryInfo.GetFiles();
            foreach (FileInfo icon in availableIconFiles)
                icons.Add(icon.Name);

            dsSLAs = Database.ExecuteDataset("SELECT * FROM htblsla ORDER BY sortorder ASC");

            // Null when LoadBusinessHours has not run or found no zone.
            businesshours = (DataRow)HttpContext.Current.Application["businesshours"];
        }

        /// <summary>
        /// Puts the default zone's row (mon, mon2, monnot … sun2, sunnot) into application state as
        /// the business hours that the settings page and the SLA times read.
        /// </summary>
        public static void LoadBusinessHours()
        {
            // Sorting [default] descending puts the default zone first and zoneid breaks ties, so
            // with several defaults the lowest id wins, and with none the lowest-id zone is used.
            DataTable zones = Database.ExecuteDataset("SELECT TOP 1 * FROM htblzones ORDER BY [default] DESC, zoneid");
            HttpContext.Current.Application["businesshours"] = zones.Rows.Count > 0 ? zones.Rows[0] : null;
        }
    }
}
