<%@ Page Language="C#" Inherits="viewBrowseReport" %>
<%@ Register TagPrefix="CR" Namespace="CrystalDecisions.Web" Assembly="viewBrowseReport" %>
<html>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblMessage" runat="server" />
        <CR:CrystalReportViewer ID="CRReport" runat="server" />
    </form>
</body>
</html>
