using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using GARTATRO;
using GARTATRO.Enums;

/// <summary>
/// Code-behind of the general helpdesk settings (configuration/HelpdeskSetup/Default.aspx). The
/// generated page writes the settings straight from these fields; the popups and the saving are
/// in HelpdeskSetupActions.aspx.
/// </summary>
public partial class configuration_HelpdeskSetup_Default : NoViewStatePage
{
    /// <summary>The joined htblsetup and htblemailsetup row.</summary>
    protected DataRow DsSetup;
    /// <summary>The default zone's business hours (mon, mon2, monnot … sun2, sunnot).</summary>
    protected DataRow businesshours;
    protected DataTable DsAgentExclusions;
    protected DataTable DsOtherExclusions;
    protected DataTable DsShownClientRelations;
    protected DataTable DsSLAs;
    protected DataTable DsEventTypes;
    protected DataTable DsPriorities;
    protected DataTable DsZones;
    protected DataTable DsTicketTypes;
    protected DataTable DsDeadlines;
    protected CultureInfo[] cultureInfo;
    protected ReadOnlyCollection<TimeZoneInfo> timezoneinfo;
    protected List<string> icons;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.Can_Manage_Settings);
        if (Application["businesshours"] == null)
            GARTATRO.WS.HelpdeskSetup.LoadBusinessHours();
        GARTATRO.WS.HelpdeskSetup.Load(ref DsPriorities, ref DsSetup, ref DsAgentExclusions, ref DsOtherExclusions, ref DsZones, ref cultureInfo, ref timezoneinfo, ref DsEventTypes, ref DsTicketTypes, ref DsShownClientRelations, ref DsDeadlines, ref icons, ref DsSLAs, ref businesshours);
    }

    /// <summary>The checked attribute for a stored flag ("True"/"False"), or nothing.</summary>
    protected string ConvertChecked(string value)
    {
        return bool.Parse(value) ? "checked=\"checked\"" : "";
    }
}
