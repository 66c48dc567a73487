<%@ Page language="c#" Codebehind="Friend.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Friend" %>
<html>
<head><title>友情链接</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 友情链接
<asp:Table id="myInfo" runat="server" />
</form>
</body>
</html>
