using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

/// <summary>
/// The picture the console stores for a user or an asset, as a PNG scaled to fit size x size pixels
/// where size is given: Thumbnail.aspx?user=&amp;domain= (userpictures/{domain}/{user}.jpg, as the
/// user page's and the helpdesk users' uploads save it), uid= (helpdesk/pictures/{uid}.jpg, a
/// helpdesk user without a domain) or assetid= (assetpictures/{assetid}.jpg). Where none is stored,
/// a blank placeholder of that size.
/// </summary>
public class Thumbnail : GARTATRO.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current();
        int size;
        int.TryParse(Request["size"], out size);
        string stored = new[]
        {
            Request["assetid"] == null ? null : "~/assetpictures/" + Request["assetid"] + ".jpg",
            Request["user"] == null || Request["domain"] == null ? null : "~/userpictures/" + Request["domain"] + "/" + Request["user"] + ".jpg",
            Request["uid"] == null ? null : "~/helpdesk/pictures/" + Request["uid"] + ".jpg"
        }.FirstOrDefault(path => path != null && File.Exists(Server.MapPath(path)));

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
