<%@ Page language="c#" Codebehind="UserReg.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.UserReg" %>
<html>
<head><title>会员注册</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 会员注册
<h3><asp:Label id="myName" runat="server" />会员服务条款</h3>
<asp:Table id="myInfo" runat="server" />
<asp:Button id="Button1" runat="server" Text="同意" /> <asp:Button id="Button2" runat="server" Text="不同意" />
</form>
</body>
</html>
