<%@ Application Language="C#" Inherits="Minolin.Time.Web.Global" %>
