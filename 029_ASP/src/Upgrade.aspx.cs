/*
 * Records update checks and serves an HTML fragment that compares installed and available
 * versions. Page_Load checks site access first. For action=lastupdatecheck, it stamps the current
 * time into tsysconfig and tsysupdate. Render writes output only for action=upgrade, building
 * table rows from the query values w, nw and ns and the JSON list in s. Because base.Render is
 * never called, no other page markup is emitted.
 */
using System;
using GARTATRO;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;

public class Upgrade : GARTATRO.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    public Upgrade()
    {
        // Set in the constructor, so the very large timeout covers the whole request, including
        // Render.
        Server.ScriptTimeout = 30000000;
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        // Turns on request validation for the values read from Request later in Page_Load and
        // Render.
        Request.ValidateInput();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        if (Request["action"] == "lastupdatecheck")
        {
            DB.ExecuteNonQuery("update tsysconfig set LastUpdateCheck = getdate()");
            DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
        }    
    }

    protected override void Render(HtmlTextWriter writer)
    {
        if (Request["action"] == "upgrade")
        { 
            writer.Write(@"

  <style>
    
  .paddingTable td, .paddingTable th
  {
      padding-left: 5px;
  }
  </style>
<strong><img src=""");
            writer.Write(General.PathPrefix());
            writer.Write("images/");

            // Dots and commas are stripped before parsing, so 1.2.3 becomes 123 and 1.10.0 becomes
            // 1100. The two strings are compared as these integers, and an extra n is emitted
            // ahead of ok.png when nw is the larger.
            if (int.Parse(Request["nw"].Replace(".", "").Replace(",", "")) > int.Parse(Request["w"].Replace(".", "").Replace(",", "")))
            {
                Response.Write("n");
            } 
            writer.Write(@"ok.png""/></td>
            <td>" + HttpUtility.HtmlEncode(Request["w"]) + @"</td>
            <td>" + HttpUtility.HtmlEncode(Request["nw"]) + @"<strong>
            </td>
        </tr>
        
        ");

            string s = Request["s"];
            
            // s must be a JSON array of objects with string values, each carrying Version and
            // ServerName keys. Entry 0 is rendered under the Service label.
            var serverstatus = JsonConvert.DeserializeObject<List<Dictionary<string,string>>>(s);
            writer.Write(@"
        <tr>
            <td><strong>Service:&nbsp;</strong></td>
            <td><img src=""" + General.PathPrefix() + "images/");

            // A positive comparison of ns against this server's version produces the same n prefix
            // as the check above.
            if (General.CompareVersions(Request["ns"], serverstatus[0]["Version"]) > 0)
            {
                Response.Write("n");
            } 
            writer.Write(@"ok.png""/></td>
            <td>" + HttpUtility.HtmlEncode(serverstatus[0]["ServerName"]) + @"</td>
            <td>" + HttpUtility.HtmlEncode(serverstatus[0]["Version"]) + @"</td>
            <td>" + HttpUtility.HtmlEncode(Request["ns"]) + @"</td>
        </tr>
        ");
            
            // The remaining servers start at index 1. Each gets a row with an empty first cell, so
            // it lines up under the Service row.
            for (int i = 1; i < serverstatus.Count; i++)
            {
                writer.Write(@"
                <tr>
                    <td></td>
                    <td><img src=""" + General.PathPrefix() + "images/");

                if (General.CompareVersions(Request["ns"], serverstatus[i]["Version"]) > 0)
                {
                    Response.Write("n");
                } 

                writer.Write(@"ok.png""/></td>
                    <td>" + HttpUtility.HtmlEncode(serverstatus[i]["ServerName"]) + @"</td>
                    <td>" + HttpUtility.HtmlEncode(serverstatus[i]["Version"]) + @"</td>
                    <td>" + HttpUtility.HtmlEncode(Request["ns"]) + @"</td>
                </tr>
        ");
            }
        }
    }
}
