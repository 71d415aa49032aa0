/*
 * Dispatches scanning-configuration requests from an ASP.NET page to static handlers, choosing one
 * by the "action" request value and by whether the request is a postback. Handlers read values
 * from the current HttpContext and run parameterized SQL through Database. Most changes also stamp
 * one column of the tsysupdate row where Config=1 with getdate(). Many handlers build a
 * JsReturnObject and write its JSON to the response. On failure they set Error and Emsg, log to
 * file unless the exception is exactly CustomException, and echo one HTML-encoded request value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using GARTATRO;
using GARTATRO.Exceptions;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
	public static partial class ScanningServerActions
	{
		/// <summary>
		/// The ref parameters are passed only to the loading handlers (LoadAvailableScanSources,
		/// LoadAvailableAssetTypes, LoadTargetEditData, LoadDomainController), which fill them for
		/// the page; every other action leaves them as they came in. An action with no case in the
		/// active branch does nothing, so "delserver" sent as a postback is silently ignored.
		/// </summary>
		public static void Load(ref DataTable assettypes, ref DataTable assetGroups, ref DataTable reports, ref DataRow CurrentInformation, ref DataTable OUFilters, ref DataTable SiteFilters, ref DataRow CurrentDomainController)
		{
			// The cast assumes the current handler is a Page; any other handler type makes it
			// throw InvalidCastException before any action runs.
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;

			// The Request indexer looks through the query string, form, cookies and server
			// variables, and gives null when the key is absent; a null action matches no case.
			string action = current.Request["action"];

			// Non-postback requests carry the one-shot actions and the form loads, while postbacks
			// carry submitted forms that save data, so one action name can mean different work in
			// each branch.
			if (page.IsPostBack == false)
			{
				switch (action)
				{
					case "editASsettings":
						UpdateActiveScanningSetting();
						break;

					case "toggleScan":
						SetScanFlag();
						break;

					case "scanAllIpranges":
						ScanServerNow();
						break;
					case "scanschedulenow":
						ScanAdsiScheduleNow();
						break;

					case "scanmethodsstatus":
						LoadScanTargets();
						break;

					case "delserver":
						DeleteScanServer();
						break;

					case "rescanfailedwarranties":
						RescanFailedWarranties();
						break;

					case "rescanallwarranties":
						RescanAllWarranties();
						break;

					case "exectext":
						AddScanningTargets();
						break;

					case "addassetgroup":
						LoadAvailableScanSources(ref assettypes, ref assetGroups, ref reports);
						break;

					case "enableallassetgroups":
						SetScanEnabled();
						break;

					// "addtypeexclusion" and "acteditexclusion" are also handled in the postback
					// branch by different methods; here, without a postback, they only load data
					// through LoadAvailableAssetTypes.
					case "addtypeexclusion":
						LoadAvailableAssetTypes(ref assettypes);
						break;
						
					case "delExcludedType":
						RemoveExcludedType();
						break;

					case "getscantime":
						WriteScanTimeEstimate();
						break;

					case "acteditexclusion":
						LoadAvailableAssetTypes(ref assettypes);
						break;
						
					case "actaddscanningtarget":
						LoadAvailableScanSources(ref assettypes, ref assetGroups, ref reports);
						break;

					case "delExclude":
						DeleteScanningExclusion();
						break;

					case "actDelScanTarget":
						DeleteScanningTarget();
						break;

					case "actEditScanTarget":
						LoadTargetEditData(ref assettypes, ref assetGroups, ref reports, ref CurrentInformation, ref OUFilters, ref SiteFilters);
						break;

					case "CHKactaddscanningtarget":
						SetScanningTargetEnabled();
						break;

					case "enableallscanningtargets":
						SetAllServerTargetsEnabled();
						break;

					case "scantargetnow":
						RequestScanByType();
						break;

					case "scanactivescanning":
						RequestDomainScan();
						break;

					case "scanworkgroup":
						RequestWorkgroupScan();
						break;

					case "scaniprange":
						RequestIpRangeScan();
						break;

					case "scanassetgroup":
						RequestAssetGroupType1Scan();
						break;

					case "scanassettype":
						RequestAssetGroupType2Scan();
						break;

					case "scanassetreport":
						RequestAssetGroupType3Scan();
						break;

					case "scanwindowscomputer":
						RequestAdsiScheduleScanType1();
						break;
						
					case "scancomputerpath":
						RequestAdsiScheduleScanType2();
						break;

					case "scanuserpath":
						RequestUserScheduleScan();
						break;

					case "scaneventlogcomputer":
						RequestLogScheduleScanType1();
						break;

					case "scaneventlogpath":
						RequestLogScheduleScanType2();
						break;

					case "scantimerange":
						WriteScanEstimateWithRange();
						break;

					case "getsubnettime":
						GetScanEstimate();
						break;
						
					case "delPrefDomainController":
						DeleteDomainController();
						break;

					// Without a postback this loads the current controller into the ref row; on
					// postback the same action goes to SaveDomainController.
					case "EditPreferredDomainController":
						LoadDomainController(ref CurrentDomainController);
						break;
						
				}
			}
			else
			{
				switch (action)
				{
					case "ipexcludeadd":
						AddIpExclusion();
						break;

					case "frmaddexclusion":
						AddDoNotScanExclusion();
						break;

					case "addscanningtext":
						ImportScanningTargets();
						break;

					case "addDomainExclusion":
						ExcludeDomain();
						break;

					case "addtypeexclusion":
						AddExcludedTypes();
						break;

					case "loadimportranges":
						ImportIpRangesFromCsv();
						break;

					case "acteditexclusion":
						AddScanExclusion();
						break;

					case "actaddscanningtarget":
						HandleScanningTargetRequest();
						break;

					case "actEditScanTarget":
						UpdateScanningTarget();
						break;
						
					case "AddPreferredDomainController":
						SaveDomainController();
						break;

					// Editing and adding a preferred domain controller share SaveDomainController
					// on postback.
					case "EditPreferredDomainController":
						SaveDomainController();
						break;
				}
			}
		}

		private static void RescanAllWarranties()
		{
			// Selects every asset whose tblAssetCustom.State is 1 and queues each one for a
			// warranty check with the current time.
			DataTable dtWarranties = Database.ExecuteDataset(@"SELECT  tblAssets.AssetID
														 FROM tblAssets INNER JOIN
														 tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
														 WHERE (tblAssetCustom.State = 1)");

			foreach (DataRow dr in dtWarranties.Rows)
			{
				// Each insert has its own empty catch, so a failing row is skipped and the loop
				// goes on with the rest; nothing is written to the response and no error reaches
				// the caller.
				try
				{
					string sqlQueue = "INSERT INTO tsysWarrantyQueue VALUES(@AssetID, getdate())";
					Database.ExecuteNonQuery(sqlQueue,
														Database.NewDBParameter("@AssetID", dr["AssetID"]));
				}
				catch { }
			}
		}

		private static void RescanFailedWarranties()
		{
			// Same queueing as RescanAllWarranties, but only for active assets that have a
			// tblWarranty row whose LastWarrantySuccess is NULL; because of the inner join, assets
			// with no tblWarranty row at all are not queued.
			DataTable dtWarranties = Database.ExecuteDataset(@"SELECT tblAssets.AssetID  
														  FROM tblAssets INNER JOIN
														  tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID INNER JOIN
														  tblWarranty ON tblAssets.AssetID = tblWarranty.AssetId  
														  WHERE (tblAssetCustom.State = 1) AND (tblWarranty.LastWarrantySuccess IS NULL)");

			foreach (DataRow dr in dtWarranties.Rows)
			{
				try
				{
					string sqlQueue = "INSERT INTO tsysWarrantyQueue VALUES(@AssetID, getdate())";
					Database.ExecuteNonQuery(sqlQueue,
														Database.NewDBParameter("@AssetID", dr["AssetID"]));
				}
				catch { }
			}
		}

		private static void DeleteScanServer()
		{
			HttpContext current = HttpContext.Current;
			JsReturnObject returnObject = new JsReturnObject();
			try
			{
				string servername = current.Request["server"];
				// Guard: a server with mailserver = 1 cannot be removed. A match throws
				// CustomException, so its message goes to the client as Emsg and is not written to
				// the error log.
				string sqldeletedefaultserver = "SELECT mailserver FROM tsysASServers WHERE mailserver = 1 AND  Servername = @p1";
				var ds = Database.ExecuteDataset(sqldeletedefaultserver, Database.NewDBParameter("@p1", servername));
				if (ds.Rows.Count > 0)
				{
					throw new CustomException("Cannot remove the helpdesk mailserver.");
				}

				string sql = "DELETE FROM tsysASServers WHERE Servername=@p1";
				Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", servername));
				// AsServers is stamped only after the delete has succeeded, since an exception in
				// the delete jumps straight to the catch.
				Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
			}
			catch (Exception ex)
			{
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex);

				}
				returnObject.Error = true;
				returnObject.Emsg = ex.Message;
				// On failure the posted UniqueInfo is echoed back HTML-encoded; on success
				// AddedRows stays empty and Error stays false.
				returnObject.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(current.Request["UniqueInfo"]) });
			}

			// The JSON is written on both the success and the failure path.
			current.Response.Write(returnObject.GetJson());
		}

		private static void SetIpRangesEnabled()
		{
			HttpContext current = HttpContext.Current;
			// Any value of "disable" other than exactly "disable", including a missing one,
			// enables every range of the server. The name is URL-decoded again on top of the
			// decoding the request already applies.
			string servername = HttpUtility.UrlDecode(current.Request["servername"]);
			if (current.Request["disable"] == "disable")
			{
				string sql = "UPDATE tsysIPScanRanges SET Enabled=0 WHERE Servername=@server";
				Database.ExecuteDataset(sql, Database.NewDBParameter("@server", servername));
			}
			else
			{
				string sql = "UPDATE tsysIPScanRanges SET Enabled=1 WHERE Servername=@server";
				Database.ExecuteDataset(sql, Database.NewDBParameter("@server", servername));
			}
			// The IpScanRanges stamp is set after either branch.
			Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");				
		}

		private static JsReturnObject EditUserSchedule(HttpContext context)
		{
			HttpContext current = context;
			JsReturnObject returnObject = new JsReturnObject();
			try
			{
				// Each day flag is 1 only when its checkbox posts "on"; an unchecked box is not
				// posted, reads as null and gives 0. For example, with only chkDay1=on posted,
				// Day1 is 1 and Day2 to Day7 are 0.
				int index1 = (current.Request["chkDay1"] == "on" ? 1 : 0);
				int index2 = (current.Request["chkDay2"] == "on" ? 1 : 0);
				int index3 = (current.Request["chkDay3"] == "on" ? 1 : 0);
				int index4 = (current.Request["chkDay4"] == "on" ? 1 : 0);
				int index5 = (current.Request["chkDay5"] == "on" ? 1 : 0);
				int index6 = (current.Request["chkDay6"] == "on" ? 1 : 0);
				int index7 = (current.Request["chkDay7"] == "on" ? 1 : 0);
				string txtmonphones = current.Request["txtMon"];
				string txtTuephones = current.Request["txtTue"];
				string txtWedphones = current.Request["txtWed"];
				string txtThuphones = current.Request["txtThu"];
				string txtFriphones = current.Request["txtFri"];
				string txtSatphones = current.Request["txtSat"];
				string txtSunphones = current.Request["txtSun"];
				int enabled = (current.Request["Enabled"] == "on" ? 1 : 0);
				string description = current.Request["Description"];
				string adsi = current.Request["adsi"];
				string domainNetbios = current.Request["Netbiosdomain"];
				// int.Parse throws on a missing or non-numeric UniqueInfo. That exception is not a
				// CustomException, so the catch below logs it as well as returning it as Emsg.
				int id = int.Parse(current.Request["UniqueInfo"]);

				string sql = @"UPDATE tsysUserSchedule SET Scantarget=@target, Netbiosdomain=@domain, enabled=@p5, 
								Description=@p6, Day1 = @p7, Day2 = @p8, Day3 = @p9, Day4 = @p10, Day5 =@p11,
								Day6 =@p12, Day7 = @p13, Day1time = @p14, Day2time = @p15, Day3time = @p16, 
								Day4time = @p17, Day5time = @p18, Day6time = @p19, Day7time =@p20 WHERE ScheduleID=@id";
				Database.ExecuteNonQuery(sql, 
												Database.NewDBParameter("@id", id),
												Database.NewDBParameter("@target", adsi),
												Database.NewDBParameter("@domain", domainNetbios),
												Database.NewDBParameter("@p3", adsi),
												Database.NewDBParameter("@p5", enabled),
												Database.NewDBParameter("@p6", description),
												Database.NewDBParameter("@p7", index1),
												Database.NewDBParameter("@p8", index2),
												Database.NewDBParameter("@p9", index3),
												Database.NewDBParameter("@p10", index4),
												Database.NewDBParameter("@p11", index5),
												Database.NewDBParameter("@p12", index6),
												Database.NewDBParameter("@p13", index7),
												Database.NewDBParameter("@p14", txtmonphones),
												Database.NewDBParameter("@p15", txtTuephones),
												Database.NewDBParameter("@p16", txtWedphones),
												Database.NewDBParameter("@p17", txtThuphones),
												Database.NewDBParameter("@p18", txtFriphones),
												Database.NewDBParameter("@p19", txtSatphones),
												Database.NewDBParameter("@p20", txtSunphones));
				// User-path scanning is touched only after the update has run.
				TouchDomainUserScanning();
				// The row shows the target followed by the upper-cased NetBIOS domain in
				// parentheses. For example, adsi "OU=Staff" and domain "corp" give
				// "OU=Staff(CORP)", followed by the description, the id, an empty cell and "0" or
				// "1" for enabled. A null domain throws here, after the update has already been
				// saved.
				returnObject.AddedRows.Add(new string[]{HttpUtility.HtmlEncode(adsi + "(" + domainNetbios.ToUpper() + ")"), 
					HttpUtility.HtmlEncode(description), 
					id.ToString(), "", enabled.ToString()});
			}
			catch (Exception ex)
			{
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex);

				}
				returnObject.Error = true;
				returnObject.Emsg = ex.Message;
				returnObject.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(current.Request["UniqueInfo"])});
			}

			return returnObject;
		}

		private static void ScanUserScheduleNow()
		{
			HttpContext current = HttpContext.Current;
			// The schedule id comes from "id", not UniqueInfo. There is no catch, so a parse or
			// database error propagates to the caller, and no response is written.
			int id = int.Parse(current.Request["id"]);
			string sql = "UPDATE tsysUserSchedule SET ScanNow='1' WHERE ScheduleID=@id";
			Database.ExecuteNonQuery(sql, Database.NewDBParameter("@id", id));
			TouchDomainUserScanning();
		}

		private static void ScanAdsiScheduleNow()
		{
			HttpContext current = HttpContext.Current;
			// Sets the same ScanNow flag on an ADSI schedule and then touches scheduled computer
			// scanning instead of user scanning.
			int id = int.Parse(current.Request["id"]);
			string sql = "UPDATE tsysAdsischedule SET ScanNow='1' WHERE ScheduleID=@id";
			Database.ExecuteNonQuery(sql, Database.NewDBParameter("@id", id));
			TouchScheduledComputerScanning();
		}

		private static void DeleteUserSchedule(HttpContext context)
		{
			HttpContext current = context;
			// There is no catch here, so a bad UniqueInfo or a failed delete propagates to the
			// caller before TouchDomainUserScanning runs.
			int id = int.Parse(current.Request["UniqueInfo"]);
			string sqlDeleteAdSchedule = "DELETE tsysUserSchedule WHERE ScheduleID=@id";
			Database.ExecuteNonQuery(sqlDeleteAdSchedule, Database.NewDBParameter("@id", id));
			TouchDomainUserScanning();
		}

		private static JsReturnObject AddUserPathScanTarget(HttpContext context)
		{
			// Values are read from HttpContext.Current; the context argument is not used.
			HttpContext current = HttpContext.Current;
			JsReturnObject returnObject = new JsReturnObject();
			try
			{
				string servername = HttpUtility.UrlDecode(current.Request["Servername"]);
				string adsi = current.Request["Adsi"];
				string domainNetbios = current.Request["DomNetbios"];

				// The enabled flag and the seven day flags map "on" to 1 and anything else,
				// including absent, to 0.
				int enabled = current.Request["enabledcheck"] == "on" ? 1 : 0;
				int d1 = current.Request["chMon"] == "on" ? 1 : 0;
				int d2 = current.Request["chTue"] == "on" ? 1 : 0;
				int d3 = current.Request["chWed"] == "on" ? 1 : 0;
				int d4 = current.Request["chThu"] == "on" ? 1 : 0;
				int d5 = current.Request["chFri"] == "on" ? 1 : 0;
				int d6 = current.Request["chSat"] == "on" ? 1 : 0;
				int d7 = current.Request["chSun"] == "on" ? 1 : 0;
				string txtmonphones = current.Request["txtMon"];
				string txtTuephones = current.Request["txtTue"];
				string txtWedphones = current.Request["txtWed"];
				string txtThuphones = current.Request["txtThu"];
				string txtFriphones = current.Request["txtFri"];
				string txtSatphones = current.Request["txtSat"];
				string txtSunphones = current.Request["txtSun"];
				string description = current.Request["Description"];
				string checksum = current.Request["chksm"];

				// The checksum is checked against adsi, the domain and the seven day-time strings,
				// concatenated in that order. When it does not match, nothing is inserted and the
				// result has Error false and no rows.
				if (General.ValidChecksum(checksum, string.Concat(adsi, domainNetbios, txtmonphones, txtTuephones, txtWedphones, txtThuphones, txtFriphones, txtSatphones, txtSunphones)))
				{
					string sql = @"INSERT INTO tsysUserSchedule(Servername,
																Scantarget,
																Netbiosdomain,
																Enabled,
																Day1,Day2,Day3,Day4,Day5,Day6,Day7,
																Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,
																Description) VALUES(@p1,@p2,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,
																					@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20)";
					int id;
					// ExecuteInsert hands back the new schedule id through out; the links and the
					// row below are built from it.
					Database.ExecuteInsert(sql,
					out id,
					Database.NewDBParameter("@p1", servername),
					Database.NewDBParameter("@p2", adsi),
					Database.NewDBParameter("@p4", domainNetbios),
					Database.NewDBParameter("@p5", enabled),
					Database.NewDBParameter("@p6", d1),
					Database.NewDBParameter("@p7", d2),
					Database.NewDBParameter("@p8", d3),
					Database.NewDBParameter("@p9", d4),
					Database.NewDBParameter("@p10", d5),
					Database.NewDBParameter("@p11", d6),
					Database.NewDBParameter("@p12", d7),
					Database.NewDBParameter("@p13", txtmonphones),
					Database.NewDBParameter("@p14", txtTuephones),
					Database.NewDBParameter("@p15", txtWedphones),
					Database.NewDBParameter("@p16", txtThuphones),
					Database.NewDBParameter("@p17", txtFriphones),
					Database.NewDBParameter("@p18", txtSatphones),
					Database.NewDBParameter("@p19", txtSunphones),
					Database.NewDBParameter("@p20", description));

					TouchDomainUserScanning();

					// Builds the "Scan now" link with type=9 and the new id. A disabled attribute
					// is added when enabled is 0.
					object[] os = new object[]
					{
						"<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=9&amp;UniqueInfo=",
						id , 
						"&amp;Servername=" , 
						HttpUtility.UrlEncode(servername), 
						"' ", 
						(enabled == 0) ? "disabled='disabled'" : "", 
						" class='btn scannow scanbtn'><img alt='' src='", 
						General.PathPrefix(),
						"images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>"
					};
					string deleteString = string.Concat(os);
					
					// The "Show schedule" link addresses the new schedule by servername and
					// ScheduleID.
					object[] os1 = new object[] 
					{
						"<a href='ShowSchedule.aspx?type=userschedule&amp;servername=",
						HttpUtility.UrlEncode(servername),
						"&amp;ScheduleID=",
						id,
						"' class='ShowIPSchedule showdetails'><img width='9' height='9' src='",
						General.PathPrefix(),
						"images/expand.gif'>Show schedule</a>"
					};
					object[] os2 = new object[] 
					{
						"<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=9&UniqueInfo=",
						id,
						"&amp;Servername=",
						HttpUtility.UrlEncode(servername),
						"' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='",
						General.PathPrefix(),
						"images/edit.png'/></a>"
					};
					// Fourteen cells, in this fixed order: scan link, server, id, enabled
					// checkbox, icon, type label, target(domain), description, schedule link, two
					// empty cells, edit link, delete link and one empty cell.
					returnObject.AddedRows.Add(new string[] 
					{
							deleteString,
							HttpUtility.HtmlEncode(servername),
							id.ToString(),
							"<input type='checkbox' class='checkenabled aduserpathscanningenabled' name='chkEnabled' " + CheckedAttribute(enabled) + " title='Enabled'/>",
							"<img src='" + General.PathPrefix() + "images/user.png' width='16' height='16'>",
							"Active Directory User Path",
							HttpUtility.HtmlEncode(adsi + "(" + domainNetbios + ")"),
							HttpUtility.HtmlEncode(description),
							string.Concat(os1),
							"",
							"",
							string.Concat(os2),
							"<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>",
							""
					});

					// The audit entry is written only after the insert has succeeded and the row
					// has been built, and it records the ADSI path and the domain.
					AuditLog.Log(2, "Added Scanning target of type 'Active directory user / group path' with Adsi path '" + adsi + "' and domain '" + domainNetbios + "'. (Scanning targets)", User.Current());
				}
			}
			catch (Exception ex)
			{
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex);

				}
				returnObject.Error = true;
				returnObject.Emsg = ex.Message;
				// On failure the posted "originalvalue" is echoed back instead of any inserted
				// data.
				returnObject.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(current.Request["originalvalue"]) });
			}

			return returnObject;
		}

		private static void AddDoNotScanExclusion()
		{
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;
			JsReturnObject returnObject = new JsReturnObject();
			string msg = "";
			try
			{
				string assetname = current.Request["exclude"];
				string comment = current.Request["comment"];
				string servername = current.Request["servername"];
				// Global mode is on only when "isGlobal" is exactly "true".
				bool isGlobal = current.Request["isGlobal"] == "true" ? true : false;

				var removeExclude = "SELECT AssetName FROM TsysDonotscan WHERE Servername = @ServerName AND Assetname=@Assetname";

				// This checks whether the asset is already excluded on the posted server only. The
				// result is used by the non-global branch and again at the end to decide whether a
				// row is returned.
				bool AssetNotExluded = Database.ExecuteScalar(removeExclude, Database.NewDBParameter("@ServerName", servername), Database.NewDBParameter("@Assetname", assetname)) == null;
						

				// Any backslash, =, :, ;, double quote, <, > or comma in the name rejects it. The
				// plain Exception thrown here is not a CustomException, so it is logged as well as
				// returned.
				if (assetname.Contains("\\") || assetname.Contains("=") || assetname.Contains(":") || assetname.Contains(";") || assetname.Contains("\"")
					|| assetname.Contains("<") || assetname.Contains(">") || assetname.Contains(","))
				{
					throw new Exception("'\\ = | : ; \" < > ,' are not allowed in the assetname. ");
				}
				// With an invalid checksum nothing is inserted or stamped, and the JSON carries no
				// rows and no error.
				if (General.ValidChecksum(current.Request["chksm"], assetname))
				{
					if (isGlobal)
					{
						// Global mode checks every server in tsysASServers on its own: it inserts
						// the exclusion where it is absent and counts the servers that already
						// have it.
						DataTable dt = Database.ExecuteDataset("SELECT ServerName FROM tsysASServers");
						int count = 0;
						foreach (DataRow dr in dt.Rows)
						{
							string removeExclude1 = "SELECT AssetName FROM TsysDonotscan WHERE Servername = @ServerName AND Assetname=@Assetname";

							bool serverAssetNotExcluded = Database.ExecuteScalar(removeExclude1, Database.NewDBParameter("@ServerName", dr["ServerName"].ToString()), Database.NewDBParameter("@Assetname", assetname)) == null;
							if (serverAssetNotExcluded)
							{
								string sql = "INSERT INTO TsysDonotscan(AssetName, Comment, ServerName) VALUES(@p1, @p2,@p3)";
								Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", assetname), Database.NewDBParameter("@p2", comment), Database.NewDBParameter("@p3", dr["ServerName"]));
								Database.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
							}
							else
							{
								count++;
							}
						}
						// A message is set when the only server already had the exclusion, or when
						// several servers all had it. Partial duplicates set none; with 3 servers
						// and 1 already excluded, count is 1, two rows are inserted and no message
						// is set.
						if (count > 0)
						{
							if (dt.Rows.Count == 1)
							{
								msg = "This computer is already excluded.";
							}
							else if (dt.Rows.Count > 1 && dt.Rows.Count == count)
							{
								msg = "This computer is already exluded in all scanservers.";
							}
						}
					}
					else
					{
						if (AssetNotExluded)
						{
							string sql = "INSERT INTO TsysDonotscan(AssetName, Comment, ServerName) VALUES(@p1, @p2,@p3)";
							Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", assetname), Database.NewDBParameter("@p2", comment), Database.NewDBParameter("@p3", servername));
							Database.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
						}
						else
						{
							msg = "This computer is already excluded.";
						}
					}

					// When no message was set, DoNotScan is stamped once more. A row is returned
					// only if the posted server did not already have the asset, so in global mode
					// a duplicate there gives no row even when other servers received inserts.
					if (string.IsNullOrEmpty(msg))
					{
						Database.ExecuteNonQuery("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
						if (AssetNotExluded)
						{
							string[] strArray = new string[] { HttpUtility.HtmlEncode(assetname), HttpUtility.HtmlEncode(comment) };
							returnObject.AddedRows.Add(strArray);
						}
					}
					else
					{
						returnObject.Error = true;
						returnObject.Emsg = msg;
					}

				}
			}
			catch (Exception ex)
			{
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex);

				}
				returnObject.Error = true;
				returnObject.Emsg = ex.Message;
				returnObject.AddedRows.Add(new string[]{HttpUtility.HtmlEncode(current.Request["originalvalue"])});
			}
			
			// The JSON goes out through the page's Response, which is the same response as
			// current.Response.
			page.Response.Write(returnObject.GetJson());
		}

		private static void RemoveDoNotScanExclusion()
		{
			HttpContext current = HttpContext.Current;
			// The "AssetID" value carries the asset name and is matched against AssetName together
			// with the server name.
			string computer = current.Request["AssetID"];
			string servername = current.Request["ServerName"];
			string sql = "DELETE FROM TsysDonotscan WHERE AssetName=@p1 AND Servername=@Servername";
			Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", computer), Database.NewDBParameter("@Servername", servername));
			Database.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
		}

		/// <summary>
		/// Serves two edit forms: with AssetID posted it edits the name and comment directly;
		/// without it, inline editing posts "value" and "originalvalue". In the inline form
		/// "value" is written to AssetName and the stored Comment is kept.
		/// </summary>
		private static void EditDoNotScanExclusion()
		{
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;
			JsReturnObject returnObject = new JsReturnObject();
			try
			{
				string computer = current.Request["AssetID"] == null ? current.Request["value"] : current.Request["AssetID"];
				// In the inline form no Comment is posted, so the stored comment is read first
				// using originalvalue and ServerName, and the update then writes that comment back
				// unchanged.
				object comment = current.Request["Comment"] == null ? Database.ExecuteScalar("SELECT [Comment] FROM TsysDonotscan WHERE AssetName=@p1 AND Servername=@Servername", Database.NewDBParameter("@p1", current.Request["originalvalue"]), Database.NewDBParameter("@Servername", current.Request["ServerName"])) : current.Request["Comment"];
				string originalvalue = current.Request["AssetID"] == null ? current.Request["originalvalue"] : current.Request["AssetID"];
				string servername = current.Request["ServerName"];
				// The row is found by its old name and server, so renaming works by updating
				// AssetName in place.
				string sql = "UPDATE TsysDonotscan SET AssetName=@p2, [Comment]=@p3 WHERE AssetName=@p1 AND Servername=@Servername";
				Database.ExecuteNonQuery(sql, 
												Database.NewDBParameter("@p1", originalvalue),
												Database.NewDBParameter("@p2", computer),
												Database.NewDBParameter("@p3", comment), 
												Database.NewDBParameter("@Servername", servername));
				Database.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
				// The returned cell is always the posted "value", HTML-encoded, even in the
				// AssetID form.
				returnObject.AddedRows.Add(new string[] 
				{
					HttpUtility.HtmlEncode(current.Request["value"])
				});
			}
			catch(Exception ex)
			{
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex);

				}
				returnObject.Error = true;
				returnObject.Emsg = ex.Message;
				returnObject.AddedRows.Add(new string[] 
				{
					HttpUtility.HtmlEncode(current.Request["originalvalue"])	
				});
			}
			page.Response.Write(returnObject.GetJson());
		}

		private static void ScanServerNow()
		{
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;
			string servername = HttpUtility.UrlDecode(current.Request["servername"]);
			// Sets the IPscannow flag for the one named server, then stamps AsServers.
			string sql = "UPDATE tsysASServers SET IPscannow=1 WHERE Servername=@p1";
			Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", servername));
			Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
			// The buffer is cleared so that only this plain-text message, not JSON, reaches the
			// client.
			page.Response.Clear();
			page.Response.Write("All IP ranges will be scanned");
		}
	}
}
