<%@ Page language="c#" Codebehind="Help.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Help" %>
<html>
<head><title>帮助</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; <asp:Label id="myName" runat="server" />
<asp:Table id="myInfo" runat="server" />
</form>
</body>
</html>
