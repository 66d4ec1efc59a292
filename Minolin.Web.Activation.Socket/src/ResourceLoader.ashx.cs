/*
 * Serves images and text held in the assembly's resources by name, as the activation page does for
 * its status images. CT sets the response content type and, by the part before the slash, chooses
 * the branch; RN names the resource.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Drawing;

namespace Minolin.Web.Activation.Socket
{
    public class ResourceLoader : IHttpHandler
    {


        /// <summary>
        /// No per-request state is kept in fields, so one instance can serve many requests.
        /// </summary>
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            String contentType = context.Request["CT"];
            String resourceName = context.Request["RN"];
            String resourceQuery = context.Request["RQ"];

            if (contentType != null && resourceName != null)
            {
                context.Response.ContentType = contentType;

                // Images are re-encoded as PNG whatever subtype CT gives, and text resources are
                // written as strings. Any other major type sends the content type with an empty
                // body, and without CT or RN nothing is written.
                switch (contentType.Split('/')[0].ToLower())
                {
                    case "image":
                        using (Bitmap bmp = (Bitmap)Properties.Resources.ResourceManager.GetObject(resourceName))
                        using (MemoryStream ms = new MemoryStream())
                        {
                            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            context.Response.BinaryWrite(ms.ToArray());
                        }
                        break;
                    case "text":
                        context.Response.Write(Properties.Resources.ResourceManager.GetString(resourceName));
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
