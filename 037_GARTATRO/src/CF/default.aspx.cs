/*
 * Fills the default page's license, service-version and agent-license values from the session's
 * WebUser and from the database. When session key "gogo" is present, it sends a single license
 * validation request and then removes the key. It then spreads the count of active agents over the
 * licensed agent rows. The first active agent counts against the standard license, and each
 * remaining agent takes one unit of agentlicensequantity.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Data;
using System.Net;
using System.Web.UI;
using System.Web;
using GARTATRO;

using GARTATRO.CF;

using LS.Exceptions;
using GARTATRO.Enums;





namespace GARTATRO.CF
{
    public static class Default
    {
          public static void Load(ref bool FreeOrTrial, ref DataTable dsservices, ref string licenseEdition, ref LicenseStatus licenseStatus, ref string serviceversion, ref string validuntil, ref string webversion, ref bool updates, ref DataTable agentlicenses, ref DataTable standardlicense, ref bool standardused, ref DataTable apikeys, ref int activeagents, ref bool agenttrial, ref string agenttrialvalidto, ref int trialleft)
        {
            HttpContext current = HttpContext.Current;

            WebUser user = (WebUser)current.Session["Webuser"];
          
            licenseEdition = user.License.Edition.ToString();
            validuntil = user.License.Validto.ToString(user.DateFormat);
            licenseStatus = user.License.Status;
            FreeOrTrial = user.License.FreeOrTrial;

            dsservices = Database.ExecuteDataset("select servername, version from tsysasservers ORDER BY Servername");
            // Needs at least one row in tsysasservers; the alphabetically first server's version
            // is reported.
            serviceversion = dsservices.Rows[0]["version"].ToString();
            updates = (bool)Database.ExecuteScalar("SELECT UpdateCheck FROM TsysConfig WHERE Config='LSW'");
            webversion = current.Application["webversion"].ToString();

            agenttrial = User.Current().License.AgentTrial;
            agenttrialvalidto = user.License.AgentTrialValidTo.ToString(user.DateFormat);
            // The cast truncates the days before adding one: 2.3 days left gives 3, 0.5 gives 1,
            // -0.5 gives 1 and -1.5 gives 0.
            trialleft = (int)user.License.AgentTrialValidTo.Subtract(System.DateTime.Now).TotalDays + 1;

            if (current.Session["gogo"] != null)
            {
                // A value of "1" means no agent id; any other value is sent as the agent id.
                Validatestart(current.Session["gogo"].ToString() == "1" ? "" : current.Session["gogo"].ToString());
                current.Session.Remove("gogo");
            }

            // Working on a copy keeps the added "assigned" column out of the license's own table.
            agentlicenses = User.Current().License.LicensedAgentsData.Copy();

            agentlicenses.Columns.Add("assigned");
            int taskcounter;
            int y = 0;
            taskcounter = int.Parse(Database.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE (active = 1) AND htblagents.userid > 0").ToString());

            activeagents = taskcounter;
            // The standard license absorbs one active agent; e.g. 4 active agents set standardused
            // and leave 3 for the rows below.
            if (taskcounter > 0)
            {
                standardused = true;
                taskcounter--;
            }
            else
            {
                standardused = false;
            }
            // Rows are filled in order, one agent per unit of quantity. With 3 agents left and
            // quantities 2, 5 and 1, the first two rows get "yes" and the third gets "Not in use".
            // A row is marked "Not in use" only when its first unit is unassigned, and a quantity
            // of 0 leaves it empty.
            foreach (DataRow r in agentlicenses.Rows)
            {
                for (int i = 0; i < int.Parse(r["agentlicensequantity"].ToString()); i++)
                {
                    if (y < taskcounter)
                    {
                        r["assigned"] = "yes";
                        y++;
                    }
                    else
                    {
                        if (i == 0)
                        {
                            r["assigned"] = "<span style=\"color: blue;\">Not in use</span>";
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Uses the order reference, or Validto as yyyyMMdd when that is empty, together with asset
        /// state, web version and the URL-decoded orderer. The response is not read, and any
        /// failure is logged rather than rethrown.
        /// </summary>
        static void Validatestart(string agentid)
        {
            License user = User.Current().License;
            string orderref = user.OrderReference;
            if (user.OrderReference == "")
            {
                orderref = user.Validto.ToString("yyyyMMdd");
            }

            try
            {
                WebRequest myHttpWebRequest = WebRequest.Create("https://update.vendor.example/validatelicense.aspx?assetstate=" + User.Current().AssetState + "&id=" + orderref + "&ver=" + General.GetWebversion(false) + "&lic=" + HttpUtility.UrlDecode(user.Orderedby) + (agentid != "" ? "&agentid=" + agentid : ""));

                WebResponse webresponse = myHttpWebRequest.GetResponse();


            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
            }

        }
    }


}
