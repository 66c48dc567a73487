<%@ Page language="c#" Codebehind="AboutUs.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.AboutUs" %>
<html>
<head><title>关于我们</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 关于我们
<asp:Table id="myInfo" runat="server" />
</form>
</body>
</html>
