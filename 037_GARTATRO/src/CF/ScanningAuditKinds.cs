namespace GARTATRO
{
    /// <summary>
    /// Audit entries of the scanning configuration; AuditLog stores the value as the action type
    /// (1 altered, 2 added, 3 deleted).
    /// </summary>
    public enum ActivityType
    {
        EDIT = 1,
        /// <summary>A scanning server setting was added.</summary>
        SERVER = 2,
        DELETE = 3
    }

    /// <summary>Audit entries of a scanning server's targets, added from the scanning targets page.</summary>
    public enum AuditSystem
    {
        Scanningservers = 2
    }
}
