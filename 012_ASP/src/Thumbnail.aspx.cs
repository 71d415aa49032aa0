using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

/// <summary>
/// The picture the console stores for a user or an asset, as a PNG scaled to fit size x size pixels
/// where size is given: Thumbnail.aspx?file= (hduser.aspx and the hover card), user=&amp;domain=
/// (userpictures/{domain}/{user}.jpg, as the user page's and the helpdesk users' uploads save it),
/// uid= (helpdesk/pictures/{uid}.jpg, a helpdesk user without a domain), user= alone (the agent lists)
/// or assetid= (assetpictures/{assetid}.jpg). Where none is stored,
/// a blank placeholder of that size.
/// </summary>
public class Thumbnail : GARTATRO.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current();
        int size;
        int.TryParse(Request["size"], out size);
        // file= names the picture (userpictures/{domain}/{user}.jpg, or a helpdesk user's img in helpdesk/pictures);
        // user= alone is the display name of a helpdesk user with a stored img.
        string img = Request["file"];
        if (img == null && Request["user"] != null && Request["domain"] == null && Request["uid"] == null)
            img = GARTATRO.DB.ExecuteScalar("SELECT img FROM htblusers WHERE name = @name AND img <> ''", GARTATRO.DB.NewDBParameter("@name", Request["user"])) as string;
        string[] file = (img ?? "").Split('/');
        string stored = new[]
        {
            file.Length == 3 && file[0] == "userpictures" ? file : new[] { "helpdesk", "pictures", file.Length == 1 ? file[0] : null },
            new[] { "assetpictures", Request["assetid"] == null ? null : Request["assetid"] + ".jpg" },
            new[] { "userpictures", Request["domain"], Request["user"] == null ? null : Request["user"] + ".jpg" },
            new[] { "helpdesk", "pictures", Request["uid"] == null ? null : Request["uid"] + ".jpg" }
        }.Where(names => names.All(name => name != null && UserActions.PathName(name))) // names inside the picture folders only
            .Select(names => "~/" + string.Join("/", names)).FirstOrDefault(path => File.Exists(Server.MapPath(path)));

        Bitmap thumbnail;
        if (stored == null)
            thumbnail = new Bitmap(Math.Max(size, 1), Math.Max(size, 1));
        else
            using (Image picture = Image.FromFile(Server.MapPath(stored)))
            {
                double scale = size > 0 ? Math.Min((double)size / picture.Width, (double)size / picture.Height) : 1;
                thumbnail = new Bitmap(picture, Math.Max(1, (int)(picture.Width * scale)), Math.Max(1, (int)(picture.Height * scale)));
            }
        using (thumbnail)
        using (MemoryStream png = new MemoryStream())
        {
            thumbnail.Save(png, ImageFormat.Png);
            Response.ContentType = "image/png";
            Response.BinaryWrite(png.ToArray());
        }
    }
}
