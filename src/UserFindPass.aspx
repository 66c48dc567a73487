<%@ Page language="c#" Codebehind="UserFindPass.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.UserFindPass" %>
<html>
<head><title>找回密码</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="Index.aspx"><%# myShopConfig.rbShopName %></a> &gt; <a href="User.aspx">会员中心</a> &gt; 找回密码
<table>
<tr><td>用户名：</td><td><asp:TextBox id="TextBox1" runat="server" /></td></tr>
<tr><td>E-mail：</td><td><asp:TextBox id="TextBox2" runat="server" /></td></tr>
</table>
<asp:Button id="Button1" runat="server" Text="找回密码" />
</form>
</body>
</html>
