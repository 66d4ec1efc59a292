<%@ Page Language="C#" Inherits="Minolin.Time.Silverlight.Web.Report" %>
<%@ Register Assembly="Stimulsoft.Report.Web" Namespace="Stimulsoft.Report.Web" TagPrefix="sti" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Report</title></head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <asp:Button runat="server" Text="Print" OnClick="Unnamed_Click" />
    <sti:StiWebViewer ID="StiWebViewer1" runat="server" />
  </form>
</body>
</html>
