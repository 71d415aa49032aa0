/*
 * Checks the Customization permission, then fills the public Icons list and both widget tables
 * through a single by-ref load call. getFileName cuts a slash-separated path down to its last
 * segment.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


public partial class configuration_Widgets_Default : GARTATRO.NoViewStatePage
{
    public List<string> Icons = new List<string>();
    public DataTable StandardWidgets;
    public DataTable Widgets;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Customization);
        
        GARTATRO.CF.Widgets.Load(ref Icons,ref StandardWidgets, ref Widgets);
    }
    
      /// <summary>
      /// For example, "img/w/clock.png" gives "clock.png". A path with no slash comes back
      /// unchanged, and a trailing slash gives an empty string.
      /// </summary>
      public string getFileName( string path)
    {
        string fileName = path;
        string[] parts = fileName.Split('/');
                
        return parts.Last();
        
    }
}
