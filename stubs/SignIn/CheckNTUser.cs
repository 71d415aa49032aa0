// Stand-in for the Windows account sign-in service: Windows logon, the computer's domain and local
// accounts, an account's groups and its directory entry. It checks names and passwords against the
// accounts in its own settings file (stubs/SignIn/accounts.json), which the appSettings key
// "SignInAccounts" names (a path, relative to the site's root). No directory or other machine is
// contacted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web;
using GARTATRO.WS.Exclude;
using Newtonsoft.Json.Linq;

/// <summary>
/// Checks Windows accounts against the settings file. An account whose domain is "." is a local
/// account of this computer.
/// </summary>
public static class CheckNTUser
{
    /// <summary>The domain the computer is joined to ("domain" in the file); empty in a workgroup.</summary>
    public static string ComputerDomain
    {
        get { return (string)Settings()["domain"] ?? ""; }
    }

    /// <summary>
    /// Logs user on to domain (server is the domain controller to ask, unused here). Emsg is "0"
    /// when the name and password are right; otherwise "3", with the reason in AddedRows[0][0].
    /// </summary>
    public static JsReturnObject Check(string user, string password, string domain, string server)
    {
        JsReturnObject result = new JsReturnObject();
        if (Find(user, password, domain) != null)
        {
            result.Emsg = "0";
        }
        else
        {
            result.Error = true;
            result.Emsg = "3";
            result.AddedRows.Add(new[] { "Unknown user name or bad password." });
        }
        return result;
    }

    /// <summary>The groups of the account, read with its own credentials; none when they are wrong.</summary>
    public static ArrayList GetUserGroups(string user, string password, string domain)
    {
        ArrayList groups = new ArrayList();
        JToken account = Find(user, password, domain);
        if (account != null && account["groups"] != null)
        {
            foreach (JToken group in account["groups"])
            {
                groups.Add((string)group);
            }
        }
        return groups;
    }

    /// <summary>
    /// The directory entry of an account: its name, domain, displayname, email and description
    /// (those the file gives), without the password; null when there is no such account.
    /// </summary>
    public static Dictionary<string, string> GetUser(string user, string domain)
    {
        JToken account = Find(user, domain);
        if (account == null)
        {
            return null;
        }
        Dictionary<string, string> entry = new Dictionary<string, string>();
        foreach (string key in new[] { "name", "domain", "displayname", "email", "description" })
        {
            entry[key] = (string)account[key] ?? "";
        }
        return entry;
    }

    /// <summary>
    /// The local accounts of this computer, as Windows lists them: Name, and Domain (the
    /// computer's name, which sign-in gives local accounts).
    /// </summary>
    public static DataTable LocalAccounts()
    {
        DataTable accounts = new DataTable();
        accounts.Columns.Add("Name");
        accounts.Columns.Add("Domain");
        foreach (JToken account in Settings()["accounts"] ?? new JArray())
        {
            if (((string)account["domain"] ?? ".") == ".")
            {
                accounts.Rows.Add((string)account["name"], Environment.MachineName);
            }
        }
        return accounts;
    }

    private static JToken Find(string user, string password, string domain)
    {
        JToken account = password == null ? null : Find(user, domain);
        return account != null && (string)account["password"] == password ? account : null;
    }

    private static JToken Find(string user, string domain)
    {
        if (user == null || domain == null)
        {
            return null;
        }
        JArray accounts = Settings()["accounts"] as JArray;
        if (accounts == null)
        {
            return null;
        }
        foreach (JToken account in accounts)
        {
            string accountDomain = (string)account["domain"] ?? ".";
            bool sameDomain = accountDomain == "." ? domain == "." || string.Equals(domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                : string.Equals(domain, accountDomain, StringComparison.OrdinalIgnoreCase);
            if (sameDomain && string.Equals((string)account["name"], user, StringComparison.OrdinalIgnoreCase))
            {
                return account;
            }
        }
        return null;
    }

    private static JObject Settings()
    {
        string path = ConfigurationManager.AppSettings["SignInAccounts"];
        if (string.IsNullOrEmpty(path))
        {
            return new JObject();
        }
        if (!Path.IsPathRooted(path) && HttpRuntime.AppDomainAppPath != null)
        {
            path = Path.Combine(HttpRuntime.AppDomainAppPath, path);
        }
        return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
    }
}
