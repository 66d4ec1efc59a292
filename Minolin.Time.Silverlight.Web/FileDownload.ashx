<%@ WebHandler Language="C#" Class="Minolin.Time.Silverlight.Web.FileDownload" %>
