/*
 * Handles web requests that change per-item refresh intervals stored in TsysWaittime, with the
 * request's "action" value choosing the handler. Each handler looks up the item's cfgname by its
 * CFGCode, updates the row, and writes an audit entry that quotes that name. Each handler then
 * stamps tsysupdate.Waittime with the database's current time for the Config=1 row.
 * Submit_ItemwaitTime replies with JSON, while Chk_ItemwaitTime writes no response body.
 */
using System;
using System.Web;
using System.Web.UI;
using LS.Exceptions;
using GARTATRO.WS.Exclude;
using HtmlAgilityPack;

namespace GARTATRO.CF{
	public static class ItemwaitTimeActions
	{		
		
		public static void Load(Object sender, EventArgs e)
		{
			HttpContext context = HttpContext.Current;
			// Any other or missing action value matches no case, so the request does nothing here.
			switch (context.Request["action"]) {
				case "itemwaittime":
					Submit_ItemwaitTime ();	 
					break;				case "CHKitemwaittime":
					Chk_ItemwaitTime ();	 
					break;
			}
		}

		/// <summary>
		/// Branches are tested in order: a TrackChanges parameter takes precedence over every
		/// enable/disable parameter sent with it.
		/// </summary>
		private static void Chk_ItemwaitTime()
		{
			HttpContext context = HttpContext.Current;
			int idd = int.Parse(context.Request["idd"]);

			if(context.Request["TrackChanges"] != null)
			{
				string nameScannedItem = (string)Database.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd));
				// The old flag is read before the UPDATE so that the audit entry can show the
				// before and after values.
				bool origValue = Convert.ToBoolean(Database.ExecuteScalar("select Trackchanges from TsysWaittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd)));
				int val = int.Parse(context.Request["TrackChanges"]);
				Database.ExecuteNonQuery("UPDATE TsysWaittime SET Trackchanges=@track WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd), Database.NewDBParameter("@track", val));
				AuditLog.LogThis(1,"Altered 'history' checkbox of scanned item: '" + nameScannedItem + "'. (Scanned item interval)", origValue, Convert.ToBoolean(val), User.Current(), "checkbox");
			}
			else if(context.Request["enabled"] == "0") //disable item
			{
				string nameScannedItem = (string)Database.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd));
				// Disabling is stored as Waitdays = -1 rather than as a separate flag.
				Database.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays=@waittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd),Database.NewDBParameter("@waittime", -1));
				AuditLog.LogThis(1,"Altered 'enable' checkbox of scanned item: '" + nameScannedItem + "'. (Scanned item interval)", !Convert.ToBoolean(int.Parse(context.Request["enabled"])), Convert.ToBoolean(int.Parse(context.Request["enabled"])), User.Current(), "checkbox");
			}
			else if(context.Request["waitdays"] != "") //enable item
			{
				string nameScannedItem = (string)Database.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd));
				// A missing waitdays parameter is null, which differs from "", so it also lands
				// here and int.Parse(null) throws.
				Database.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays=@waittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd),Database.NewDBParameter("@waittime", int.Parse(context.Request["waitdays"])));
				// The old value logged is the negation of the new one, e.g. enabled=1 logs false
				// -> true; a non-numeric enabled throws.
				AuditLog.LogThis(1,"Altered 'enable' checkbox of scanned item: '" + nameScannedItem + "'. (Scanned item interval)", !Convert.ToBoolean(int.Parse(context.Request["enabled"])), Convert.ToBoolean(int.Parse(context.Request["enabled"])), User.Current(), "checkbox");
			}
			else
			{
				string nameScannedItem = (string)Database.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd));
				// When waitdays is sent empty, the item is re-enabled with a fixed value of 5
				// days.
				Database.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays=@waittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd), Database.NewDBParameter("@waittime", 5));
				AuditLog.LogThis(1, "Altered 'enable' checkbox of scanned item: '" + nameScannedItem + "'. (Scanned item interval)", !Convert.ToBoolean(int.Parse(context.Request["enabled"])), Convert.ToBoolean(int.Parse(context.Request["enabled"])), User.Current(), "checkbox");
			}
			Database.ExecuteNonQuery("UPDATE tsysupdate SET Waittime=getdate() WHERE Config=1");
		}

		private static void Submit_ItemwaitTime()
		{
			Page cfg = (Page)HttpContext.Current.Handler;
			HttpContext context = HttpContext.Current;

			JsReturnObject js = new JsReturnObject();

			try
			{
				int idd = int.Parse(context.Request["id"]);
				int waittime= int.Parse(context.Request["value"]);

				// A negative value gets status 500 and a message, but the tsysupdate stamp and the
				// JSON write below still run.
				if(waittime<0){
					cfg.Response.StatusCode = 500;
					cfg.Response.Write("this value can't be negative");
				}
				else{
					string nameScannedItem = (string)Database.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd));
					Database.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays=@waittime WHERE CFGCode=@cfgcode", Database.NewDBParameter("@cfgcode", idd),Database.NewDBParameter("@waittime", waittime));
					// On success the client receives the stored value back as the single added
					// row.
					js.AddedRows.Add(new string[] { waittime.ToString() });
					AuditLog.LogThis(1,"Altered 'refresh (x days)' of scanned item: '"+ nameScannedItem + "'. (Scanned item interval)", context.Request["originalvalue"], context.Request["value"], User.Current());
				}
				Database.ExecuteNonQuery("UPDATE tsysupdate SET Waittime=getdate() WHERE Config=1");
			}
			catch (Exception ex)
			{
				// The exact-type test means subclasses of CustomException are still written to the
				// error log file.
				if (ex.GetType() != typeof(CustomException))
				{
					ErrorLogging.LogToFile(ex, "");
				}
				js.Error = true;
				js.Emsg = ex.Message;
				// Returning the original value lets the client restore the field after a failed
				// edit, e.g. when id or value is not an integer.
				js.AddedRows.Add(new string[] { context.Request["originalvalue"] });
			}
			
			cfg.Response.Write(js.GetJson());
		}
	} 
}
