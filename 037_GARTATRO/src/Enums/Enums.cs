/*
 * Declares the program's enums and a few small supporting types, and reads the Description text
 * attached to enum members. Many enums give their members a DescriptionAttribute and add alias
 * members that reuse an earlier member's value, so several names share one number; comparisons,
 * switches and casts see only that number, never the name used in source. DescriptionOf turns a
 * value back into a member name with ToString, looks that name up as a field by reflection and
 * returns the attribute's text, falling back to the name; both GetDescription helpers route
 * through it. LookupTables, IndexPair and the two interfaces hold no logic of their own, and
 * FieldValueReader is the other place that uses reflection, yielding its own public instance field
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// A value type, so assigning or passing an IndexPair copies both numbers, and a changed copy
/// leaves the original untouched; a new or default instance has Row and Column both 0.
/// </summary>
internal struct IndexPair
{
    public int Row;
    public int Column;
}
/// <summary>
/// Holds 61 static string-to-int dictionaries shared by the whole process, with no instance state.
/// None of them is assigned here, so each reads as null until some other code stores a dictionary
/// in it, and touching one before that throws a NullReferenceException.
/// </summary>
internal sealed class LookupTables
{
    /// <summary>
    /// Once assigned, reading a missing key through the indexer throws KeyNotFoundException, while
    /// TryGetValue reports false instead; the same holds for every table below.
    /// </summary>
    internal static Dictionary<string, int> CodeTable01;
    internal static Dictionary<string, int> CodeTable02;
    internal static Dictionary<string, int> CodeTable03;
    internal static Dictionary<string, int> CodeTable04;
    internal static Dictionary<string, int> CodeTable05;
    internal static Dictionary<string, int> CodeTable06;
    internal static Dictionary<string, int> CodeTable07;
    internal static Dictionary<string, int> CodeTable08;
    internal static Dictionary<string, int> CodeTable09;
    internal static Dictionary<string, int> CodeTable10;
    internal static Dictionary<string, int> CodeTable11;
    internal static Dictionary<string, int> CodeTable12;
    internal static Dictionary<string, int> CodeTable13;
    internal static Dictionary<string, int> CodeTable14;
    internal static Dictionary<string, int> CodeTable15;
    internal static Dictionary<string, int> CodeTable16;
    internal static Dictionary<string, int> CodeTable17;
    internal static Dictionary<string, int> CodeTable18;
    internal static Dictionary<string, int> CodeTable19;
    internal static Dictionary<string, int> CodeTable20;
    internal static Dictionary<string, int> CodeTable21;
    internal static Dictionary<string, int> CodeTable22;
    internal static Dictionary<string, int> CodeTable23;
    internal static Dictionary<string, int> CodeTable24;
    internal static Dictionary<string, int> CodeTable25;
    internal static Dictionary<string, int> CodeTable26;
    internal static Dictionary<string, int> CodeTable27;
    internal static Dictionary<string, int> CodeTable28;
    internal static Dictionary<string, int> CodeTable29;
    internal static Dictionary<string, int> CodeTable30;
    internal static Dictionary<string, int> CodeTable31;
    internal static Dictionary<string, int> CodeTable32;
    internal static Dictionary<string, int> CodeTable33;
    internal static Dictionary<string, int> CodeTable34;
    internal static Dictionary<string, int> CodeTable35;
    internal static Dictionary<string, int> CodeTable36;
    internal static Dictionary<string, int> CodeTable37;
    internal static Dictionary<string, int> CodeTable38;
    internal static Dictionary<string, int> CodeTable39;
    internal static Dictionary<string, int> CodeTable40;
    internal static Dictionary<string, int> CodeTable41;
    internal static Dictionary<string, int> CodeTable42;
    internal static Dictionary<string, int> CodeTable43;
    internal static Dictionary<string, int> CodeTable44;
    internal static Dictionary<string, int> CodeTable45;
    internal static Dictionary<string, int> CodeTable46;
    internal static Dictionary<string, int> CodeTable47;
    internal static Dictionary<string, int> CodeTable48;
    internal static Dictionary<string, int> CodeTable49;
    internal static Dictionary<string, int> CodeTable50;
    internal static Dictionary<string, int> CodeTable51;
    internal static Dictionary<string, int> CodeTable52;
    internal static Dictionary<string, int> CodeTable53;
    internal static Dictionary<string, int> CodeTable54;
    internal static Dictionary<string, int> CodeTable55;
    internal static Dictionary<string, int> CodeTable56;
    internal static Dictionary<string, int> CodeTable57;
    internal static Dictionary<string, int> CodeTable58;
    internal static Dictionary<string, int> CodeTable59;
    internal static Dictionary<string, int> CodeTable60;
    internal static Dictionary<string, int> CodeTable61;
}
/// <summary>
/// Gives the values of this class's own public instance fields as a sequence of ResultItem.
/// </summary>
internal sealed class FieldValueReader
{
    public IEnumerable<ResultItem> GetValues()
    {
        // DeclaredOnly limits the search to fields declared on FieldValueReader itself, and
        // Instance with Public skips static and non-public fields. Reflection does not promise any
        // particular field order, so callers should not depend on the sequence order.
        foreach (FieldInfo field in typeof(FieldValueReader).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
        {
            // Runs lazily: nothing is read until the caller enumerates, and each new enumeration
            // reads the fields' current values again. A field holding a value that is not a
            // ResultItem makes this cast throw InvalidCastException partway through the sequence.
            yield return (ResultItem)field.GetValue(this);
        }
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Members have no explicit numbers, so each takes its position from 0: State is 0 and
    /// ShownCustomField is 8. Inserting a member anywhere but the end changes the number of every
    /// member after it.
    /// </summary>
    public enum FilterType
    {
        State,
        Type,
        Priority,
        Team,
        Source,
        Client,
        Agent,
        CustomField,
        ShownCustomField
    }
}
namespace GARTATRO
{
    /// <summary>
    /// Implicit numbering runs from InvalidKey at 0 to NoLicense at 7, and default(LicenseStatus)
    /// is InvalidKey. The aliases add names but no new values, so there are still eight distinct
    /// statuses.
    /// </summary>
    public enum LicenseStatus
    {
        InvalidKey,
        ValidKey,
        ExpiredKey,
        Banned,
        Downgraded,
        Grace,
        InvalidLicense,
        NoLicense,
        /// <summary>
        /// The members below are other names for statuses above and share their value.
        /// </summary>
        Expired = ExpiredKey,
        /// <summary>
        /// Invalid and WrongKey both equal 0, like InvalidKey, so Enum.Parse of any of the three
        /// names gives the same value, and a switch cannot carry case labels for two of them
        /// because they are the same constant.
        /// </summary>
        Invalid = InvalidKey,
        WrongKey = InvalidKey
    }
}
namespace GARTATRO
{
    /// <summary>
    /// Numbered by position from DefaultError at 0 to SSHGlobalCredentials at 15, so an unset
    /// ScanError field reads as DefaultError.
    /// </summary>
    public enum ScanError
    {
        DefaultError,
        AccessDenied,
        RpcUnavailable,
        IPUnresolvable,
        PingFailed,
        WMIServiceDisabled,
        SSHError,
        VmwareError,
        LinuxSoftwareError,
        LinuxTtyRequired,
        LinuxNoSudoRights,
        LinuxNotInstalled,
        LinuxWrongSudoPassword,
        LinuxMacError,
        SSHUndefinedCredentials,
        SSHGlobalCredentials
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Every member has an explicit number, so the order of lines here has no effect on values.
    /// Members ending in _lock take 34 to 53, all others take 0 to 33 and 54 to 62. The Description
    /// texts do not follow one casing or pluralization, for example "HDSource_lock" against
    /// "hdsource" and "hdreport_lock" against "hdreports", so code that compares these texts must
    /// use them exactly as written.
    /// </summary>
    public enum CacheItem
    {
        [Description("clients")]
        Client = 0,
        [Description("tickettypes_lock")]
        TicketTypes_lock = 35,
        [Description("agents")]
        Agent = 1,
        [Description("tickettypes")]
        TicketType = 2,
        [Description("ticketstates_lock")]
        TicketStates_lock = 36,
        [Description("ticketstates")]
        TicketState = 3,
        [Description("teams_lock")]
        Teams_lock = 37,
        [Description("priorities_lock")]
        Priorities_lock = 38,
        [Description("priorities")]
        Priority = 4,
        [Description("teams")]
        Team = 5,
        [Description("eventtypes_lock")]
        Eventtypes_lock = 39,
        [Description("eventtypes")]
        EventType = 6,
        [Description("kbcategories_lock")]
        KBCategories_lock = 40,
        [Description("kbcategories")]
        KBCategory = 7,
        [Description("news_lock")]
        News_lock = 41,
        [Description("news")]
        News = 8,
        [Description("hdcustomfields_lock")]
        HDCustomfields_lock = 42,
        [Description("hdcustomfields")]
        HDCustomField = 9,
        [Description("kbarticles_lock")]
        KBArticles_lock = 43,
        /// <summary>
        /// BaseKbArticles equals KBArticles_lock (43), not KBArticle (10), and so carries the lock
        /// text "kbarticles_lock".
        /// </summary>
        [Description("kbarticles_lock")]
        BaseKbArticles = KBArticles_lock,
        [Description("kbarticles")]
        KBArticle = 10,
        /// <summary>
        /// The lock items are not numbered in the same order as their data items: HDReport_lock
        /// takes 34, the lowest lock number, while HDReport is 11.
        /// </summary>
        [Description("hdreport_lock")]
        HDReport_lock = 34,
        [Description("hdreports")]
        HDReport = 11,
        [Description("hdshortcuts_lock")]
        HDShortcuts_lock = 44,
        [Description("hdshortcuts")]
        HDShortcut = 12,
        [Description("HDSource_lock")]
        HDSource_lock = 53,
        [Description("hdsource")]
        HDSource = 13,
        [Description("Events_lock")]
        Events_lock = 52,
        [Description("events")]
        Event = 14,
        [Description("TerminateThreads_lock")]
        TerminateThreads_lock = 45,
        [Description("ErrorLog_lock")]
        ErrorLog_lock = 46,
        [Description("SessionCounts_lock")]
        SessionCounts_lock = 47,
        /// <summary>
        /// SessionCount is 26 and sits between values 24 and 25 and 27 by number, even though it
        /// appears here beside SessionCounts_lock (47).
        /// </summary>
        [Description("SessionCounts")]
        SessionCount = 26,
        [Description("languages")]
        Languages = 15,
        [Description("templatecategories_lock")]
        TemplateCategories_lock = 48,
        [Description("templatecategories")]
        TemplateCategory = 16,
        [Description("templates_lock")]
        Templates_lock = 49,
        [Description("templates")]
        Template = 17,
        [Description("scanningmenureports_lock")]
        ScanningMenuReports_lock = 50,
        [Description("License")]
        License = 18,
        [Description("Tabs")]
        Tabs = 19,
        [Description("AgentTeams")]
        AgentTeams = 20,
        [Description("TeamMembers")]
        TeamMembers = 21,
        [Description("WebUsers")]
        WebUsers = 22,
        [Description("WebRoles")]
        WebRoles = 23,
        [Description("TerminateThreads")]
        TerminateThreads = 24,
        [Description("refreshThreads")]
        RefreshThreads = 25,
        [Description("ConnectionString")]
        ConnectionString = 27,
        [Description("IsSqlServer")]
        IsSqlServer = 28,
        [Description("SQLVersion")]
        SQLVersion = 29,
        [Description("SQLLogging")]
        SQLLogging = 30,
        [Description("WebVersion")]
        WebVersion = 31,
        [Description("LoginReturn_lock")]
        LoginReturn_lock = 51,
        [Description("LoginReturn")]
        LoginReturn = 32,
        [Description("IISVersion")]
        IISVersion = 33,
        [Description("Sessions")]
        Sessions = 54,
        [Description("SessionSort")]
        SessionSort = 55,
        [Description("ApplicationError")]
        ApplicationError = 56,
        [Description("FixedAssets")]
        FixedAssets = 57,
        [Description("LearnMore")]
        LearnMore = 58,
        [Description("GettingStarted")]
        GettingStarted = 59,
        [Description("ServerType")]
        ServerType = 60,
        [Description("AssetExportSort")]
        AssetExportSort = 61,
        [Description("AuditSessions")]
        AuditSessions = 62,
        /// <summary>
        /// The members below are other names for items above and share their value and text.
        /// </summary>
        [Description("WebUsers")]
        CurrentWebUsers = WebUsers,
        [Description("hdcustomfields")]
        Custom_field = HDCustomField,
        [Description("eventtypes_lock")]
        EventTypes = Eventtypes_lock,
        [Description("hdshortcuts_lock")]
        HDShortcuts = HDShortcuts_lock,
        [Description("hdshortcuts_lock")]
        Shortcuts = HDShortcuts_lock,
        [Description("kbcategories")]
        KbCategories = KBCategory,
        /// <summary>
        /// SiteMap equals Team (5), so its text is "teams".
        /// </summary>
        [Description("teams")]
        SiteMap = Team,
        /// <summary>
        /// Status equals TicketType (2), not TicketState (3), so its text is "tickettypes".
        /// </summary>
        [Description("tickettypes")]
        Status = TicketType,
        [Description("ticketstates")]
        TICKETSTATE = TicketState,
        /// <summary>
        /// TICKETSTATE and ticketState differ only in case; C# names are case-sensitive, so both
        /// are legal members, and both equal TicketState (3).
        /// </summary>
        [Description("ticketstates")]
        ticketState = TicketState,
        [Description("priorities")]
        TICKETPRIORITY = Priority,
        [Description("tickettypes")]
        TICKETTYPE = TicketType,
        [Description("tickettypes")]
        Tickettype = TicketType,
        [Description("tickettypes")]
        ticketType = TicketType,
        /// <summary>
        /// User equals Client, which is 0, so default(CacheItem) is this same value.
        /// </summary>
        [Description("clients")]
        User = Client
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Primary members are numbered by position from Textbox at 0 to MultiSelect at 12, and each
    /// alias below reuses the primary member at its own position, taking that member's text rather
    /// than one matching its own name.
    /// </summary>
    public enum CustomFieldType
    {
        [Description("Textbox")]
        Textbox,
        [Description("Textarea")]
        Textarea,
        [Description("Date")]
        Date,
        [Description("Checkbox")]
        Checkbox,
        [Description("Combobox")]
        Combobox,
        [Description("Radiobuttons")]
        Radiobuttons,
        [Description("Hyperlink")]
        Hyperlink,
        [Description("Currency")]
        Currency,
        [Description("Numeric")]
        Numeric,
        [Description("Time")]
        Time,
        [Description("Color Combobox")]
        ColorCombobox,
        [Description("DateTime")]
        DateTime,
        [Description("Multi Select")]
        MultiSelect,
        /// <summary>
        /// The members below are other names for the types above and share their value and text.
        /// </summary>
        [Description("Textbox")]
        text = Textbox,
        [Description("Textarea")]
        textArea = Textarea,
        /// <summary>
        /// dateTime equals Date (2), not DateTime (11), so DescriptionOf gives "Date" for it;
        /// dateTimeWithTime is the alias that equals 11.
        /// </summary>
        [Description("Date")]
        dateTime = Date,
        [Description("Checkbox")]
        checkbox = Checkbox,
        [Description("Combobox")]
        droplist = Combobox,
        [Description("Radiobuttons")]
        radioButton = Radiobuttons,
        [Description("Hyperlink")]
        megaText = Hyperlink,
        /// <summary>
        /// integer equals Currency (7) and percentage equals Numeric (8), so their texts are
        /// "Currency" and "Numeric".
        /// </summary>
        [Description("Currency")]
        integer = Currency,
        [Description("Numeric")]
        percentage = Numeric,
        [Description("Time")]
        time = Time,
        /// <summary>
        /// priorityDroplist equals ColorCombobox (10), whose text contains a space: "Color
        /// Combobox".
        /// </summary>
        [Description("Color Combobox")]
        priorityDroplist = ColorCombobox,
        [Description("DateTime")]
        dateTimeWithTime = DateTime,
        [Description("Multi Select")]
        multiSelect = MultiSelect
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Numbering starts at 1: Closed 1, Open 2, InProgress 3, AwaitingReply 4. Value 0 has no
    /// member, so default(DefaultState) prints as "0", and DescriptionOf, finding no field named
    /// "0", returns "0".
    /// </summary>
    public enum DefaultState
    {
        [Description("Closed")]
        Closed = 1,
        [Description("Open")]
        Open,
        [Description("In Progress")]
        InProgress,
        [Description("Awaiting Reply")]
        AwaitingReply
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Reminder is 0 and the members count up to AlteredTitle at 12. Dismissed is set to 13, the
    /// same number it would get by position, and NotificationOnly follows at 14.
    /// </summary>
    public enum EventInfoType
    {
        [Description("Reminder")]
        Reminder,
        [Description("Event created")]
        Created,
        [Description("Added to event")]
        AddedToEvent,
        [Description("Date altered")]
        DateAltered,
        [Description("Removed from event")]
        RemovedFromEvent,
        [Description("Event deleted")]
        Deleted,
        [Description("Description altered")]
        AlteredDescription,
        [Description("Reminder altered")]
        AlteredReminder,
        [Description("Event type altered")]
        AlteredType,
        [Description("Altered agent access")]
        AlteredAccess,
        [Description("Altered agents linked to event")]
        AlteredAgents,
        [Description("Altered teams linked to event")]
        AlteredTeams,
        [Description("Title altered")]
        AlteredTitle,
        [Description("Dismissed")]
        Dismissed = 13,
        [Description("Notification only")]
        NotificationOnly,
        /// <summary>
        /// EventDeleted equals Deleted (5) and New equals Reminder (0); each copies its target's
        /// text, so DescriptionOf returns the same text whichever name ToString picks.
        /// </summary>
        [Description("Event deleted")]
        EventDeleted = Deleted,
        [Description("Reminder")]
        New = Reminder
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Eng is 1 and each later member is one higher in source order, ending at Yor with 123. Value
    /// 0 has no name, and reordering or inserting a member renumbers every member after it.
    /// </summary>
    public enum Language
    {
        Eng = 1,
        Sqi,
        Gsw,
        Amh,
        Ara,
        Hye,
        Asm,
        Aze,
        Bak,
        Eus,
        Bel,
        Bng,
        Bsc,
        Bre,
        Bul,
        Cat,
        Zho,
        Cos,
        Hrv,
        Ces,
        Dan,
        Prs,
        Div,
        Nld,
        Afr,
        Est,
        Fao,
        Fil,
        Fin,
        Fra,
        Fry,
        Glg,
        Kat,
        Deu,
        Ell,
        Kal,
        Guj,
        Hau,
        Heb,
        Hin,
        Hun,
        Isl,
        Ibo,
        Ind,
        Iku,
        Gle,
        Xho,
        Zul,
        Ita,
        Jpn,
        Kan,
        Kaz,
        Khm,
        Qut,
        Kin,
        Swa,
        Kok,
        Kor,
        Kir,
        Lao,
        Lav,
        Lit,
        Dsb,
        Ltz,
        Mkd,
        Msa,
        Mym,
        Mlt,
        Mri,
        Arn,
        Mar,
        Moh,
        Mon,
        Nep,
        Nob,
        Nno,
        Oci,
        Ori,
        Pus,
        Fas,
        Pol,
        Por,
        Pan,
        Qub,
        Ron,
        Roh,
        Rus,
        Smn,
        Smj,
        Smf,
        Sms,
        Sma,
        San,
        Gla,
        Srn,
        Nso,
        Tsn,
        Sin,
        Slk,
        Slv,
        Spa,
        Swe,
        Syr,
        Tgk,
        Tzm,
        Tam,
        Tat,
        Tel,
        Tha,
        Bod,
        Tur,
        Tuk,
        Ukr,
        Hsb,
        Urd,
        Uig,
        Uzb,
        Vie,
        Cym,
        Wol,
        Sah,
        Iii,
        Yor
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Numbered from Freeware at 0 to Corporate at 9. The relational operators compare these
    /// numbers, so a check such as value &gt;= LicenseType.Standard holds for every member from
    /// Standard down to Corporate.
    /// </summary>
    public enum LicenseType
    {
        Freeware,
        Trial,
        Standard,
        Professional,
        Premium,
        Consultant,
        Enterprise,
        NetworkSupport,
        Ultimate,
        Corporate
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Daily is 1, through Yearly at 4; 0 is not a member, so an unset Period holds an unnamed
    /// value.
    /// </summary>
    public enum Period
    {
        Daily = 1,
        Weekly,
        Monthly,
        Yearly
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// WebsiteAccess through Deployment take 0 to 17 by position. The enum has no Flags attribute,
    /// and its values are ordinals rather than bits, so combining two with | does not produce a set
    /// of permissions.
    /// </summary>
    public enum Permission
    {
        [Description("Website Access")]
        WebsiteAccess,
        [Description("Access Asset Management")]
        AccessAssetManagement,
        [Description("Access Scanning Targets")]
        AccessScanningTargets,
        [Description("Access Scanning Credentials")]
        AccessScanningCredentials,
        [Description("Access Data Selection")]
        AccessDataSelection,
        /// <summary>
        /// EditConfiguration (5) carries the text "Access Configuration". Many of the aliases below
        /// resolve to it, among them Admin, Administrator, WebAdmin and Configuration, so testing
        /// any of them tests 5.
        /// </summary>
        [Description("Access Configuration")]
        EditConfiguration,
        [Description("Execute Database Scripts")]
        ExecuteDBscripts,
        [Description("Edit Asset Data")]
        EditData,
        [Description("View Basic Actions")]
        BasicActions,
        [Description("View Advanced Actions")]
        AdvancedActions,
        [Description("Wake On Lan")]
        WakeOnLan,
        [Description("Rescan Computers")]
        Rescan,
        [Description("Add Asset Comments")]
        AddComments,
        [Description("Add Asset Docs")]
        AddDocs,
        [Description("Edit Licences")]
        EditLicenses,
        [Description("Edit Reports")]
        EditReports,
        [Description("Alter Global Dashboard Tabs")]
        GlobalTabs,
        [Description("Access Deployment")]
        Deployment,
        /// <summary>
        /// The explicit 18 equals the position this member would take anyway; it pins the value so
        /// that changes above cannot shift it.
        /// </summary>
        [Description("Allow full access to all tickets regardless of team or type")]
        AccessAllTickets = 18,
        [Description("Assign To Self When Creating Ticket")]
        AssignToSelf,
        [Description("Assign Tickets To Other Agents / Unassign Other Agents")]
        AssignOtherAgents,
        [Description("Edit User Notes")]
        EditClientNotes,
        [Description("Edit Other Agent's Notes")]
        EditOtherAgentsNotes,
        [Description("Create Internal Notes")]
        CreateInternalNotes,
        [Description("Make Public Notes")]
        CreatePublicNotes,
        /// <summary>
        /// Jumps to 26 after CreatePublicNotes at 24, so 25 has no member; (Permission)25 is still
        /// a valid value, prints as "25" and has no Description.
        /// </summary>
        [Description("Alter Knowledgebase Articles")]
        AlterKnowledgebaseArticles = 26,
        [Description("Access Calendar")]
        AccessCalendar,
        [Description("Alter Calendar Events")]
        AlterEvents,
        [Description("Perform Ticket Actions")]
        PerformTicketActions,
        [Description("Alter State")]
        AlterStates,
        [Description("Alter Other Agent's Ticket State")]
        AlterOtherAgentsStates,
        [Description("Alter Priority")]
        AlterPriority,
        [Description("Alter Type")]
        AlterType,
        [Description("Alter Teams")]
        AlterTeams,
        [Description("Alter SLA")]
        AlterSla,
        [Description("Merge Tickets")]
        MergeTickets,
        [Description("Alter User")]
        AlterClient,
        [Description("Alter Follow Up")]
        AlterFollowUp,
        [Description("Alter Subscribers")]
        AlterSubscribers,
        [Description("Duplicate Ticket")]
        DupliclateTicket,
        [Description("Ignore Tickets")]
        SetSpam,
        [Description("Set Personal")]
        SetPersonal,
        /// <summary>
        /// The explicit 43 and the 47 further down repeat their positional numbers, so the members
        /// from ViewLicenseKeys (44) to HideCustomHeader (50) keep their counts.
        /// </summary>
        [Description("View Reports Containing Helpdesk Tables")]
        ViewHelpdeskReports = 43,
        [Description("View License Keys")]
        ViewLicenseKeys,
        [Description("Delete Tickets")]
        DeleteTickets,
        [Description("Edit ticket description/subject")]
        EditTicketDescription,
        [Description("Access Uptime Information")]
        AccessUptimeInformation = 47,
        [Description("Delete attachments")]
        DeleteAttachments,
        [Description("Edit templates")]
        EditTemplates,
        [Description("Hide Custom Header")]
        HideCustomHeader,
        /// <summary>
        /// The members below are other names for permissions above and share their value and text.
        /// </summary>
        [Description("Access Configuration")]
        AccessConfigurationPage = EditConfiguration,
        [Description("Access Configuration")]
        AddHelpdeskUsers = EditConfiguration,
        [Description("Perform Ticket Actions")]
        AddTicket = PerformTicketActions,
        [Description("Access Configuration")]
        AddUser = EditConfiguration,
        [Description("Access Configuration")]
        Admin = EditConfiguration,
        [Description("Access Configuration")]
        Administration = EditConfiguration,
        [Description("Access Configuration")]
        Administrator = EditConfiguration,
        /// <summary>
        /// All equals WebsiteAccess, which is 0. It is not a union of the other permissions, and it
        /// is also the value of default(Permission).
        /// </summary>
        [Description("Website Access")]
        All = WebsiteAccess,
        [Description("Alter SLA")]
        AllowToChangeSLAofTickets = AlterSla,
        [Description("Alter Other Agent's Ticket State")]
        AllowToChangeStateOfOtherticketsToSolved = AlterOtherAgentsStates,
        [Description("Alter State")]
        AllowToChangeStateOfTickets = AlterStates,
        [Description("Create Internal Notes")]
        AllowToCreateInternalNotes = CreateInternalNotes,
        [Description("Make Public Notes")]
        AllowToCreatePublicNotes = CreatePublicNotes,
        [Description("Delete attachments")]
        AllowToDeleteAttachments = DeleteAttachments,
        [Description("Edit ticket description/subject")]
        AllowToEditDescription = EditTicketDescription,
        [Description("Edit Other Agent's Notes")]
        AllowToEditNotesOfAgents = EditOtherAgentsNotes,
        [Description("Edit User Notes")]
        AllowToEditNotesOfUsers = EditClientNotes,
        [Description("Alter Subscribers")]
        AllowToEditWatchers = AlterSubscribers,
        [Description("Assign Tickets To Other Agents / Unassign Other Agents")]
        AllowToMoveTicket = AssignOtherAgents,
        [Description("Alter Follow Up")]
        AllowToSetFollowUp = AlterFollowUp,
        [Description("Add Asset Comments")]
        AssetCommentsAdd = AddComments,
        [Description("Access Asset Management")]
        AssetPage = AccessAssetManagement,
        [Description("Access Asset Management")]
        Assets = AccessAssetManagement,
        [Description("Edit Asset Data")]
        AssetsCreateEditDeleteGroups = EditData,
        [Description("Rescan Computers")]
        AssetsRescan = Rescan,
        [Description("Wake On Lan")]
        AssetsWoL = WakeOnLan,
        [Description("Edit Asset Data")]
        Assets_view_edit = EditData,
        [Description("Assign To Self When Creating Ticket")]
        AssignSelf = AssignToSelf,
        [Description("Assign Tickets To Other Agents / Unassign Other Agents")]
        AssignTicket = AssignOtherAgents,
        [Description("Assign Tickets To Other Agents / Unassign Other Agents")]
        AssignTicketsToOtherAgents = AssignOtherAgents,
        [Description("Website Access")]
        CLIENT = WebsiteAccess,
        [Description("Alter Calendar Events")]
        Calendar_CreateEvents = AlterEvents,
        [Description("Alter Calendar Events")]
        Calendar_Edit = AlterEvents,
        [Description("Access Configuration")]
        Can_Manage_Settings = EditConfiguration,
        [Description("Alter State")]
        ChangeTicketStatus = AlterStates,
        [Description("Access Configuration")]
        ConfigGeneral = EditConfiguration,
        [Description("Access Configuration")]
        ConfigureHelpdeskUsers = EditConfiguration,
        [Description("Access Scanning Targets")]
        ConfigureScanning = AccessScanningTargets,
        [Description("Access Deployment")]
        CreateDeployments = Deployment,
        [Description("Alter Calendar Events")]
        CreateEditArchiveCalendarevent = AlterEvents,
        [Description("Access Scanning Credentials")]
        Credentials = AccessScanningCredentials,
        [Description("Access Configuration")]
        Customization = EditConfiguration,
        [Description("Edit Other Agent's Notes")]
        DeleteForeverAllHelpdesknotes = EditOtherAgentsNotes,
        [Description("Perform Ticket Actions")]
        DeleteOwnHelpdesknotes = PerformTicketActions,
        [Description("Access Deployment")]
        DeploymentPackageSharesUpdate = Deployment,
        [Description("Edit Licences")]
        DetectLicenses = EditLicenses,
        [Description("Add Asset Docs")]
        DocumentationAddRemove = AddDocs,
        [Description("Edit Asset Data")]
        Edit = EditData,
        [Description("Edit Asset Data")]
        EditAssets = EditData,
        [Description("Delete attachments")]
        EditDeleteAttachmentsTickets = DeleteAttachments,
        [Description("Access Deployment")]
        EditDeployment = Deployment,
        [Description("Access Configuration")]
        EditHelpdeskUsers = EditConfiguration,
        [Description("Access Scanning Targets")]
        EditScanning = AccessScanningTargets,
        [Description("Alter Subscribers")]
        EditTicketSubscriptions = AlterSubscribers,
        [Description("Perform Ticket Actions")]
        EditTickets = PerformTicketActions,
        [Description("Perform Ticket Actions")]
        Editonfly = PerformTicketActions,
        [Description("Alter Follow Up")]
        FollowupTickets = AlterFollowUp,
        [Description("Access Calendar")]
        GlobalCalender = AccessCalendar,
        [Description("Alter State")]
        HD_CanChangeStatus = AlterStates,
        [Description("Website Access")]
        Helpdesk = WebsiteAccess,
        [Description("Perform Ticket Actions")]
        HelpdeskAgent = PerformTicketActions,
        [Description("Assign Tickets To Other Agents / Unassign Other Agents")]
        Helpdesk_Assigned = AssignOtherAgents,
        [Description("Perform Ticket Actions")]
        Helpdesk_Change = PerformTicketActions,
        [Description("Alter User")]
        Helpdesk_Change_User = AlterClient,
        [Description("Alter User")]
        Helpdesk_ClientUsers = AlterClient,
        [Description("Delete Tickets")]
        Helpdesk_Delete = DeleteTickets,
        [Description("Duplicate Ticket")]
        Helpdesk_Duplicate = DupliclateTicket,
        [Description("Alter Follow Up")]
        Helpdesk_Followup = AlterFollowUp,
        [Description("Ignore Tickets")]
        Helpdesk_Ignore = SetSpam,
        [Description("Merge Tickets")]
        Helpdesk_Merge = MergeTickets,
        [Description("Perform Ticket Actions")]
        Helpdesk_OldTicket = PerformTicketActions,
        [Description("Alter Priority")]
        Helpdesk_Priority = AlterPriority,
        [Description("Assign To Self When Creating Ticket")]
        Helpdesk_Self_Assign = AssignToSelf,
        [Description("Set Personal")]
        Helpdesk_Set_Personal = SetPersonal,
        [Description("Alter SLA")]
        Helpdesk_Set_SLA = AlterSla,
        [Description("Alter Subscribers")]
        Helpdesk_Subscribers = AlterSubscribers,
        [Description("Alter Teams")]
        Helpdesk_Team = AlterTeams,
        [Description("Alter Type")]
        Helpdesk_Type = AlterType,
        [Description("Alter Other Agent's Ticket State")]
        Helpdesk_assignAgentState = AlterOtherAgentsStates,
        [Description("Assign To Self When Creating Ticket")]
        Helpdesk_assignTicketsToSelf = AssignToSelf,
        [Description("Alter Knowledgebase Articles")]
        Knowledgebase_Edit = AlterKnowledgebaseArticles,
        [Description("Access Configuration")]
        LSAdministrator = EditConfiguration,
        [Description("View License Keys")]
        LicenseInformation = ViewLicenseKeys,
        [Description("Edit Asset Data")]
        ManageAssets = EditData,
        [Description("Perform Ticket Actions")]
        ModifyOwnTeamTickets = PerformTicketActions,
        [Description("Alter SLA")]
        ModifyTicketSLAs = AlterSla,
        [Description("Access Deployment")]
        PackagesActionAddDelete = Deployment,
        [Description("Alter Priority")]
        Priority = AlterPriority,
        [Description("Alter Calendar Events")]
        PrivilegedCreate = AlterEvents,
        [Description("Access Calendar")]
        PrivilegedRead = AccessCalendar,
        [Description("Edit Licences")]
        ProductAdd = EditLicenses,
        [Description("Website Access")]
        Read = WebsiteAccess,
        [Description("Alter User")]
        ReadContacts = AlterClient,
        [Description("Edit Other Agent's Notes")]
        ReadWriteAllHelpdeskagents = EditOtherAgentsNotes,
        [Description("Edit User Notes")]
        ReadWriteAllHelpdeskclients = EditClientNotes,
        [Description("View Reports Containing Helpdesk Tables")]
        Reports = ViewHelpdeskReports,
        [Description("Edit Reports")]
        ReportsCreateEditDelete = EditReports,
        [Description("View Reports Containing Helpdesk Tables")]
        ReportsView = ViewHelpdeskReports,
        [Description("Rescan Computers")]
        RescanSingleComputers = Rescan,
        [Description("View Basic Actions")]
        RunQuickreports = BasicActions,
        [Description("Rescan Computers")]
        RunRescans = Rescan,
        [Description("Access Scanning Targets")]
        ScanNetworks = AccessScanningTargets,
        [Description("Access Scanning Targets")]
        Scanning = AccessScanningTargets,
        [Description("Access Scanning Targets")]
        SensitiveWrite = AccessScanningTargets,
        [Description("Alter SLA")]
        ServiceLevelAgreement = AlterSla,
        [Description("Website Access")]
        ShowSummary = WebsiteAccess,
        [Description("Access Configuration")]
        SiteConfiguration = EditConfiguration,
        [Description("Alter State")]
        State = AlterStates,
        [Description("Alter Teams")]
        Team = AlterTeams,
        [Description("Edit templates")]
        Template = EditTemplates,
        [Description("Perform Ticket Actions")]
        TicketHandle = PerformTicketActions,
        [Description("Alter Type")]
        TicketType = AlterType,
        [Description("Perform Ticket Actions")]
        Ticket_Filters = PerformTicketActions,
        [Description("Website Access")]
        Tickets_ViewUserPage = WebsiteAccess,
        [Description("Access Configuration")]
        UploadUserPictures = EditConfiguration,
        [Description("Access Uptime Information")]
        UptimeStats = AccessUptimeInformation,
        [Description("View Advanced Actions")]
        User_run_action = AdvancedActions,
        [Description("Edit Asset Data")]
        User_view_edit = EditData,
        [Description("View Reports Containing Helpdesk Tables")]
        Users_Reports = ViewHelpdeskReports,
        [Description("Allow full access to all tickets regardless of team or type")]
        ViewAllTeams = AccessAllTickets,
        [Description("Allow full access to all tickets regardless of team or type")]
        ViewAllTickets = AccessAllTickets,
        [Description("Access Asset Management")]
        ViewAsset = AccessAssetManagement,
        [Description("Access Asset Management")]
        ViewAssetInfo = AccessAssetManagement,
        [Description("Access Asset Management")]
        ViewAssets = AccessAssetManagement,
        [Description("Perform Ticket Actions")]
        ViewOwnTeamTickets = PerformTicketActions,
        /// <summary>
        /// ViewReports equals AccessAssetManagement (1), not ViewHelpdeskReports (43), so its text
        /// is "Access Asset Management".
        /// </summary>
        [Description("Access Asset Management")]
        ViewReports = AccessAssetManagement,
        [Description("Alter Subscribers")]
        ViewSubscribers = AlterSubscribers,
        [Description("Website Access")]
        ViewUsers = WebsiteAccess,
        [Description("Wake On Lan")]
        WakeOnLAN = WakeOnLan,
        [Description("Wake On Lan")]
        WakeOnLanAssets = WakeOnLan,
        [Description("Access Scanning Targets")]
        ViewScanstatus = AccessScanningTargets,
        [Description("Website Access")]
        WebAccess = WebsiteAccess,
        [Description("Access Configuration")]
        WebAdmin = EditConfiguration,
        [Description("Access Configuration")]
        WebAdministration = EditConfiguration,
        [Description("Access Deployment")]
        deploy_viewsettings = Deployment,
        [Description("Website Access")]
        ViewBookmarksWidget = WebsiteAccess,
        [Description("Website Access")]
        TechDashboard = WebsiteAccess,
        [Description("Access Configuration")]
        Configuration = EditConfiguration,
        /// <summary>
        /// These last seven aliases carry no Description. Whenever ToString names one of them for
        /// its shared value, DescriptionOf finds no attribute on that field and returns the alias
        /// name instead of the primary member's text.
        /// </summary>
        CanEditHelpdeskClients = EditClientNotes,
        CanHaveTicketsAssigned = AssignToSelf,
        CanChangeTicketAgent = AssignOtherAgents,
        CanAddSubscribers = AlterSubscribers,
        CanSetPersonal = SetPersonal,
        AddAndModifyKBArticles = AlterKnowledgebaseArticles,
        Agent = PerformTicketActions
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Sql2008 is the only member, with value 10; any other number, 0 included, is a valid
    /// SqlVersion without a name.
    /// </summary>
    public enum SqlVersion
    {
        [Description("SQL2008")]
        Sql2008 = 10
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Tickets is 0, so it is the default; Ticket is 1 and the rest are negative. Sorted by value,
    /// the order is Dashboard (-4), KnowledgeBase, Summary, Calendar, Tickets, Ticket (1).
    /// </summary>
    public enum TabType
    {
        Ticket = 1,
        Tickets = 0,
        Calendar = -1,
        Summary = -2,
        KnowledgeBase = -3,
        Dashboard = -4
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Numbered by position from ReplacementID at 0 to Description at 14. The aliases reuse only
    /// Color (1), Icon (2), TicketTypes (3), Name (5), UserName (8) and UserDomain (9).
    /// </summary>
    public enum TranslationAttribute
    {
        ReplacementID,
        Color,
        Icon,
        TicketTypes,
        Title,
        Name,
        Email,
        Image,
        UserName,
        UserDomain,
        LabelText,
        UserID,
        Active,
        AgentsMails,
        Description,
        /// <summary>
        /// The members below are other names for attributes above and share their value.
        /// </summary>
        COLOR = Color,
        color = Color,
        NAME = Name,
        name = Name,
        icon = Icon,
        Username = UserName,
        Domain = UserDomain,
        /// <summary>
        /// Departments equals TicketTypes (3), so the two are interchangeable wherever this enum is
        /// compared.
        /// </summary>
        Departments = TicketTypes,
        Icon16 = Icon,
        ForClient = Icon,
        TicketColor = Color,
        /// <summary>
        /// ClientDescription equals Name (5), not Description (14).
        /// </summary>
        ClientDescription = Name
    }
}
namespace GARTATRO.WS
{
    /// <summary>
    /// Each text matches its member name exactly, so DescriptionOf returns the same string ToString
    /// would, for example "Pop3" for Pop3 (1).
    /// </summary>
    public enum ExtraProtocols
    {
        [Description("FTP")]
        FTP,
        [Description("Pop3")]
        Pop3,
        [Description("Nntp")]
        Nntp,
        [Description("Smtp")]
        Smtp,
        [Description("Imap")]
        Imap
    }
}
namespace GARTATRO.WS
{
    /// <summary>
    /// Starting is 1, through Continuing at 7; 0 has no name.
    /// </summary>
    public enum ServerState
    {
        Starting = 1,
        Started,
        Stopping,
        Stopped,
        Pausing,
        Paused,
        Continuing
    }
}
namespace Vereyon.Web
{
    /// <summary>
    /// Url is 0, so an unset check type reads as Url.
    /// </summary>
    public enum HtmlSanitizerCheckType
    {
        Url,
        AllowAttribute
    }
}
namespace Vereyon.Web
{
    /// <summary>
    /// DoNothing is 0, so a field of this type that is never assigned holds DoNothing.
    /// </summary>
    public enum SanitizerOperation
    {
        DoNothing,
        FlattenTag,
        RemoveTag,
        RemoveAttribute
    }
}
/// <summary>
/// Extends IDisposable, so implementations are meant to be released with Dispose or a using block
/// when done.
/// </summary>
internal interface IByteAccessor : IDisposable
{
    /// <summary>
    /// The out parameter obliges every implementation to assign value before returning.
    /// </summary>
    void ReadByte(int index, out byte value);
    /// <summary>
    /// Passing by ref requires the caller to supply an assignable variable rather than a literal,
    /// and any change the implementation makes to value is visible to the caller afterwards.
    /// </summary>
    void WriteByte(int index, ref byte value);
}
/// <summary>
/// Declares two Transform overloads from string to string. A call with one argument binds to the
/// first overload, so an implementation must supply both; the second accepts null for its int?
/// parameter.
/// </summary>
internal interface CredentialCipher
{
    string Transform(string PostValue);
    string Transform(string PostValue, int? ClientLen);
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// A helpdesk agent's role within a team, as stored in htblagentteam.webroleid.
    /// </summary>
    public enum Webroles
    {
        /// <summary>
        /// Both numbers are explicit. A stored 0 or 3 still casts to Webroles without error but
        /// matches neither member.
        /// </summary>
        Agent = 1,
        TeamLeader = 2
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// The helpdesk's names for the custom field types, as CustomFieldType values, so they can be
    /// compared with HDCustomField.Type and used as case labels.
    /// </summary>
    public static class HDCustomFieldType
    {
        /// <summary>
        /// Each constant reuses the CustomFieldType member at the same position, so the helpdesk
        /// name and the CustomFieldType name for one number often differ. Being const, these can
        /// serve as case labels in a switch over CustomFieldType.
        /// </summary>
        public const CustomFieldType Text = CustomFieldType.Textbox;
        public const CustomFieldType Memo = CustomFieldType.Textarea;
        public const CustomFieldType Date = CustomFieldType.Date;
        public const CustomFieldType Yes_or_No = CustomFieldType.Checkbox;
        public const CustomFieldType List = CustomFieldType.Combobox;
        public const CustomFieldType Radiobutton_List = CustomFieldType.Radiobuttons;
        /// <summary>
        /// Date_and_Time equals Hyperlink (6), so a field whose Type is CustomFieldType.Hyperlink
        /// matches this case.
        /// </summary>
        public const CustomFieldType Date_and_Time = CustomFieldType.Hyperlink;
        public const CustomFieldType Time = CustomFieldType.Currency;
        public const CustomFieldType Checked_List = CustomFieldType.Numeric;
        /// <summary>
        /// Time_Range equals CustomFieldType.Time (9), while the Time constant above equals
        /// Currency (7), so HDCustomFieldType.Time and CustomFieldType.Time are not equal.
        /// </summary>
        public const CustomFieldType Time_Range = CustomFieldType.Time;
        public const CustomFieldType Static_List = CustomFieldType.ColorCombobox;
        public const CustomFieldType Date_and_Time_Range = CustomFieldType.DateTime;
        public const CustomFieldType Add_on_List = CustomFieldType.MultiSelect;
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// The reflection lookup lives in DescriptionOf, which takes any Enum, so the same code also
    /// serves EventInfoTypeMethods.
    /// </summary>
    public static class CustomFieldTypeMethods
    {
        /// <summary>
        /// The Description text of a custom field type
        /// </summary>
        public static string GetDescription(CustomFieldType value)
        {
            // Boxes value to Enum and returns its text: ColorCombobox (10) gives "Color Combobox".
            // For an alias such as droplist (4), both names for 4 carry "Combobox", so the result
            // is the same whichever name ToString picks.
            return DescriptionOf(value);
        }

        /// <summary>
        /// The Description text of an enum value, or its name when it has none
        /// </summary>
        internal static string DescriptionOf(Enum value)
        {
            // GetType gives the runtime enum type, and GetField looks up the public static field
            // with the name ToString produced. A value with no name, such as (CustomFieldType)99,
            // gives "99", so field is null. A null argument throws NullReferenceException here,
            // before any lookup.
            FieldInfo field = value.GetType().GetField(value.ToString());
            // Attribute.GetCustomAttribute returns null when the field has no
            // DescriptionAttribute; the null check on field avoids passing null into it for
            // unnamed values.
            DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            // The fallback yields the member name when there is no attribute, for example "Banned"
            // for LicenseStatus.Banned, and the number as text for an unnamed value, for example
            // "15" for (EventInfoType)15.
            return description != null ? description.Description : value.ToString();
        }
    }
}
namespace GARTATRO.Enums
{
    /// <summary>
    /// Delegates to the shared DescriptionOf, so it has the same fallbacks to the member name or
    /// number.
    /// </summary>
    public static class EventInfoTypeMethods
    {
        /// <summary>
        /// The Description text of an event info type
        /// </summary>
        public static string GetDescription(EventInfoType value)
        {
            // AlteredTeams (11) gives "Altered teams linked to event". Dismissed (13) gives
            // "Dismissed" because its name and text match, and an alias such as New (0) gives
            // "Reminder" either way.
            return CustomFieldTypeMethods.DescriptionOf(value);
        }
    }
}
