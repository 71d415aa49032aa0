namespace GARTATRO
{
    /// <summary>
    /// The helpdesk's users (htblusers), one row a user, to pick with DB.GetRow:
    /// DB.GetRow&lt;HelpdeskUsers&gt;(HelpdeskUsers.UserID == id).
    /// </summary>
    public class HelpdeskUsers
    {
        public static readonly DBColumn UserID = new DBColumn("htblusers", "userid");
    }
}
