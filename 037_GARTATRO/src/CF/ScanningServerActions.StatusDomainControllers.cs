/*
 * Answers scanning-server page requests by reading parameters from the current HttpContext,
 * querying scan-target and preferred domain controller tables, and writing results as JSON built
 * by JsReturnObject to the response. LoadScanTargets merges rows from seven tables for one server
 * into a single grid of six-column string rows, each carrying the HTML for a scan-now cell and a
 * last-scan cell. SaveDomainController checks that a NetBIOS name is free before inserting or
 * updating, records an audit entry, and sends back the saved row for the grid.
 * DeleteDomainController removes a row by id and audits it, and LoadDomainController hands one row
 * back through a ref parameter.
 */
using System;
using System.Linq;
using GARTATRO;
using GARTATRO.CF;
using System.Data;
using Newtonsoft.Json;
using GARTATRO.WS.Exclude;
using GARTATRO.Exceptions;
using System.Web.UI;
using System.Web;

namespace GARTATRO.CF
{
    public static partial class ScanningServerActions
    {
		/// <summary>
		/// Each row holds a type code, the target text, the scan-now cell, the last-scan cell, the
		/// encoded error text, and a last column that is the type code minus one in every loop.
		/// Codes: 1 domain, 2 workgroup, 3 IP range, 3+Type asset group, 6+ScanType ADSI schedule,
		/// 9 user schedule, 9+Scantype log schedule.
		/// </summary>
		internal static void LoadScanTargets()
		{
			System.Web.UI.Page page = HttpContext.Current.Handler as System.Web.UI.Page;
			JsReturnObject jrObject = new JsReturnObject();
			string servername = HttpContext.Current.Request["server"];
			try
			{
				// Domains get code 1; their second column puts the DNS and NetBIOS names, each
				// HTML-encoded on its own, on either side of a "|||" separator.
				DataTable domains = Database.ExecuteDataset("Select Servername, Domainname, Netbiosname, Scannow, LastScanned, Enabled, ErrorText FROM tsysASDomains WHERE Servername = @p1", Database.NewDBParameter("@p1", servername));
				foreach (DataRow dr in domains.Rows)
				{
					string lastScan = "";
					// A null LastScanned leaves the cell text empty; otherwise the date uses the
					// current user's DateFormat followed by a 24-hour HH:mm time.
					if (dr["LastScanned"] != DBNull.Value)
						lastScan = ((DateTime)dr["LastScanned"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm");

					string disabled = "";
					// Enabled is compared as text, so only a stored false gives "False"; a DBNull
					// becomes "" and leaves the link enabled.
					if (dr["Enabled"].ToString() == "False")
						disabled = "disabled=disabled";

					// The domain name and server name are URL-encoded into the query string, and
					// the '&' separators are written as &amp; because the URL sits inside an HTML
					// attribute.
					string scanNow = "<a class='btn scannow scanbtn' " + disabled + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=1&amp;UniqueInfo=" + HttpUtility.UrlEncode(dr["domainname"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(dr["servername"].ToString()) + "'><img src = '../../images/scannow.png' width='10' height='10' />Scan now</a>";
					// A target already flagged for scanning shows the queue label instead of the
					// link, whether or not it is enabled.
					if (dr["ScanNow"].ToString() == "True")
						scanNow = "<span class='lastScan'>In scanning queue</span>";
					string lastScanned = "<span class='lastScan'>" + lastScan + "</span>";
					// Non-empty ErrorText only turns the stamp red; the error text itself goes to
					// the fifth column.
					if (dr["ErrorText"].ToString() != "")
						lastScanned = "<span class='lastScan' style='background-color:#ffffff;color:red;'>" + lastScan + "</span>";

					jrObject.AddedRows.Add(
						new[] { 
									"1",
									HttpUtility.HtmlEncode(dr["Domainname"].ToString()) + "|||" + HttpUtility.HtmlEncode(dr["Netbiosname"].ToString()),
									scanNow,
									lastScanned,
									HttpUtility.HtmlEncode(dr["ErrorText"].ToString()),
									"0"
								});
				}
				// Workgroups get code 2 and are keyed in the link by workgroup name.
				DataTable workgroups = Database.ExecuteDataset("SELECT Workgroup,Servername,ScanNow,LastScanned, Enabled, ErrorText from TsysASWorkgroups WHERE Servername = @p1", Database.NewDBParameter("@p1", servername));
				foreach (DataRow dr in workgroups.Rows)
				{
					string lastScan = "";
					if (dr["LastScanned"] != DBNull.Value)
						lastScan = ((DateTime)dr["LastScanned"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm");

					string disabled = "";
					if (dr["Enabled"].ToString() == "False")
						disabled = "disabled=disabled";

					string scanNow = "<a class='btn scannow scanbtn' " + disabled + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=2&amp;UniqueInfo=" + HttpUtility.UrlEncode(dr["Workgroup"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(dr["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
					if (dr["ScanNow"].ToString() == "True")
						scanNow = "<span class='lastScan'>In scanning queue</span>";
					string lastScanned = "<span class='lastScan'>" + lastScan + "</span>";
					if (dr["ErrorText"].ToString() != "")
						lastScanned = "<span class='lastScan' style='background-color:#ffffff;color:red;'>" + lastScan + "</span>";

					jrObject.AddedRows.Add(
						new[] { 
									"2",
									HttpUtility.HtmlEncode(dr["workgroup"].ToString()),
									scanNow,
									lastScanned,
									HttpUtility.HtmlEncode(dr["ErrorText"].ToString()),
									"1"
								});
				}
				// IP ranges get code 3. No error column is selected, so the error cell stays empty
				// and the stamp is never red.
				DataTable ipRanges = Database.ExecuteDataset("SELECT Ipstart, Ipend, ScanNow, LastIPscan, Servername, Enabled FROM tsysIPScanRanges WHERE Servername = @p1", Database.NewDBParameter("@p1", servername));
				foreach (DataRow dr in ipRanges.Rows)
				{
					string lastScan = "";
					if (dr["LastIPscan"] != DBNull.Value)
						lastScan = ((DateTime)dr["LastIPscan"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastIPscan"]).ToString("HH:mm");

					string disabled = "";
					if (dr["Enabled"].ToString() == "False")
						disabled = "disabled=disabled";

					// UniqueInfo here is the start and end values joined by '-', the same text
					// shown in the second column.
					string scanNow = "<a class='btn scannow scanbtn' " + disabled + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=3&amp;UniqueInfo=" + dr["Ipstart"] + "-" + dr["Ipend"] + "&amp;Servername=" + HttpUtility.UrlEncode(dr["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
					if (dr["ScanNow"].ToString() == "True")
						scanNow = "<span class='lastScan'>In scanning queue</span>";

					jrObject.AddedRows.Add(
						new string[] { 
									"3",
									dr["Ipstart"] + "-" + dr["Ipend"],
									scanNow,
									"<span class='lastScan'>" + lastScan + "</span>",
									"",
									"2"
								});
				}
				// Asset group scans are keyed by AssetGroupScanID, and their code is shifted by
				// the stored Type.
				DataTable assetGroupScans = Database.ExecuteDataset("SELECT Servername, Type, AssetGroupScanID, ScanNow, LastAssetTypescan, Enabled, Servername FROM tsysAssetGroupScan WHERE Servername = @p1", Database.NewDBParameter("@p1", servername));
				foreach (DataRow dr in assetGroupScans.Rows)
				{
					string lastScan = "";
					if (dr["LastAssetTypescan"] != DBNull.Value)
						lastScan = ((DateTime)dr["LastAssetTypescan"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastAssetTypescan"]).ToString("HH:mm");

					// Type 2, for example, gives code 5 and a last column of 4. A null or
					// non-numeric Type makes int.Parse throw, which jumps to the catch and stops
					// the listing partway.
					int type = 3 + int.Parse(dr["Type"].ToString());
					string disabled = "";
					if (dr["Enabled"].ToString() == "False")
						disabled = "disabled=disabled";

					string scanNow = "<a class='btn scannow scanbtn' " + disabled + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + type.ToString() + "&amp;UniqueInfo=" + HttpUtility.UrlEncode(dr["AssetGroupScanID"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(dr["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
					if (dr["ScanNow"].ToString() == "True")
						scanNow = "<span class='lastScan'>In scanning queue</span>";

					jrObject.AddedRows.Add(
						new string[] { 
									type.ToString(),
									dr["assetGroupScanID"].ToString(),
									scanNow,
									"<span class='lastScan'>" + lastScan + "</span>",
									"",
									(2 + int.Parse(dr["Type"].ToString())).ToString()
								});
				}
				// ADSI schedules are keyed by ScheduleID and shifted by ScanType: ScanType 1 gives
				// code 7 and a last column of 6.
				DataTable adsiSchedules = Database.ExecuteDataset("SELECT ScheduleID, Scantype, Enabled, LastScanned, ScanNow, Servername, ErrorText FROM tsysAdsischedule WHERE Servername = @p1", Database.NewDBParameter("@p1", servername));
				foreach (DataRow dr in adsiSchedules.Rows)
				{
					string lastScan = "";
					if (dr["LastScanned"] != DBNull.Value)
						lastScan = ((DateTime)dr["LastScanned"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm");

					// As with asset groups, an unparsable ScanType throws here and ends the
					// listing.
					int type = 6 + int.Parse(dr["ScanType"].ToString());
					string disabled = "";
					if (dr["Enabled"].ToString() == "False")
						disabled = "disabled=disabled";

					string scanNow = "<a class='btn scannow scanbtn' " + disabled + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + type.ToString() + "&amp;UniqueInfo=" + HttpUtility.UrlEncode(dr["ScheduleID"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(dr["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
					if (dr["ScanNow"].ToString() == "True")
						scanNow = "<span class='lastScan'>In scanning queue</span>";

					string lastScanned = "<span class='lastScan'>" + lastScan + "</span>";
					if (dr["ErrorText"].ToString() != "")
						lastScanned = "<span class='lastScan' style='background-color:#ffffff;color:red;'>" + lastScan + "</span>";

					jrObject.AddedRows.Add(
						new string[] { 
									type.ToString(),
									dr["ScheduleID"].ToString(),
									scanNow,
									lastScanned,
									HttpUtility.HtmlEncode(dr["ErrorText"].ToString()),
									(5 + int.Parse(dr["ScanType"].ToString())).ToString()
								});
				}
				// User schedules have no scan type, so their code is fixed at 9 and their last
				// column at 8.
				DataTable userSchedules = Database.ExecuteDataset("SELECT ScheduleID, Enabled, LastScanned, ScanNow, Servername, ErrorText FROM tsysUserSchedule WHERE Servername = @p1", Database.NewDBParameter("@p1", servername));
				foreach (DataRow dr in userSchedules.Rows)
				{
					string lastScan = "";
					if (dr["LastScanned"] != DBNull.Value)
						lastScan = ((DateTime)dr["LastScanned"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm");

					int type = 9;
					string disabled = "";
					if (dr["Enabled"].ToString() == "False")
						disabled = "disabled=disabled";

					string scanNow = "<a class='btn scannow scanbtn' " + disabled + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + type.ToString() + "&amp;UniqueInfo=" + HttpUtility.UrlEncode(dr["ScheduleID"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(dr["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
					if (dr["ScanNow"].ToString() == "True")
						scanNow = "<span class='lastScan'>In scanning queue</span>";

					string lastScanned = "<span class='lastScan'>" + lastScan + "</span>";
					if (dr["ErrorText"].ToString() != "")
						lastScanned = "<span class='lastScan' style='background-color:#ffffff;color:red;'>" + lastScan + "</span>";

					jrObject.AddedRows.Add(
						new string[] { 
									type.ToString(),
									dr["ScheduleID"].ToString(),
									scanNow,
									lastScanned,
									HttpUtility.HtmlEncode(dr["ErrorText"].ToString()),
									"8"
								});
				}
				// Log schedules add Scantype to 9, so Scantype 1 gives code 10 and a last column
				// of 9. No ErrorText is read, so the error cell is empty.
				DataTable logSchedules = Database.ExecuteDataset("SELECT ScheduleID, Scantype, Enabled, LastScanned, ScanNow, Servername FROM tsyslogschedule WHERE Servername = @p1", Database.NewDBParameter("@p1", servername));
				foreach (DataRow dr in logSchedules.Rows)
				{
					string lastScan = "";
					if (dr["LastScanned"] != DBNull.Value)
						lastScan = ((DateTime)dr["LastScanned"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm");

					int type = 9 + int.Parse(dr["Scantype"].ToString());
					string disabled = "";
					if (dr["Enabled"].ToString() == "False")
						disabled = "disabled=disabled";

					string scanNow = "<a class='btn scannow scanbtn' " + disabled + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + type.ToString() + "&amp;UniqueInfo=" + HttpUtility.UrlEncode(dr["ScheduleID"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(dr["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
					if (dr["ScanNow"].ToString() == "True")
						scanNow = "<span class='lastScan'>In scanning queue</span>";

					jrObject.AddedRows.Add(
						new string[] { 
									type.ToString(),
									dr["ScheduleID"].ToString(),
									scanNow,
									"<span class='lastScan'>" + lastScan + "</span>",
									"",
									(8 + int.Parse(dr["Scantype"].ToString())).ToString()
								});
				}
			}
			catch (Exception ex)
			{
				// The check matches the exact type, so classes derived from CustomException are
				// still logged to file.
				if (ex.GetType() != typeof(CustomException))
					ErrorLogging.LogToFile(ex, "");
				// Rows added before the failure stay in AddedRows and are sent alongside the error
				// flag and message.
				jrObject.Error = true;
				jrObject.Emsg = ex.Message;
			}
			// This runs after the try/catch, so a JSON reply is written on success and on a caught
			// failure.
			page.Response.Write(jrObject.GetJson());
		}

		/// <summary>
		/// A missing or non-numeric "id" makes int.Parse throw before any query, and nothing in
		/// this method catches it.
		/// </summary>
		private static void SaveDomainController()
		{
			System.Web.HttpContext context = System.Web.HttpContext.Current;
			Page page = HttpContext.Current.Handler as Page;
			JsReturnObject jro = new JsReturnObject();
			IDbDataParameter[] parameters;
			int id = int.Parse(page.Request["id"]);
			string dns = page.Request["dns"];
			string netbios = page.Request["netbios"];
			string servername = page.Request["servername"];
			// The NetBIOS name counts as taken when any row other than the one with this id
			// already uses it, so an edit that keeps its own name passes.
			bool netbiosInUse = Database.ExecuteDataset("SELECT * FROM tsysDomainControllers WHERE DomainNetbios = @netbios AND DomainControllerID <> @id", Database.NewDBParameter("@netbios", netbios), Database.NewDBParameter("@id", id)).Rows.Count > 0;
			if (!netbiosInUse)
			{
				// If the action is neither of the two names below, no statement runs, but the row
				// is still returned.
				if (page.Request["action"] == "AddPreferredDomainController")
				{
					string sql = "INSERT INTO tsysDomainControllers (DomainControllerDns, DomainNetbios, ServerName) VALUES (@dns, @netbios, @servername)";
					parameters = new IDbDataParameter[3];
					parameters[0] = Database.NewDBParameter("@dns", dns);
					parameters[1] = Database.NewDBParameter("@netbios", netbios);
					parameters[2] = Database.NewDBParameter("@servername", servername);
					// ExecuteInsert overwrites id with the new key, so the returned row carries
					// the inserted id rather than the one from the request.
					Database.ExecuteInsert(sql, out id, parameters);
                    // The audit text takes the DNS name straight from the request.
                    AuditLog.AddActivity(ActivityType.SERVER, "Added preferred domain controller: '" + context.Request["dns"] + "'. (Active Directory Preferred Domain Controller)", User.Current());
				}
				else if (page.Request["action"] == "EditPreferredDomainController")
				{
					// An edit changes only the DNS and NetBIOS names; ServerName keeps its stored
					// value.
					string sql = "UPDATE tsysDomainControllers SET DomainControllerDns = @dns, DomainNetbios = @netbios WHERE DomainControllerID = @id";
					parameters = new IDbDataParameter[3];
					parameters[0] = Database.NewDBParameter("@dns", dns);
					parameters[1] = Database.NewDBParameter("@netbios", netbios);
					parameters[2] = Database.NewDBParameter("@id", id);
					Database.ExecuteNonQuery(sql, parameters);
                    AuditLog.AddActivity(ActivityType.EDIT, "Altered preferred domain controller. (Active Directory Preferred Domain Controller)", User.Current());
				}


				// The returned row has five cells: id, encoded DNS name, encoded NetBIOS name, and
				// the edit and delete link HTML that the grid's handlers look for by class.
				jro.AddedRows.Add(
					new[] { 
									id.ToString(),
									HttpUtility.HtmlEncode(dns),
									HttpUtility.HtmlEncode(netbios),
									"<a href='#' class='editPrefDomainController'><img src='" + General.PathPrefix() + "images/edit.png' /></a>",
									"<a href='#' class='table-action-deletelink'><img src='" + General.PathPrefix() + "images/delete16.png' /></a>"
								});
			}
			else
			{
				// A duplicate NetBIOS name changes nothing and returns only the error flag and
				// message.
				jro.Error = true;
				jro.Emsg = "A Domain Controller with this netbios already exists.";
			}
			page.Response.Write(jro.GetJson());
		}

		/// <summary>
		/// The caller's row is replaced by the first matching row. If no row matches, Rows[0]
		/// throws, and the id is passed on as the raw request string.
		/// </summary>
		private static void LoadDomainController(ref DataRow row)
		{
			System.Web.UI.Page page = System.Web.HttpContext.Current.Handler as System.Web.UI.Page;
			row = Database.ExecuteDataset("SELECT TOP 1 * FROM tsysDomainControllers WHERE DomainControllerID = @id", Database.NewDBParameter("@id", page.Request["id"])).Rows[0];
		}

		private static void DeleteDomainController()
		{
			System.Web.HttpContext context = System.Web.HttpContext.Current;
			Page page = HttpContext.Current.Handler as Page;
			// The audit entry names the DNS value sent with the request, not the value read from
			// the deleted row, and no response body is written.
			Database.ExecuteNonQuery("DELETE FROM tsysDomainControllers WHERE DomainControllerID = @id", Database.NewDBParameter("@id", page.Request["id"]));
            AuditLog.AddActivity(ActivityType.DELETE, "Deleted preferred domain controller: '" + context.Request["dns"] + "'. (Active Directory Preferred Domain Controller)", User.Current());
		}
    }
}
