/*
 * Handles the web requests that add, edit and delete IP range scanning targets in
 * tsysIPScanRanges, and switches per-server scanning flags in tsysASServers. Add and update read
 * form fields from the request, strip leading zeros from the IP text, write the row with named
 * parameters, bump a timestamp in tsysupdate, then call EstimateScanTime, which reads the saved
 * row back. Both return HTML table cells in a JsReturnObject. Delete and the flag toggle return
 * nothing and let exceptions propagate. Database errors become messages, and unique-key violations
 * are reported as a duplicate range.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using Microsoft.CSharp;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
	public static partial class ScanningServerActions
	{
		#region IPRange Scanning target

		/// <summary>
		/// Builds a new range row from the posted form and returns the rendered cells for the new
		/// table row in r.AddedRows, or sets r.Error and r.Emsg. The catch blocks also cover
		/// int.Parse failures on missing or non-numeric fields, which land in the generic branch.
		/// </summary>
		private static JsReturnObject AddScanRange(HttpContext callingContext)
		{
			HttpContext context = callingContext;
			JsReturnObject r = new JsReturnObject();
			
			string Servername;
    	    string ipstart;
    	    string ipend;
    	    string description;
			string[] timeout;
			string timeoutString;
    	    int enabled;
    	    int pingtimeout;
    	    int chnewwindowsonly;
    	    int chwindows;
    	    int chnossh;
    	    int savepingedid;
    	    int ckping;
    	    int chmon;
    	    int chtue;
    	    int chwed;
    	    int ckthu;
    	    int ckfri;
    	    int cksat;
    	    int cksun;
    	    int chrecur;
    	    string txtmon;
    	    string txttue;
    	    string txtwed;
    	    string txtthu;
    	    string txtfri;
    	    string txtsat;
    	    string txtsun;
    	    string txtrecur;
    	    int minhourip;
    	    int sshPort;
    	    int sipPort;
    	    string chksm;

			try
			{
				Servername = System.Web.HttpUtility.UrlDecode(context.Request["servername"]);
            	ipstart = Regex.Replace(context.Request["txtIpstart"], "0*([0-9]+)", "${1}");
				ipend = Regex.Replace(context.Request["txtIpend"], "0*([0-9]+)", "${1}");
            	description = context.Request["description"];
            	// Checkboxes count as 1 only when the posted value is exactly "on". A missing
            	// field gives null, which compares unequal, so it becomes 0.
            	enabled = (context.Request["enabledcheck"] == "on") ? 1 : 0;
            	pingtimeout = int.Parse(context.Request["txtPingTimeout"]);
            	chnewwindowsonly = (context.Request["chNewWindowsOnly"] == "on") ? 1 : 0;
            	chwindows = (context.Request["chWindows"] == "on") ? 1 : 0;
				chnossh = (context.Request["chNoSSH"] == "on") ? 1 : 0;
				savepingedid = ( context.Request["savePingedId"] == "on")?1:0;
            	ckping = (context.Request["chPing"] == "on") ? 1 : 0;
            	chmon = (context.Request["chMon"] == "on") ? 1 : 0;
            	chtue = (context.Request["chTue"] == "on") ? 1 : 0;
            	chwed = (context.Request["chWed"] == "on") ? 1 : 0;
            	ckthu = (context.Request["chThu"] == "on") ? 1 : 0;
            	ckfri = (context.Request["chFri"] == "on") ? 1 : 0;
            	cksat = (context.Request["chSat"] == "on") ? 1 : 0;
            	cksun = (context.Request["chSun"] == "on") ? 1 : 0;
            	chrecur = ((context.Request["chRecur"] ?? "") == "on") ? 1 : 0;
            	txtmon = context.Request["txtMon"];
            	txttue = context.Request["txtTue"];
            	txtwed = context.Request["txtWed"];
            	txtthu = context.Request["txtThu"];
            	txtfri = context.Request["txtFri"];
            	txtsat = context.Request["txtSat"];
            	txtsun = context.Request["txtSun"];
            	txtrecur = context.Request["txtRecurr"] ?? "";
            	// Stores 1 when the unit selector says "Minutes" and 0 for any other or missing
            	// value.
            	minhourip = ((context.Request["minhourip"] ?? "") == "Minutes") ? 1 : 0;
            	sshPort = int.Parse(context.Request["SSHPort"]);
            	sipPort = int.Parse(context.Request["SIPPort"]);
            	chksm = context.Request["chksm"];
            	// The checksum covers the raw, unnormalised IP text and the parsed numbers. On a
            	// mismatch nothing is written, and r comes back with Error false and no rows.
            	if (General.ValidChecksum(chksm, context.Request["txtIpstart"] + context.Request["txtIpend"] + pingtimeout + sshPort + txtmon + txttue + txtwed + txtthu + txtfri + txtsat + txtsun + txtrecur + sipPort))
				{
					// insert new scanning target into table
					string strSQL = "INSERT INTO tsysIPScanRanges(Servername,Ipstart,Ipend,Enabled,PingTimeout,IPIgnoreWindows,DontPing,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,NoSSH,Recurring,Minutes,Waittime,SSHport,SIPPort,SavePingedIP,Description,IPIgnoreKnownWindows) VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22,@p23,@p24,@p25,@p26,@p30,@p27,@p28,@p29)";
					// Parameters bind by name, so array position does not follow the column list.
					// In the VALUES clause @p30 (sipPort) sits in the SIPPort slot ahead of @p27
					// to @p29.
					IDbDataParameter[] paramArr = new IDbDataParameter[30];
					paramArr[0] = Database.NewDBParameter("@p1", Servername);
					paramArr[1] = Database.NewDBParameter("@p2", ipstart);
					paramArr[2] = Database.NewDBParameter("@p3", ipend);
					paramArr[3] = Database.NewDBParameter("@p4", enabled);
					paramArr[4] = Database.NewDBParameter("@p5", pingtimeout);
					paramArr[5] = Database.NewDBParameter("@p6", chwindows);
					paramArr[6] = Database.NewDBParameter("@p7", ckping);
					paramArr[7] = Database.NewDBParameter("@p8", chmon);
					paramArr[8] = Database.NewDBParameter("@p9", chtue);
					paramArr[9] = Database.NewDBParameter("@p10", chwed);
					paramArr[10] = Database.NewDBParameter("@p11", ckthu);
					paramArr[11] = Database.NewDBParameter("@p12", ckfri);
					paramArr[12] = Database.NewDBParameter("@p13", cksat);
					paramArr[13] = Database.NewDBParameter("@p14", cksun);
					paramArr[14] = Database.NewDBParameter("@p15", txtmon);
					paramArr[15] = Database.NewDBParameter("@p16", txttue);
					paramArr[16] = Database.NewDBParameter("@p17", txtwed);
					paramArr[17] = Database.NewDBParameter("@p18", txtthu);
					paramArr[18] = Database.NewDBParameter("@p19", txtfri);
					paramArr[19] = Database.NewDBParameter("@p20", txtsat);
					paramArr[20] = Database.NewDBParameter("@p21", txtsun);
					paramArr[21] = Database.NewDBParameter("@p22", chnossh);
					paramArr[22] = Database.NewDBParameter("@p23", chrecur);
					paramArr[23] = Database.NewDBParameter("@p24", minhourip);
					paramArr[24] = Database.NewDBParameter("@p25", txtrecur);
					paramArr[25] = Database.NewDBParameter("@p26", sshPort);
					paramArr[26] = Database.NewDBParameter("@p27", savepingedid);
					paramArr[27] = Database.NewDBParameter("@p28", description);
					paramArr[28] = Database.NewDBParameter("@p29", chnewwindowsonly);
					paramArr[29] = Database.NewDBParameter("@p30", sipPort);
					int num;
					// num is used below as the IprangeID in the schedule and options links of the
					// new row.
					Database.ExecuteInsert(strSQL, out num, paramArr);
                	// set tsysupdate.IPScanRanges to trigger a refresh of scanning target tables.
                	Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
                	
                	// calculate the estimated scanning time for this target after it is saved.
					timeoutString = EstimateScanTime(ipstart, ipend, Servername);
					// By default the range cell is plain black text. It is replaced below when the
					// estimate is flagged red.
					timeout = new string[1]{"<span style='color:#000000'>" + HttpUtility.HtmlEncode(ipstart + "-" + ipend) + "</span>"};
					
					// EstimateScanTime returns "duration text,color", and the text holds no comma.
					// Index 1 is therefore the colour, and index 0 becomes the tooltip text on the
					// info image.
					if (timeoutString.Split(new char[] { ',' })[1] == "#FF0000")
					{
						timeout = new string[1]{"<span style='color:#FF0000; float:left;'>" + HttpUtility.HtmlEncode(ipstart + "-" + ipend) + "</span><img align='absmiddle' class='infoImageBalloon' style='cursor: help;float:right;' src='../../images/unknown16.png' width='10' height='10' rel='EEstimate scanning time is " + timeoutString.Split(new char[]{','})[0] + "'/>"};
					}	
					
					// The 14 cells are positional. Disabled targets get a disabled Scan now link,
					// the range and server name are URL-encoded into the action links, and user
					// text is HTML-encoded before display.
					String[] date = new String[14]{"<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=3&amp;UniqueInfo=" + HttpUtility.UrlEncode(ipstart + "-" + ipend) + "&amp;Servername=" + HttpUtility.UrlEncode(Servername) + "' " + ((enabled==0) ? "disabled='disabled'" : "") + " class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + "images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>",
												HttpUtility.HtmlEncode(Servername),
												HttpUtility.HtmlEncode(ipstart + "-" + ipend),
												"<input type='checkbox' class='checkenabled iprangescanningenabled' name='chkEnabled' " + CheckedAttribute(enabled) + " title='Enabled'/>",
												"<img src='" + General.PathPrefix() + "images/network.gif' width='16' height='16'>", 
												"IP Range",
												timeout[0],
												HttpUtility.HtmlEncode(description),
												"<span class='lock'><a href='ShowSchedule.aspx?type=IPrange&amp;at=1&amp;IprangeID=" + num + "' class='ShowIPSchedule showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show schedule</a></span>",
												"<span class='lock'><a href='ShowOptions.aspx?type=IPrange&amp;at=1&amp;IprangeID=" + num + "' class='ShowIPOptions showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show options</a></span>",
												"",
												"<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=3&UniqueInfo=" + HttpUtility.UrlEncode(ipstart + "-" + ipend) + "&amp;Servername=" + HttpUtility.UrlEncode(Servername) + "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + General.PathPrefix() + "images/edit.png'/></a>",
												"<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>",
												""
												}; 
					// Only reached when the checksum matched and the insert succeeded, so a row is
					// added only for a saved target.
					r.AddedRows.Add(date);
					
					// log to audit
					AuditLog.AddAuditSystemManual(AuditSystem.Scanningservers, "Added Scanning target of type 'IP Range' with start '" + ipstart + "' and end '" + ipend + "'. (Scanning targets)", User.Current());
		        }
			}
			catch (SqlException e)
			{
				r.Error = true;
				// SQL Server numbers 2601 and 2627 are unique index and unique constraint
				// violations, shown to the user as an already-existing range. Any other error
				// shows its code and message.
				if (e.Errors[0].Number == 2601 || e.Errors[0].Number == 2627)
				{
					r.Emsg = "This IP range already exists! \n Please enter a unique IP range. <br /> (" + e.ErrorCode + ": " + e.Message + ")";
				}
				else
				{
					r.Emsg = "" + e.ErrorCode + ": " + e.Message;
				}
				
			}
			catch (SqlCeException e)
			{
				r.Error = true;
				// The same duplicate handling for the SQL Server Compact provider, keyed on native
				// error 25016.
				if (e.Errors[0].NativeError == 25016)
				{
					r.Emsg = "This IP range already exists! \n Please enter a unique IP range. <br /> (" + e.ErrorCode + ": " + e.Message + ")";
				}
				else
				{
					r.Emsg = "" + e.ErrorCode + ": " + e.Message;
				}
			}
			catch (Exception e)
			{
				// CustomException is not written to the log file. Every other exception is logged,
				// and the request's originalvalue is returned as the single added row.
				if (e.GetType() != typeof(GARTATRO.Exceptions.CustomException))
					GARTATRO.Ralvorix.ErrorLogging.LogToFile(e, "");
				r.Error = true;
				r.Emsg = e.Message;
				r.AddedRows.Add(new string[1]{context.Request["originalvalue"]});
			}
			
			return r;
		}
		
		
				
		/// <summary>
		/// Returns "D days H hours M minutes S second(s),color". The duration is the host count
		/// times the stored ping timeout, divided by the server's IP scan thread count. The colour
		/// is "#FF0000" above four hours and "#000" otherwise. It must run after the row is saved,
		/// because it reads PingTimeout back from the table.
		/// </summary>
		internal static String EstimateScanTime(string ipstart, string ipend, string servername)
		{
			// Accumulates a weighted count. Each octet position whose start and end text differ
			// adds (max - min + 1) times that position's weight.
			long totalIPHosts = 0;

            try
            {
		    	// Expects dotted parts. Fewer than four parts, or non-numeric ones, throw inside
		    	// the try. The empty catch keeps whatever total was summed before the failure.
		    	string[] startBytes = ipstart.Split(new char[] { '.' });
		    	string[] endBytes = ipend.Split(new char[] { '.' });

		        // Parse first byte.
		    	if (startBytes[0] != endBytes[0])
		    	{
		    		int min = int.Parse(startBytes[0]);
		    		int max = int.Parse(endBytes[0]);
		    		// The loop adds the weight once per value from min to max inclusive. A start
		    		// greater than the end adds nothing.
		    		for (long i = min; i <= max; i++)
		    			totalIPHosts += 16581375;

		    	}
                
		        // Parse second byte
		        if (startBytes[1] != endBytes[1])
		        {
		        	int min = int.Parse(startBytes[1]);
		        	int max = int.Parse(endBytes[1]);
		        	for (long i = min; i <= max; i++)
		        		totalIPHosts += 65025;
		        }
                
		        // Parse third byte
		        if (startBytes[2] != endBytes[2])
		        {
		        	int min = int.Parse(startBytes[2]);
		        	int max = int.Parse(endBytes[2]);
		        	for (long i = min; i <= max; i++)
		        		totalIPHosts += 255;
		        }
                
		        // Parse fourth byte
		        if (startBytes[3] != endBytes[3])
		        {
		        	int min = int.Parse(startBytes[3]);
		        	int max = int.Parse(endBytes[3]);
		        	for (long i = min; i <= max; i++)
		        		totalIPHosts++;
		        }
		    }
            catch { }

		    // Looks up the target by server and both IP strings. Rows[0] assumes the range was
		    // just written with exactly these normalised values.
		    string timeoutString = "Select PingTimeout from TsysIPScanRanges Where Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3";
            IDbDataParameter[] param = new IDbDataParameter[]{Database.NewDBParameter("@p1", servername), Database.NewDBParameter("p2", ipstart), Database.NewDBParameter("@p3", ipend)};
		    string timeout = Database.ExecuteDataset(timeoutString, param).Rows[0]["PingTimeout"].ToString();

            int threads=0;
            string query = "SELECT IPscanThreads from tsysASServers WHERE servername = @servername";
            IDbDataParameter[] parameters = new IDbDataParameter[]{Database.NewDBParameter("@servername",servername)};
            DataTable dt = Database.ExecuteDataset(query, parameters);

            // If several server rows match, the last one's thread count is used.
            foreach (DataRow dr in dt.Rows)
            {
                threads = int.Parse(dr["IPscanThreads"].ToString());
            }
            

		    // Integer arithmetic: 5 hosts × timeout 2 / 5 threads gives 2 seconds. A remainder is
		    // dropped.
		    long scanTime = ((totalIPHosts*int.Parse(timeout))/threads);

		    string color = "#000";
		    // 4 × 60 × 60 = 14400 seconds. Only estimates strictly longer than four hours turn
		    // red.
		    if (scanTime > 4 * 60 * 60)
		    	color = "#FF0000";

		    TimeSpan time = TimeSpan.FromSeconds(scanTime);
		    // The format string contains no comma, which the callers rely on when they split the
		    // result on ','.
		    string str = string.Format("{0} days {1} hours {2} minutes {3} second(s)", time.Days, time.Hours, time.Minutes, time.Seconds);
		    
		    return str + "," + color;
		}
		
		/// <summary>
		/// Produces the HTML checked attribute for a stored 1. Any other value gives an empty
		/// string.
		/// </summary>
		private static string CheckedAttribute(int number)
		{
			if(number == 1)
				return "checked='checked'";
			else
				return "";
		}
		
		/// <summary>
		/// Removes one range identified by server name and the "start-end" text in UniqueInfo.
		/// There is no try block, so parse or database errors propagate to the caller.
		/// </summary>
		private static void DeleteScanRange(HttpContext callingContext)
		{
			HttpContext context;

			//Scanning target identifiers
			string Servername;
	        string uniqueinfo;
    	    string[] uuid;
			string ipstart;
       		string ipend;

       		//retrieve scanning target info from context
			context = callingContext;
            Servername = HttpUtility.UrlDecode(context.Request["servername"]);
            uniqueinfo = context.Request["UniqueInfo"];
            uuid = uniqueinfo.Split(new char[]{'-'});
            ipend = uuid[1].Replace(" ", "");
            ipstart = uuid[0].Replace(" ", "");
            
			// delete scanning target from table
			string strSQL = "DELETE FROM tsysIPScanRanges WHERE Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3";
			IDbDataParameter[] paramArr = new IDbDataParameter[3];
			paramArr[0]	= Database.NewDBParameter("@p1", Servername);
			paramArr[1] = Database.NewDBParameter("@p2", ipstart);
			paramArr[2] = Database.NewDBParameter("@p3", ipend);
			// Matching is on exact strings, so the stored normalised IP text must match the posted
			// text.
			Database.ExecuteNonQuery(strSQL, paramArr);
        	
        	// set tsysupdate.IPScanRanges to trigger a refresh of scanning target tables.
			Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
		}
		
		/// <summary>
		/// Rewrites every column of the range found by its old start and end, then returns five
		/// refreshed cells. The error handling is the same as in AddScanRange.
		/// </summary>
		private static JsReturnObject UpdateScanRange(HttpContext callingContext)
		{
			HttpContext context = callingContext;
			JsReturnObject r = new JsReturnObject();
			
			string Servername;
			string ipstart;
			string ipend;
			string olduniquainfo;
			string description;
			string[] ids;
			string[] timeout;
			string timeoutString;
			
			int enabled;
    	    int pingtimeout;
    	    int chnewwindowsonly;
    	    int chwindows;
    	    int chnossh;
    	    int savepingedid;
    	    int chkping;
    	    int chkday1;
    	    int chkday2;
    	    int chkday3;
    	    int chkday4;
    	    int chkday5;
    	    int chkday6;
    	    int chkday7;
    	    string txtmon;
    	    string txttue;
    	    string txtwed;
    	    string txtthu;
    	    string txtfri;
    	    string txtsat;
    	    string txtsun;
    	    int recurr;
    	    int minhr;
    	    string recurValue;

    	    string SSHport;
    	    string SIPport;
			
			try{
				Servername = HttpUtility.UrlDecode(context.Request["servername"]);
                
                olduniquainfo = context.Request["UniqueInfo"];
                // The old range comes from UniqueInfo in "start-end" form. ids[0] and ids[1]
                // locate the row being edited, while the new IPs may differ.
                ids = olduniquainfo.Split(new char[]{'-'});
                
                string oldipend = ids[1] ?? Regex.Replace(context.Request["originalvalue"], "0*([0-9]+)", "${1}");
                string oldipstart = ids[0] ?? Regex.Replace(context.Request["originalvalue"], "0*([0-9]+)", "${1}");
                // When a specific field is absent, the generic "value" field is used instead. This
                // lets a request post a single edited value under that name.
                ipend = context.Request["Ipend"] ?? Regex.Replace(context.Request["value"], "0*([0-9]+)", "${1}");
				ipstart = context.Request["Ipstart"] ?? Regex.Replace(context.Request["value"], "0*([0-9]+)", "${1}");
                SSHport = context.Request["SSHport"] ?? context.Request["value"];
                SIPport = context.Request["SIPport"] ?? context.Request["value"];
				// The field names here differ from the add form, for example PingTimeout, chkDay1
				// to chkDay7, chRecurringip and Enabled. A posting must use these names.
				pingtimeout = int.Parse(context.Request["PingTimeout"]);
				chnewwindowsonly = (context.Request["chNewWindowsOnly"] == "on") ? 1 : 0;
				chwindows = (context.Request["chWindows"] == "on") ? 1 : 0;
				chnossh = (context.Request["chNoSSH"] == "on") ? 1 : 0;
				savepingedid = (context.Request["savePingedId"] == "on")?1:0;
				chkping = (context.Request["chPing"] == "on") ? 1 : 0;
				chkday1 = (context.Request["chkDay1"] == "on") ? 1 : 0;
				chkday2 = (context.Request["chkDay2"] == "on") ? 1 : 0;
				chkday3 = (context.Request["chkDay3"] == "on") ? 1 : 0;
				chkday4 = (context.Request["chkDay4"] == "on") ? 1 : 0;
				chkday5 = (context.Request["chkDay5"] == "on") ? 1 : 0;
				chkday6 = (context.Request["chkDay6"] == "on") ? 1 : 0;
				chkday7 = (context.Request["chkDay7"] == "on") ? 1 : 0;
				txtmon = context.Request["txtMon"];
				txttue = context.Request["txtTue"];
				txtwed = context.Request["txtWed"];
				txtthu = context.Request["txtThu"];
				txtfri = context.Request["txtFri"];
				txtsat = context.Request["txtSat"];
				txtsun = context.Request["txtSun"];
				recurr = ((context.Request["chRecurringip"] ?? "") == "on") ? 1 : 0;
				recurValue = context.Request["txtRecurr"] ?? "";
				enabled = (context.Request["Enabled"] == "on") ? 1 : 0;
				minhr = ((context.Request["minhourip"] ?? "") == "Minutes") ? 1 : 0;
				description = context.Request["Description"] ?? context.Request["value"];
            	
				// update scanning target in table
				string strSQL = "UPDATE tsysIPScanRanges SET Ipstart = @p1, Ipend = @p2, Enabled = @p3, PingTimeout = @p4, IPIgnoreWindows = @p5, DontPing = @p6, Day1 = @p7, Day2 = @p8, Day3 = @p9, Day4 = @p10, Day5 =@p11, Day6 =@p12, Day7 = @p13, Day1time = @p14, Day2time = @p15, Day3time = @p16, Day4time = @p17, Day5time = @p18, Day6time = @p19, Day7time =@p20, NoSSH =@p21, Recurring = @p22, Minutes = @p23, Waittime = @p24, SSHport = @p25, SIPPort = @p26, SavePingedIP = @p27, Description = @p28, IPIgnoreKnownWindows = @p29 WHERE Servername=@p30 AND Ipstart=@p31 AND Ipend=@p32";
				// Parameters bind by name. The WHERE values @p30 to @p32 are placed first in the
				// array, but their position does not matter.
				IDbDataParameter[] paramArr = new IDbDataParameter[32];
				paramArr[0]	= Database.NewDBParameter("@p30", Servername);
				paramArr[1] = Database.NewDBParameter("@p31", oldipstart);
				paramArr[2] = Database.NewDBParameter("@p32", oldipend);
				paramArr[3]	= Database.NewDBParameter("@p1", ipstart);
				paramArr[4] = Database.NewDBParameter("@p2", ipend);
				paramArr[5]	= Database.NewDBParameter("@p3", enabled);
            	paramArr[6] = Database.NewDBParameter("@p4", pingtimeout);
            	paramArr[7]	= Database.NewDBParameter("@p5", chwindows);
            	paramArr[8] = Database.NewDBParameter("@p6", chkping);
            	paramArr[9]	= Database.NewDBParameter("@p7", chkday1);
            	paramArr[10] = Database.NewDBParameter("@p8", chkday2);
            	paramArr[11] = Database.NewDBParameter("@p9", chkday3);
            	paramArr[12] = Database.NewDBParameter("@p10", chkday4);
            	paramArr[13] = Database.NewDBParameter("@p11", chkday5);
            	paramArr[14] = Database.NewDBParameter("@p12", chkday6);
            	paramArr[15] = Database.NewDBParameter("@p13", chkday7);
            	paramArr[16] = Database.NewDBParameter("@p14", txtmon);
            	paramArr[17] = Database.NewDBParameter("@p15", txttue);
            	paramArr[18] = Database.NewDBParameter("@p16", txtwed);
            	paramArr[19] = Database.NewDBParameter("@p17", txtthu);
            	paramArr[20] = Database.NewDBParameter("@p18", txtfri);
            	paramArr[21] = Database.NewDBParameter("@p19", txtsat);
            	paramArr[22] = Database.NewDBParameter("@p20", txtsun);
            	paramArr[23] = Database.NewDBParameter("@p21", chnossh);
            	paramArr[24] = Database.NewDBParameter("@p22", recurr);
            	paramArr[25] = Database.NewDBParameter("@p23", minhr);
            	paramArr[26] = Database.NewDBParameter("@p24", recurValue);
            	paramArr[27] = Database.NewDBParameter("@p25", SSHport);
               	paramArr[28] = Database.NewDBParameter("@p26", SIPport);
               	paramArr[29] = Database.NewDBParameter("@p27", savepingedid);
            	paramArr[30] = Database.NewDBParameter("@p28", description);
            	paramArr[31] = Database.NewDBParameter("@p29", chnewwindowsonly);
        		// When no row matches the old range, nothing is updated and no error is raised.
        		// The lookup inside EstimateScanTime then fails and falls into the generic catch.
        		Database.ExecuteNonQuery(strSQL, paramArr);

        		// set tsysupdate.IPScanRanges to trigger a refresh of scanning target tables.
				Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
				
				// calculate the estimated scanning time for this target after it is edited (updated).
				timeoutString = EstimateScanTime(ipstart, ipend, Servername);
				timeout = new string[1]{"<span style='color:#000000'>" + HttpUtility.HtmlEncode(ipstart + "-" + ipend) + "</span>"};
				
				if (timeoutString.Split(new char[] { ',' })[1] == "#FF0000")
				{
					timeout = new string[1]{"<span style='color:#FF0000; float:left;'>" + HttpUtility.HtmlEncode(ipstart + "-" + ipend) + "</span><img align='absmiddle' class='infoImageBalloon' style='cursor: help;float:right;' src='" + General.PathPrefix() + "images/unknown16.png' width='10' height='10' rel='EEstimate scanning time is " + timeoutString.Split(new char[]{','})[0] + "'/>"};
				}	
				
				// The five cells are, in order: range markup with the estimate colour,
				// description, range text, edit link, and enabled as "1" or "0".
				r.AddedRows.Add(
					new String[5]{timeout[0],
								  HttpUtility.HtmlEncode(description),
								  HttpUtility.HtmlEncode(ipstart + "-" + ipend),
								  "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=3&UniqueInfo=" + HttpUtility.UrlEncode(ipstart + "-" + ipend) + "&amp;Servername=" + HttpUtility.UrlEncode(Servername) + "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + General.PathPrefix() + "images/edit.png'/></a>",
								  enabled.ToString()
								 });
			}
			catch (SqlException e)
			{
				r.Error = true;
				if (e.Errors[0].Number == 2601 || e.Errors[0].Number == 2627)
				{
					r.Emsg = "This IP range already exists! \n Please enter a unique IP range. <br /> (" + e.ErrorCode + ": " + e.Message + ")";
				}
				else
				{
					r.Emsg = "" + e.ErrorCode + ": " + e.Message;
				}
				
			}
			catch (SqlCeException e)
			{
				r.Error = true;
				if (e.Errors[0].NativeError == 25016)
				{
					r.Emsg = "This IP range already exists! \n Please enter a unique IP range. <br /> (" + e.ErrorCode + ": " + e.Message + ")";
				}
				else
				{
					r.Emsg = "" + e.ErrorCode + ": " + e.Message;
				}
			}
			catch (Exception e)
			{
				if (e.GetType() != typeof(GARTATRO.Exceptions.CustomException))
					GARTATRO.Ralvorix.ErrorLogging.LogToFile(e, "");
				r.Error = true;
				r.Emsg = e.Message;
				// On an unexpected failure the client gets its originalvalue back as the single
				// cell.
				r.AddedRows.Add(new String[1]{context.Request["originalvalue"]});
			}
			return r;
		}
		
		
		#endregion
		
		#region ASset selection scanning
		
		
		
		/// <summary>
		/// Switches either active scanning or workgroup scanning for one server. It reads the
		/// current request through HttpContext.Current rather than a passed-in context.
		/// </summary>
		private static void SetScanFlag()
		{
			HttpContext context = HttpContext.Current;
			
			// Only the exact string "true" enables the flag. Any other value, or a missing one,
			// disables it.
			int enabled = (context.Request["scan"] == "true") ? 1 : 0;	
    	    string Servername = HttpUtility.UrlDecode(context.Request["servername"]);
    	    
    	    string scantype = context.Request["sortscan"];
            string strSQL = "";
            // sortscan picks which column is written. Values other than the two shown leave strSQL
            // empty.
            if (scantype == "activescanning")
            {
                strSQL = "UPDATE tsysASServers SET activescanning=@p2 WHERE Servername=@p1";  
            }
            else if (scantype == "workgroupscanning")
            {
                strSQL = "UPDATE tsysASServers SET workgroupscanning=@p2 WHERE Servername=@p1";                
            }
			IDbDataParameter[] paramArr = new IDbDataParameter[2];
			paramArr[0]	= Database.NewDBParameter("@p1", Servername);
			paramArr[1] = Database.NewDBParameter("@p2", enabled);
			Database.ExecuteNonQuery(strSQL, paramArr);
			
            // Bumps the AsServers timestamp in tsysupdate, the server-list counterpart of the
            // IpScanRanges bump used for range changes.
            Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
		}
		
		#endregion
	}
}
