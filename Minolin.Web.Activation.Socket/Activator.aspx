<%@ Page Language="C#" EnableSessionState="True" Inherits="Minolin.Web.Activation.Socket.Activator" %>
