using System;
using System.Data;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;

/// <summary>
/// Code-behind of the helpdesk e-mail settings (configuration/HelpdeskEmail/Default.aspx): mail
/// accounts, the helpdesk mail server, incoming filters, dispatching rules, automatic closing and
/// the outgoing templates. The generated page writes them from these fields; the popups and the
/// changes go through HelpdeskEmailActions.aspx.
/// </summary>
public class configuration_HelpdeskEmail_Default : NoViewStatePage
{
    /// <summary>The htblemailsetup row.</summary>
    protected DataRow DsSetup;
    /// <summary>The accounts; password is "" unless a stored password was encrypted under another key.</summary>
    protected DataTable DsEmailAccounts;
    /// <summary>True when an account's passwords were encrypted under another key.</summary>
    protected bool hasherror;
    /// <summary>The scanning servers; mailserver marks the one that handles the helpdesk mail.</summary>
    protected DataTable scanservers;
    /// <summary>The filters, ordered by type (1 subject, 2 attachment, 3 content, 4 sender).</summary>
    protected DataTable DsFilters;
    protected DataTable DsRules;
    protected DataTable DsAutomaticClose;
    protected DataTable DsTemplates;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.EditConfiguration);
        int? hash = ((CredentialEncryption)Application["CredentialEncryption"]).credentialEncryptionHash;

        DsSetup = DB.ExecuteDataset("SELECT TOP 1 * FROM htblemailsetup").Rows[0];
        // The footer's pictures (cid: references) are shown from their stored files, in the form the footer's save reads back.
        DsSetup["footer"] = System.Text.RegularExpressions.Regex.Replace(DsSetup["footer"].ToString(), "src=\"cid:([^\"]*)\"", m => "src=\"../../helpdesk/HelpdeskActions.aspx?action=getfooterattachement&fileuid="
            + DB.ExecuteScalar("SELECT htblfiles.uid FROM htblfiles INNER JOIN htblfooterattachements ON htblfooterattachements.fileid = htblfiles.fileid WHERE htblfooterattachements.contentid = @p1 AND htblfooterattachements.userid IS NULL",
                DB.NewDBParameter("@p1", m.Groups[1].Value)) + "\"");
        DsEmailAccounts = DB.ExecuteDataset("SELECT accountid, displayname, CASE WHEN ISNULL(passwordincoming, '') = '' AND ISNULL(passwordoutgoing, '') = '' OR PasswordKeyHash = @p1 THEN '' ELSE '1' END AS password FROM htblemailaccounts ORDER BY accountid",
            DB.NewDBParameter("@p1", (object)hash ?? DBNull.Value));
        foreach (DataRow account in DsEmailAccounts.Rows)
            hasherror |= account["password"].ToString() != "";

        scanservers = DB.ExecuteDataset("SELECT Servername, mailserver FROM tsysASServers ORDER BY Servername");
        foreach (DataRow server in scanservers.Rows)
            if (server["mailserver"] == DBNull.Value)
                server["mailserver"] = false;

        DsFilters = DB.ExecuteDataset("SELECT filterid, filter, type FROM htblemailfilters ORDER BY type, filterid");
        DsRules = DB.ExecuteDataset("SELECT ruleid, name, description, enabled, stopdispatching FROM htblspecialrules ORDER BY sortorder");

        DsAutomaticClose = DB.ExecuteDataset("SELECT autocloseid, time1, time2, time3, day1, day2, day3, mail1, mail2 FROM htblautomaticclose ORDER BY autocloseid");
        DsAutomaticClose.Columns.Add("states", typeof(string));
        DsAutomaticClose.Columns.Add("types", typeof(string));
        foreach (DataRow row in DsAutomaticClose.Rows)
        {
            IDbDataParameter id = DB.NewDBParameter("@p1", row["autocloseid"]);
            row["states"] = ItemList("div", States("SELECT htblticketstates.statename, htblticketstates.color FROM htblticketstates INNER JOIN htblautomaticcloseticketstates ON htblticketstates.ticketstateid = htblautomaticcloseticketstates.ticketstateid WHERE htblautomaticcloseticketstates.autocloseid = @p1", id));
            row["types"] = ItemList("div", Types("SELECT htbltickettypes.tickettypeid, htbltickettypes.typename, htbltickettypes.icon FROM htbltickettypes INNER JOIN htblautomaticclosetickettypes ON htbltickettypes.tickettypeid = htblautomaticclosetickettypes.tickettypeid WHERE htblautomaticclosetickettypes.autocloseid = @p1", id));
        }

        DsTemplates = DB.ExecuteDataset("SELECT templateid, name, replytype, addnotehistory, enabled FROM htblemailtemplates WHERE outgoing = 1 ORDER BY templateid");
        DsTemplates.Columns.Add("states", typeof(string));
        DsTemplates.Columns.Add("types", typeof(string));
        DsTemplates.Columns.Add("priorities", typeof(string));
        foreach (DataRow row in DsTemplates.Rows)
        {
            IDbDataParameter id = DB.NewDBParameter("@p1", row["templateid"]);
            row["states"] = ItemList("span", States("SELECT htblticketstates.statename, htblticketstates.color FROM htblticketstates INNER JOIN htblemailtemplatesticketstates ON htblticketstates.ticketstateid = htblemailtemplatesticketstates.ticketstateid WHERE htblemailtemplatesticketstates.templateid = @p1", id));
            row["types"] = ItemList("span", Types("SELECT htbltickettypes.tickettypeid, htbltickettypes.typename, htbltickettypes.icon FROM htbltickettypes INNER JOIN htblemailtemplatestickettypes ON htbltickettypes.tickettypeid = htblemailtemplatestickettypes.tickettypeid WHERE htblemailtemplatestickettypes.templateid = @p1", id));
            row["priorities"] = ItemList("span", States("SELECT htblpriorities.name AS statename, htblpriorities.color FROM htblpriorities INNER JOIN htblemailtemplatespriorities ON htblemailtemplatespriorities.priority = htblpriorities.priority WHERE htblemailtemplatespriorities.templateid = @p1", id));
        }
    }

    /// <summary>Names (statename) and their style (the colour) of the linked states or priorities.</summary>
    private static string[][] States(string sql, IDbDataParameter id)
    {
        DataTable dt = DB.ExecuteDataset(sql, id);
        string[][] items = new string[dt.Rows.Count][];
        for (int i = 0; i < items.Length; i++)
            items[i] = new[] { dt.Rows[i]["statename"].ToString(), "color: " + dt.Rows[i]["color"] + ";" };
        return items;
    }

    /// <summary>Names and style (icon and colour) of the linked ticket types.</summary>
    private static string[][] Types(string sql, IDbDataParameter id)
    {
        DataTable dt = DB.ExecuteDataset(sql, id);
        string[][] items = new string[dt.Rows.Count][];
        for (int i = 0; i < items.Length; i++)
            items[i] = new[] { dt.Rows[i]["typename"].ToString(), "background: url('" + General.PathPrefix() + "helpdesk/icons/" + dt.Rows[i]["icon"] + "') 0px 0px no-repeat; padding-left: 18px; color: "
                + CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Color, dt.Rows[i]["tickettypeid"].ToString(), null) + ";" };
        return items;
    }

    /// <summary>
    /// The cell of a linked list as HelpdeskEmailActions writes it for a new row: all names in the
    /// title, the first three coloured in tag elements, then ", ...".
    /// </summary>
    private static string ItemList(string tag, string[][] items)
    {
        string title = "";
        string html = "";
        for (int i = 0; i < items.Length; i++)
        {
            title += (i > 0 ? ", " : "") + items[i][0];
            if (i == 3)
                html += "<" + tag + ">, ...</" + tag + ">";
            else if (i < 3)
                html += (i > 0 ? "<" + tag + ">, </" + tag + ">" : "") + "<" + tag + "><" + tag + " style=\"" + items[i][1] + "\">" + items[i][0] + "</" + tag + "></" + tag + ">";
        }
        return "<div title=\"" + title + "\">" + html + "</div>";
    }
}
