/*
 * Turns web requests into "scan now" flags in database tables. Each method reads the Servername
 * request value, sets ScanNow=1 on matching rows of one scan table, then stamps one column of the
 * tsysupdate row with Config=1 with the current time. RequestScanByType flags a single entry
 * chosen by the "type" and "UniqueInfo" request values and writes no response. The other methods
 * flag every enabled entry of one kind for that server and write a JSON result from JsReturnObject
 * to the page. In every method the scan table is updated before the tsysupdate stamp.
 */
using System;
using System.Data;
using System.Web;
using GARTATRO.WS.Exclude;

#region ScanningServerActions
namespace GARTATRO.CF
{
	public static partial class ScanningServerActions
	{
		#region Methods
		/// <summary>
		/// Flags one scan entry for the named server. There is no try/catch here, so any exception
		/// from parsing UniqueInfo or from the database goes to the caller. A type value that
		/// matches no case changes nothing and returns quietly.
		/// </summary>
		internal static void RequestScanByType()
		{
			HttpContext h = HttpContext.Current;

			// Both values are read through the combined Request indexer, so they may come from the
			// query string, form, cookies or server variables.
			string server=h.Request["Servername"];
			string s=h.Request["UniqueInfo"];

			// The type value must be present, because calling ToString on a missing value throws
			// before any update runs.
			switch(h.Request["type"].ToString())
			{
				case "1":
					// Only the text before the first "|||" in UniqueInfo is used as the domain
					// name. For example, "corp|||extra" gives "corp"; a value without the
					// separator is used whole.
					IDbDataParameter[] gids = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", s.Split(new string[]{"|||"},StringSplitOptions.None)[0]) };
					Database.ExecuteNonQuery("UPDATE tsysASDomains SET ScanNow=1 WHERE servername = @p1 AND Domainname=@p2", gids);
					// The tsysupdate stamp runs only after the flag update has returned without an
					// exception.
					Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");
					break;

				case "2":
					IDbDataParameter[] gid = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", s) };
					Database.ExecuteNonQuery("UPDATE tsysASWorkgroups SET ScanNow=1 WHERE servername = @p1 AND Workgroup=@p2", gid);
					Database.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");
					break;

				case "3":
					string[] id = s.Split('-');
					IDbDataParameter[] gids2 = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", id[0]),
					Database.NewDBParameter("@p3", id[1]) };
					Database.ExecuteNonQuery("UPDATE tsysIPScanRanges SET ScanNow=1 WHERE servername = @p1 AND Ipstart=@p2 AND Ipend=@p3", gids2);
					Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
					break;

				// Cases 4, 5 and 6 run identical statements. int.Parse turns UniqueInfo into the
				// AssetGroupScanID, so a non-numeric value throws a FormatException before the
				// database is touched.
				case "4":
					IDbDataParameter[] gids3 = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", int.Parse(s))};
					Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE Servername = @p1 AND AssetGroupScanID=@p2 ", gids3);
					Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
					break;

				case "5":
					IDbDataParameter[] gids4 = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", int.Parse(s))};
					Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE Servername = @p1 AND AssetGroupScanID=@p2 ", gids4);
					Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
					break;

				case "6":
					IDbDataParameter[] gids5 = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", int.Parse(s))};
					Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE Servername = @p1 AND AssetGroupScanID=@p2 ", gids5);
					Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
					break;

				// Types 7 and 8 share one branch, which matches ScheduleID against the raw
				// UniqueInfo string.
				case "7":
				case "8":
					IDbDataParameter[] gids6 = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", s)};
					Database.ExecuteNonQuery("UPDATE tsysAdsischedule SET ScanNow=1 WHERE servername = @p1 AND ScheduleID=@p2", gids6);
					Database.ExecuteDataset("UPDATE tsysupdate SET ScheduledComputerScanning=getdate() WHERE Config=1");
					break;

				case "9":
					IDbDataParameter[] gids7 = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", s)};
					Database.ExecuteNonQuery("UPDATE tsysUserSchedule SET ScanNow=1 WHERE servername = @p1 AND ScheduleID=@p2", gids7);
					Database.ExecuteDataset("UPDATE tsysupdate SET DomainUserScanning=getdate() WHERE Config=1");
					break;

				// Types 10 and 11 share one branch that flags a single log schedule row and stamps
				// LogSchedule.
				case "10":
				case "11":
					IDbDataParameter[] gids8 = { Database.NewDBParameter("@p1", server),
					Database.NewDBParameter("@p2", s)};
					Database.ExecuteNonQuery("UPDATE tsyslogschedule SET ScanNow=1 WHERE servername = @p1 AND ScheduleID=@p2", gids8);
					Database.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
					break;
			}
		}

