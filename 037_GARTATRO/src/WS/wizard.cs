/*
 * Drives a first-run setup wizard page through Load, which runs on every request and first sets
 * the ref parameters from the stored server row. On the initial request it fills the form with the
 * stored IP range and a domain or workgroup prompt. It also preselects the user's date format and,
 * while Firstrun is set, registers a client-side update-check call. On postback it encrypts the
 * submitted credentials with the application-wide cipher and writes them to TsysCredentials. It
 * then sets up domain, workgroup and IP-range scanning as checked, stamping the matching
 * tsysupdate column after each change. Finally it saves the chosen date format for the current
 * user and clears Firstrun.
 */
namespace GARTATRO.WS
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI.WebControls;
    using System.ComponentModel;
    using System.Web.UI.HtmlControls;
    using System.Security.Cryptography;
    using System.Web.UI;

    public static class Wizard
    {


	    /// <summary>
	    /// The ref outputs come from the first row of tsysASServers before any branching, so the
	    /// caller gets them on both the initial request and postback. Rows[0] needs at least one
	    /// server row, and the IsDomain cast needs a non-null bit value.
	    /// </summary>
	    public static void Load(object sender, System.EventArgs e, ref string ServerName, ref string DNSDomainName, ref string NetbiosName, ref bool IsDomain, ref string Currentuser, TextBox IPstart, TextBox IPend, Label lblDomain, CheckBox ScanIP, CheckBox ScanDom) {
		    var page = (Page)HttpContext.Current.Handler;
		    var context = HttpContext.Current;
		    var serverTable = Database.ExecuteDataset("SELECT TOP 1 * FROM tsysASServers");
		    ServerName = serverTable.Rows[0]["Servername"].ToString();
		    DNSDomainName = serverTable.Rows[0]["DNSName"].ToString();
		    NetbiosName = serverTable.Rows[0]["DomainName"].ToString();
		    IsDomain = (bool)serverTable.Rows[0]["IsDomain"];
		    Currentuser = serverTable.Rows[0]["Currentuser"].ToString();
		    string CurrentIPStart = serverTable.Rows[0]["startIP"].ToString();
		    string CurrentIPEnd = serverTable.Rows[0]["endIP"].ToString();

		    // Initial request: fill the form and return early, so everything after this block runs
		    // only on postback.
		    if (!page.IsPostBack) {
			    DataTable configTable = Database.ExecuteDataset("SELECT TOP 1 Firstrun FROM TsysConfig");
			    bool firstRun;
			    // TryParse leaves firstRun false when the column text is not "True" or "False"
			    // (any case), so an unreadable value skips the script.
			    bool.TryParse(configTable.Rows[0]["Firstrun"].ToString(), out firstRun);
			    if (firstRun){
				    // Each dynamic value passes through JavaScriptStringEncode before it is
				    // spliced into the single-quoted URL literal, which escapes quotes and
				    // backslashes inside it.
				    string js = "$.ajax( { type:'Get', dataType: 'jsonp', jsonpCallback: 'callback',url:'https://update.vendor.example/updatejson.aspx?id=" + 
					    HttpUtility.JavaScriptStringEncode(User.Current().License.UpdateCheckOrderReference) + 
					    "&assetstate=" + HttpUtility.JavaScriptStringEncode(User.Current().AssetState) + 
					    "&ver=" + HttpUtility.JavaScriptStringEncode(HttpContext.Current.Application["webversion"].ToString()) + 
					    "&callback=?' })";
					    // Registered as a startup script, so it runs when the page loads in the
					    // browser; the wrapping script tags are added because the last argument is
					    // true.
					    page.ClientScript.RegisterStartupScript(page.GetType(), "script",js, true); 
			    }
			    
			    IPstart.Text = CurrentIPStart;
			    IPend.Text = CurrentIPEnd;
			    if (IsDomain) {
				    // DNSDomainName is inserted into label HTML next to the strong tags without
				    // encoding.
				    lblDomain.Text = "Enable scanning for <strong>" + DNSDomainName + "</strong>? (recommended)";
			    }else {
				    lblDomain.Text = "Enable Workgroup scanning? (recommended)";
			    }

				//Date format detection, defaults to dd/mm/yyyy
				var dateFormatRadios = (RadioButtonList)page.FindControl("dateformat");
				// Stored formats use quoted literal separators, as .NET custom format strings
				// allow. Each known format maps to radio value 1 to 3, and any other stored value
				// selects "1".
				switch(User.Current().DateFormat){
					case "dd'/'MM'/'yyyy":
						dateFormatRadios.SelectedValue = "1";
						break;
					case "MM'/'dd'/'yyyy":
						dateFormatRadios.SelectedValue = "2";
						break;
					case "yyyy'-'MM'-'dd":
						dateFormatRadios.SelectedValue = "3";
						break;
					default:
						dateFormatRadios.SelectedValue = "1";
						break;
				}
				
				
				//track inno setup screen 1
				var trackName = "Inno Setup CodeFile: WI";
				var trackValue = "1";
				// Records the named event with value "1" on every initial load of this page.
				TraceLog.Track(trackName, trackValue);
				
			    return;
		    } 
		    

		    // Both values come from the same CredentialEncryption instance in Application state.
		    // The hash is written to KeyHash beside every encrypted value below.
		    var cipher = ((CredentialEncryption)context.Application["CredentialEncryption"]).GetSavedService();
            var keyHash = ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash;
            var winUsername = context.Request["WinUsername"] ?? "";
		    // Adds a default context when the name has no backslash and no '@'. Example: "admin"
		    // becomes "ad.local\admin" on a domain named ad.local and ".\admin" otherwise, while
		    // "CORP\admin" and "admin@corp" stay unchanged.
		    if (winUsername.Split('\\').Length < 2 && !winUsername.Contains("@")) { //no domain
                winUsername = (IsDomain? DNSDomainName : ".") + "\\" + winUsername; // add default context
            } 
		    string winPassword = "";
		    // A missing or empty password stays "" and is never passed to Encrypt.
		    if ((context.Request["WinPass"] ?? "") != "") {
                winPassword = cipher.Encrypt(context.Request["WinPass"]);
		    }
            // A browser posts "on" only for a checked box, so an absent field means false.
            bool skipWindows = context.Request["chkWinskip"] == "on";

            string snmpCommunity = cipher.Encrypt(context.Request["SNMPcom"]);


		    string sshUsername = context.Request["SSHUsername"];

		    string sshPassword = "";
		    // As with the Windows password, a null or empty SSH password is stored as "".
		    if ((context.Request["SSHPass"] != "") && (context.Request["SSHPass"] != null)) {
                sshPassword = cipher.Encrypt(context.Request["SSHPass"]);
		    }


		    string vmwareUsername = context.Request["VMwareUsername"];
		    string vmwarePassword = "";
		    if ((context.Request["VMwarePass"] != "") && (context.Request["VMwarePass"] != null)) {
                vmwarePassword = cipher.Encrypt(context.Request["VMwarePass"]);
		    }



		    // The scan choices come from the server controls' Checked state, while every other
		    // value reads raw Request fields.
		    bool scanDomain = ScanDom.Checked;
		    bool scanIpRange = ScanIP.Checked;

		    string ipStart = context.Request["IPstart"];
		    string ipEnd = context.Request["IPend"];
            bool enableWarranty = true;
		    // Any exception in this block is discarded and processing continues with the next
		    // section, so a failed credential write does not stop the scan setup.
		    try {
			    string query = "UPDATE TsysCredentials SET Username=@q2, Password=@q3, KeyHash = @hash WHERE GlobalKey=1 AND Credtype = 1";

                // When Windows is skipped, the username is replaced by a fixed local-machine
                // account (".\" prefix), while the password is still whatever was posted.
                IDbDataParameter[] parameters = { Database.NewDBParameter("@q2",skipWindows ? ".\\lansweeperuser" : winUsername), Database.NewDBParameter("@q3", winPassword), Database.NewDBParameter("@hash", keyHash) };

                Database.ExecuteDataset(query, parameters);
			    if (snmpCommunity != null) {
				    string query2 = "UPDATE TsysCredentials SET Password=@q3, KeyHash = @hash WHERE GlobalKey=1 AND Credtype=2 ";
                    IDbDataParameter[] parameters2 = { Database.NewDBParameter("@q3", snmpCommunity), Database.NewDBParameter("@hash", keyHash) };
                    Database.ExecuteDataset(query2, parameters2);
			    }
		    }
		    catch {
		    }
		    // The SSH row (CredType 3) is updated only when a username was posted; its password
		    // may then be "".
		    if (!string.IsNullOrEmpty(sshUsername)) {

			    try {
				    string query = "UPDATE TsysCredentials SET Username=@q2, Password=@q3, KeyHash = @hash WHERE GlobalKey = 1 AND CredType = 3";
                    IDbDataParameter[] parameters = { Database.NewDBParameter("@q2", sshUsername), Database.NewDBParameter("@q3", sshPassword), Database.NewDBParameter("@hash", keyHash) };
                    Database.ExecuteDataset(query, parameters);
			    }
			    catch {
			    }
		    }

		    // The VMware row (CredType 4) follows the same rule as SSH.
		    if (!string.IsNullOrEmpty(vmwareUsername)) {

			    try {
				    string query = "UPDATE TsysCredentials SET Username=@q2, Password=@q3, KeyHash = @hash WHERE GlobalKey = 1 AND CredType = 4";
                    IDbDataParameter[] parameters = { Database.NewDBParameter("@q2", vmwareUsername), Database.NewDBParameter("@q3", vmwarePassword), Database.NewDBParameter("@hash", keyHash) };
                    Database.ExecuteDataset(query, parameters);
			    }
			    catch {
			    }
		    }

		    if (scanDomain) {
			    if (IsDomain) {
					var checkUserSchedule = "SELECT Enabled FROM tsysUserSchedule WHERE Servername = @p1 AND Scantarget = @p2 AND Netbiosdomain = @p3";
					IDbDataParameter[] searchUserScheduled = { Database.NewDBParameter("@p1", ServerName), Database.NewDBParameter("@p2", General.ConvertDNSToADSI(DNSDomainName)), Database.NewDBParameter("@p3", NetbiosName) };
					// A user schedule is inserted only when no row matches this server, the
					// ADSI-form target and the NetBIOS name, so submitting again adds no
					// duplicate. The new row sets Enabled, ScanNow and all seven day flags to 1.
					if (Database.ExecuteDataset(checkUserSchedule, searchUserScheduled).Rows.Count == 0)
					{
						string query5 = "INSERT INTO tsysUserSchedule(Servername,Scantarget,Netbiosdomain,Enabled,ScanNow, Day1, Day2, Day3, Day4, Day5, Day6, Day7) VALUES(@server,@target,@netbios,1,1,1,1,1,1,1,1,1)";
						
						IDbDataParameter[] parameters = { Database.NewDBParameter("@server", ServerName), Database.NewDBParameter("@target", General.ConvertDNSToADSI(DNSDomainName)), Database.NewDBParameter("@netbios", NetbiosName) };
						Database.ExecuteDataset(query5, parameters);
                        // The tsysupdate stamp for DomainUserScanning is set only when a schedule
                        // row was actually inserted.
                        Database.ExecuteDataset("UPDATE tsysupdate SET DomainUserScanning=getdate() WHERE Config=1");
					}
			    }
		    } if (scanDomain) {
			    if (IsDomain) {
				    try {
					    // If this insert throws, the error is discarded, but the activescanning
					    // update below still runs because it sits outside the try block.
					    string query = "INSERT INTO tsysASDomains(Servername,Domainname,Netbiosname) VALUES(@q1,@q2,@q3)";

                        IDbDataParameter[] parameters = { Database.NewDBParameter("@q1", ServerName), Database.NewDBParameter("@q2", DNSDomainName), Database.NewDBParameter("@q3", NetbiosName) };
                        Database.ExecuteDataset(query, parameters);
                        Database.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");
				    }
				    catch {
				    }
				    string query2 = "UPDATE tsysASServers SET activescanning=1 WHERE Servername=@p1";
                    IDbDataParameter[] parameters2 = { Database.NewDBParameter("@p1", ServerName) };
                    // This runs outside any try block, so a failure here propagates out of Load.
                    Database.ExecuteNonQuery(query2, parameters2);
                    Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
			    }
		    }
		    // Workgroup branch: NetbiosName is used as the workgroup name.
		    if (scanDomain && !IsDomain) {
			    try {
				    string query3 = "INSERT INTO tsysASWorkgroups(Servername, Workgroup) VALUES(@q1,@q2)";
                    IDbDataParameter[] parameters = { Database.NewDBParameter("@q1", ServerName), Database.NewDBParameter("@q2", NetbiosName) };
                    Database.ExecuteDataset(query3, parameters);
                    Database.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");
                    string query5 = "UPDATE tsysASServers SET workgroupscanning=1 WHERE Servername=@p1";
                    IDbDataParameter[] parameters2 = { Database.NewDBParameter("@p1", ServerName) };
                    Database.ExecuteNonQuery(query5, parameters2);
                    Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
			    }
			    catch {
			    }
			    // workgroupscanning is set again after the try block, so the flag is applied even
			    // when the insert above throws.
			    string query2 = "UPDATE tsysASServers SET workgroupscanning=1 WHERE Servername=@p1";
                IDbDataParameter[] parameters3 = { Database.NewDBParameter("@p1", ServerName) };
                Database.ExecuteNonQuery(query2, parameters3);
                Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
		    }

		    if (scanIpRange) {
			    try {
				    // Stores the range on the server row and sets all seven DayNrep flags, even
				    // when the posted fields are empty.
				    string query4 = "UPDATE tsysASServers SET StartIP=@q2, EndIP=@q3, Day1rep=1, Day2rep=1, Day3rep=1, Day4rep=1, Day5rep=1, Day6rep=1, Day7rep=1 WHERE Servername=@q1";
                    IDbDataParameter[] parameters = { Database.NewDBParameter("@q1", ServerName), Database.NewDBParameter("@q2", ipStart), Database.NewDBParameter("@q3", ipEnd) };
                    Database.ExecuteDataset(query4, parameters);
                    Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
			    }
			    catch {
			    }
			    // A range row is inserted only when both ends differ from "". The new row is
			    // enabled every day at the 12:00 time value (date part 1900-01-01) with ScanNow=1.
			    if (ipStart != "" && ipEnd != "") {
				    try {
					    string query3 = "INSERT INTO tsysIPScanRanges(Servername,Ipstart,Ipend,Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,ScanNow) \r\n                                            VALUES(@q1,@q2,@q3,1,1,1,1,1,1,1,1,'1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000',1)";
                        IDbDataParameter[] parameters = { Database.NewDBParameter("@q1", ServerName), Database.NewDBParameter("@q2", ipStart), Database.NewDBParameter("@q3", ipEnd) };
						Database.ExecuteDataset(query3, parameters);

                        Database.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
				    }
				    catch {
				    }
			    }
			    // IPscannow is set whenever IP scanning is checked, whether or not a range row was
			    // inserted.
			    string query5 = "UPDATE tsysASServers SET IPscannow=1 WHERE Servername=@q1";
				IDbDataParameter[] parameters2 = { Database.NewDBParameter("@q1", ServerName) };
			    Database.ExecuteDataset(query5, parameters2);
                Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
		    }

		    Database.ExecuteDataset("UPDATE TsysConfig SET updatecheck=1");
		    Database.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");

		    // This update has no WHERE clause, so the Credentials column is stamped on every
		    // tsysupdate row.
		    Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate()");
            // enableWarranty is always true here, so warranty scanning is switched on, and
            // IPscannow is set to 1 whether or not IP scanning was checked.
            string query6 = "UPDATE tsysASServers SET IPscannow=1, enableWarrantyScanning=@war WHERE Servername=@q1";
            IDbDataParameter[] warrantyParameters = { Database.NewDBParameter("@q1", ServerName), Database.NewDBParameter("@war", enableWarranty) };
            Database.ExecuteDataset(query6, warrantyParameters);
            Database.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
		    
			
			//make sure dateformat is correct format
			var dateFormat = context.Request["dateformat"];
			// Maps the radio values back to format strings. Any other value, including null when
			// the field is absent, is stored unchanged.
			switch(dateFormat){
				case "1": dateFormat = "dd/MM/yyyy"; break;
				case "2": dateFormat = "MM/dd/yyyy"; break;
				case "3": dateFormat = "yyyy-MM-dd"; break;
                default: break;
			}
            // The object returned by User.Current() is changed, written to tsysWebUsers by PageID,
            // stored in Session["Webuser"] and placed in the cached WebUsers dictionary under this
            // session ID, so all three hold the new format.
            var currentUser = User.Current();
            currentUser.DateFormat = dateFormat;
            var dateFormatQuery = "UPDATE tsysWebUsers SET DateFormat=@format WHERE PageID=@pid";
            IDbDataParameter[] dateFormatParameters = { Database.NewDBParameter("@format", dateFormat), Database.NewDBParameter("@pid", currentUser.PageID) };
            Database.ExecuteNonQuery(dateFormatQuery, dateFormatParameters);
            context.Session["Webuser"] = currentUser;
            ((System.Collections.Generic.Dictionary<string, WebUser>)Controllers.CacheController.GetFromCache(Enums.CacheItem.WebUsers))[context.Session.SessionID] = currentUser;
            
		    // Clearing Firstrun means the next initial request no longer registers the
		    // update-check script.
		    Database.ExecuteDataset("UPDATE TsysConfig SET Firstrun=0");
		    

		    User.Current().SessionObjects["updatecheck"] = "";
            // The session's updatecheck entry is cleared above, and in SQL Server getdate()-10
            // subtracts ten days, so LastUpdateCheck is set ten days in the past.
            Database.ExecuteDataset("UPDATE tsysconfig SET LastUpdateCheck=getdate()-10");
            Database.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");


	    }

    }

}
