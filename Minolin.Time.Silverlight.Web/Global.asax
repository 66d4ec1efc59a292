<%@ Application Language="C#" Inherits="Minolin.Time.Silverlight.Web.Global" %>
