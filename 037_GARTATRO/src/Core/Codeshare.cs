namespace GARTATRO
{
    public static class Codeshare
    {
        /// <summary>
        /// Refreshes a scanning server's count of targets waiting in its queue (tsysscanqueue) in
        /// its status row (tblScanqueue.inqueue).
        /// </summary>
        public static void updateinqueuecnt(string servername)
        {
            DB.ExecuteNonQuery("UPDATE tblScanqueue SET inqueue = (SELECT COUNT(*) FROM tsysscanqueue WHERE Servername = @p1) WHERE servername = @p1",
                DB.NewDBParameter("@p1", servername));
        }
    }
}