		/// <summary>
		/// Flags every enabled domain row for the server, then reports the outcome as JSON.
		/// </summary>
		internal static void RequestDomainScan()
		{
			// The current handler must be a Page. Otherwise this cast throws outside the try
			// block, and no JSON is written.
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server=h.Request["Servername"];

			// Both statements share one try block. If the flag update succeeds and the stamp then
			// fails, the flags stay set but the response still reports an error.
			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsysASDomains SET ScanNow=1 WHERE servername = @p1 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");
			}
			catch
			{
				// Any exception is swallowed and becomes the same fixed message, so the caller
				// cannot tell which statement failed or why.
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			// The JSON is written whether or not an error occurred. On success, r keeps its
			// default values.
			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// Same pattern as RequestDomainScan, but it flags enabled workgroup rows and stamps
		/// AsWorkgroups.
		/// </summary>
		internal static void RequestWorkgroupScan()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server=h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsysASWorkgroups SET ScanNow=1 WHERE servername = @p1 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// Flags every enabled IP scan range for the server and stamps IpScanRanges. Unlike case 3
		/// of RequestScanByType, no range bounds are parsed.
		/// </summary>
		internal static void RequestIpRangeScan()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsysIPScanRanges SET ScanNow=1 WHERE servername = @p1 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// The three asset group methods differ only in the Type value they filter on. All three
		/// stamp the same AssetGroupScan column.
		/// </summary>
		internal static void RequestAssetGroupType1Scan()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				// Only rows with Type=1 and Enabled=1 are flagged. Rows of types 2 and 3 keep
				// their current ScanNow value.
				Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE servername = @p1 AND Type=1 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// Flags enabled asset group rows with Type=2 and stamps AssetGroupScan.
		/// </summary>
		internal static void RequestAssetGroupType2Scan()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE servername = @p1 AND Type=2 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// Flags enabled asset group rows with Type=3 and stamps AssetGroupScan.
		/// </summary>
		internal static void RequestAssetGroupType3Scan()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE servername = @p1 AND Type=3 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// Flags enabled ADSI schedule rows with Scantype=1. The paired method below does the same
		/// for Scantype=2, and both stamp ScheduledComputerScanning.
		/// </summary>
		internal static void RequestAdsiScheduleScanType1()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsysAdsischedule SET ScanNow=1 WHERE servername = @p1 AND Scantype=1 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET ScheduledComputerScanning=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// Flags enabled ADSI schedule rows with Scantype=2 and stamps ScheduledComputerScanning.
		/// </summary>
		internal static void RequestAdsiScheduleScanType2()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsysAdsischedule SET ScanNow=1 WHERE servername = @p1 AND Scantype=2 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET ScheduledComputerScanning=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// The user schedule query has no Scantype filter, so every enabled user schedule on the
		/// server is flagged.
		/// </summary>
		internal static void RequestUserScheduleScan()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsysUserSchedule SET ScanNow=1 WHERE servername = @p1 AND Enabled=1 ", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET DomainUserScanning=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}
			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// Flags enabled log schedule rows with Scantype=1 and stamps LogSchedule, the same column
		/// the type 10 and 11 branch stamps.
		/// </summary>
		internal static void RequestLogScheduleScanType1()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsyslogschedule SET ScanNow=1 WHERE servername=@p1 AND Scantype=1 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}

		/// <summary>
		/// Flags enabled log schedule rows with Scantype=2 and stamps LogSchedule.
		/// </summary>
		internal static void RequestLogScheduleScanType2()
		{
			System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
			HttpContext h = HttpContext.Current;
			JsReturnObject r = new JsReturnObject();

			string server = h.Request["Servername"];

			try
			{
				IDbDataParameter[] gids = {
														Database.NewDBParameter("@p1", server)
													};
				Database.ExecuteNonQuery("UPDATE tsyslogschedule SET ScanNow=1 WHERE servername = @p1 AND Scantype=2 AND Enabled=1", gids);
				Database.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
			}
			catch
			{
				r.Error=true;
				r.Emsg="Could not process this file. The file might not have the correct format or have no correct entries";
			}

			page.Response.Write(r.GetJson());
		}
		#endregion
	}
}
#endregion
