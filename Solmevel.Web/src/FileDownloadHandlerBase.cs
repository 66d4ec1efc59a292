using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Web;

namespace Solmevel.Web
{
    /// <summary>
    /// An HTTP handler (.ashx) that sends a file made on request as an attachment. The members
    /// marked [PostBackField] are filled from the request values (form or query string) of the same name, then the derived
    /// class writes the file into a buffer, which is sent under <see cref="DownlodingFileName"/>.
    /// </summary>
    public abstract class FileDownloadHandlerBase : IHttpHandler
    {
        public virtual bool IsReusable
        {
            get { return false; }
        }

        /// <summary>The name the browser saves the file under.</summary>
        public abstract string DownlodingFileName { get; }

        /// <summary>The Content-Type of the file sent.</summary>
        public virtual string ContentType
        {
            get { return MimeTypes.ApplicationOctetStream; }
        }

        /// <summary>Writes the file into the buffer.</summary>
        protected abstract void ProcessRequestProtected(MemoryStream buffer);

        public void ProcessRequest(HttpContext context)
        {
            // The posted form first, then the query string, whose values win as in Request.Params.
            LoadPostBackFields(context.Request.Form);
            LoadPostBackFields(context.Request.QueryString);
            using (var buffer = new MemoryStream())
            {
                ProcessRequestProtected(buffer);
                HttpResponse response = context.Response;
                response.Clear();
                response.ContentType = ContentType;
                response.AddHeader(ResponseHeaders.ContentDisposition, "attachment; filename=" + HttpUtility.UrlPathEncode(DownlodingFileName));
                response.BinaryWrite(buffer.ToArray());
            }
        }

        /// <summary>
        /// Sets each [PostBackField] member from the value of the same name; a member without a
        /// value keeps its initial one.
        /// </summary>
        public void LoadPostBackFields(NameValueCollection values)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type type = GetType(); type != null && type != typeof(FileDownloadHandlerBase); type = type.BaseType)
            {
                foreach (MemberInfo member in type.GetMembers(flags | BindingFlags.DeclaredOnly))
                {
                    var attribute = (PostBackFieldAttribute)Attribute.GetCustomAttribute(member, typeof(PostBackFieldAttribute));
                    if (attribute == null)
                        continue;
                    string value = values[attribute.Name ?? member.Name];
                    if (value == null)
                        continue;
                    var field = member as FieldInfo;
                    if (field != null)
                    {
                        field.SetValue(this, value.ChangeTypeTo(field.FieldType));
                        continue;
                    }
                    var property = member as PropertyInfo;
                    if (property != null && property.CanWrite)
                        property.SetValue(this, value.ChangeTypeTo(property.PropertyType), null);
                }
            }
        }
    }
}
