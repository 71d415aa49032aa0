/*
 * Loads and saves one scanning server's options in its tsysASServers row. Page_Load checks the
 * permission, lists the servers and picks one. On a GET it fills the Checks, Numbers and Texts
 * controls from the columns named by their IDs. On a postback, Save builds one UPDATE from the
 * same arrays, so each of these controls' IDs must match a column name. Save then writes the JSON
 * answer and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Enums;
using GARTATRO.Exceptions;
using GARTATRO.WS.Exclude;

/// <summary>
/// Code-behind of configuration/ServerOptions/Default.aspx: the options of one scanning server
/// (?server=, else the first), kept in its tsysASServers row under the controls' IDs; the default
/// encryption is global (tsysconfig). The page's script posts the form back here with the
/// checksum of chkr; the answer is JSON.
/// </summary>
public class Configuration_DatabaseServer_Default : NoViewStatePage
{
    protected CheckBox MAKEACTIVE, NACOMP, DELCOMP, RMADCOMP, NAADCOMP, RMDICOMP, NADICOMP, REFRADCOMP, RMADUSER, RMDIUSER, REFRADUSERS, DELHIST;
    protected CheckBox KEEPSCANLOGS, DELETESCANLOGS, enableProxy, enableProxyAuth, enableWarrantyScanning, chkscanevwarning, chkscanevinformation, chkscanevsuccess, chkscanevfailure, DefaultEncryption, renamedComputerDetection;
    protected TextBox NACOMPDAYS, DELCOMPDAYS, DELHISTDAYS, DELEVENTDAYS, DELSYSLOGDAYS, DELLOGONINFO, DELUptimeDays, DELDEPLOYMENTLOGDAYS, delconfigurationlogdays, delloginlogdays, KEEPSCANLOGSDAYS;
    protected TextBox proxyName, proxyPort, proxyLogin, proxyPassword, proxyDomain, Listenport, ConcurrentThreads, IPscanThreads, MaxDeploymentThreads;
    protected Literal proxyhash;

    /// <summary>The scanning servers (Servername), by name.</summary>
    public DataTable Servers;

    /// <summary>The server whose options are shown.</summary>
    public string Scanserver = "";

    /// <summary>The options stored per server (DefaultEncryption is saved on its own).</summary>
    private CheckBox[] Checks
    {
        // A new array is built on each access. Adding a checkbox here both loads and saves it, so
        // its ID must be an existing column.
        get { return new[] { MAKEACTIVE, NACOMP, DELCOMP, RMADCOMP, NAADCOMP, RMDICOMP, NADICOMP, REFRADCOMP, RMADUSER, RMDIUSER, REFRADUSERS, DELHIST, KEEPSCANLOGS, DELETESCANLOGS, enableProxy, enableProxyAuth, enableWarrantyScanning, chkscanevwarning, chkscanevinformation, chkscanevsuccess, chkscanevfailure, renamedComputerDetection }; }
    }

    /// <summary>Whole numbers; the port and thread counts may be left empty, which keeps them.</summary>
    private TextBox[] Numbers
    {
        get { return new[] { NACOMPDAYS, DELCOMPDAYS, DELHISTDAYS, DELEVENTDAYS, DELSYSLOGDAYS, DELLOGONINFO, DELUptimeDays, DELDEPLOYMENTLOGDAYS, delconfigurationlogdays, delloginlogdays, KEEPSCANLOGSDAYS, proxyPort, Listenport, ConcurrentThreads, IPscanThreads, MaxDeploymentThreads }; }
    }

    private TextBox[] Texts
    {
        get { return new[] { proxyName, proxyLogin, proxyDomain }; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.Configuration);
        Servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        // With no ?server= the first name in sort order is used. If the table is empty this is "",
        // and the lookup below then finds no row.
        Scanserver = Request["server"] ?? (Servers.Rows.Count > 0 ? Servers.Rows[0]["Servername"].ToString() : "");
        if (IsPostBack)
        {
            Save();
            // Save has already ended the response, so the form is not filled again.
            return;
        }
        DataTable server = DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE Servername = @p1", DB.NewDBParameter("@p1", Scanserver));
        if (server.Rows.Count == 0)
        {
            // Without a matching row the controls keep their markup defaults.
            return;
        }
        DataRow row = server.Rows[0];
        foreach (CheckBox check in Checks)
        {
            check.Checked = Utils.FixDbNull<bool>(row[check.ID]);
        }
        foreach (TextBox box in Numbers)
        {
            box.Text = row[box.ID].ToString();
        }
        foreach (TextBox box in Texts)
        {
            box.Text = row[box.ID].ToString();
        }
        // A password box shows no text: a stored password shows as *****, which saving keeps.
        if (row["proxyPassword"].ToString() != "")
        {
            proxyPassword.Attributes["value"] = "*****";
            // The warning appears only when a key hash is stored and it differs from the website's
            // current one.
            if (row["proxyKeyHash"] != DBNull.Value && (int)row["proxyKeyHash"] != ((CredentialEncryption)Application["CredentialEncryption"]).credentialEncryptionHash)
            {
                proxyhash.Text = "The password was encrypted with another key: enter it again.";
            }
        }
        DefaultEncryption.Checked = Utils.FixDbNull<bool>(DB.ExecuteScalar("SELECT DefaultEncryption FROM tsysconfig"));
    }

    /// <summary>Saves the posted options of the server and answers with JSON.</summary>
    private void Save()
    {
        JsReturnObject result = new JsReturnObject();
        try
        {
            if (!General.ValidChecksum(Request["chksm"], Request["chkr"]))
            {
                throw new CustomException("The form was not sent by this page.");
            }
            // @server is added first, because every later parameter is appended after it as its
            // column is added to the SET list.
            List<IDbDataParameter> parameters = new List<IDbDataParameter> { DB.NewDBParameter("@server", Scanserver) };
            string set = "";
            foreach (CheckBox check in Checks)
            {
                set += ", " + check.ID + " = @" + check.ID;
                parameters.Add(DB.NewDBParameter("@" + check.ID, check.Checked));
            }
            foreach (TextBox box in Numbers)
            {
                // An empty box leaves its column out of the UPDATE, so the stored value stays.
                // Text that int.Parse rejects throws, and the catch below reports it as an error.
                if (box.Text.Trim() != "")
                {
                    set += ", " + box.ID + " = @" + box.ID;
                    parameters.Add(DB.NewDBParameter("@" + box.ID, int.Parse(box.Text)));
                }
            }
            foreach (TextBox box in Texts)
            {
                set += ", " + box.ID + " = @" + box.ID;
                parameters.Add(DB.NewDBParameter("@" + box.ID, box.Text));
            }
            // An empty box or the ***** placeholder keeps the stored password and hash. Only new
            // text is encrypted and stored with the hash of the key that encrypted it.
            if (proxyPassword.Text != "" && proxyPassword.Text != "*****")
            {
                CredentialEncryption encryption = (CredentialEncryption)Application["CredentialEncryption"];
                set += ", proxyPassword = @password, proxyKeyHash = @hash";
                parameters.Add(DB.NewDBParameter("@password", encryption.GetCredentialCipher().Encrypt(proxyPassword.Text)));
                parameters.Add(DB.NewDBParameter("@hash", encryption.credentialEncryptionHash));
            }
            // Substring(2) strips the leading ", " from the first clause. For example, "MAKEACTIVE
            // = @MAKEACTIVE, NACOMP = @NACOMP" becomes the SET list. The Checks list is never
            // empty, so the SET list always has at least one clause.
            DB.ExecuteNonQuery("UPDATE tsysASServers SET " + set.Substring(2) + " WHERE Servername = @server", parameters.ToArray());
            // The default encryption is on the page only when there are several servers.
            if (Servers.Rows.Count > 1)
            {
                DB.ExecuteNonQuery("UPDATE tsysconfig SET DefaultEncryption = @p1", DB.NewDBParameter("@p1", DefaultEncryption.Checked));
            }
            // Sets AsServers in the tsysupdate row where Config = 1 to the current database time.
            DB.ExecuteNonQuery("UPDATE tsysupdate SET AsServers = GETDATE() WHERE Config = 1");
            AuditLog.Write(1, "Altered the server options of '" + Scanserver + "'. (Server options)", GARTATRO.User.Current());
        }
        catch (Exception ex)
        {
            // Because the type is compared exactly, only a plain CustomException skips the log
            // file. Any subclass of it, and any other exception, is logged.
            if (ex.GetType() != typeof(CustomException))
            {
                ErrorLogging.LogToFile(ex, "");
            }
            result.Error = true;
            // The message of the exception becomes the answer's Emsg, shown as it is.
            result.Emsg = ex.Message;
        }
        Response.Write(result.GetJson());
        // Ends the response here, so the page itself never renders after the JSON.
        Response.End();
    }
}
