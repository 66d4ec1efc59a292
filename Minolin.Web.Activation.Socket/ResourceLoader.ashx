<%@ WebHandler Language="C#" Class="Minolin.Web.Activation.Socket.ResourceLoader" %>
