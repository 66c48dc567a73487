<%@ Page language="c#" Codebehind="ContactUs.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.ContactUs" %>
<html>
<head><title>联系我们</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 联系我们
<asp:Table id="myInfo" runat="server" />
</form>
</body>
</html>
