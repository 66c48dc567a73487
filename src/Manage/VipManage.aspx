<%@ Page language="c#" Codebehind="VipManage.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.VipManage" %>
<html>
<head><title>VIP会员管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
VIP会员管理
<asp:DataGrid id="myData" runat="server" />
<asp:CheckBox id="CheckBox1" runat="server" Text="全选" />
<asp:Button id="Button1" runat="server" Text="取消所选" />
<p>会员名：<asp:TextBox id="myVip" runat="server" /> <asp:Button id="Button2" runat="server" Text="设为VIP" /></p>
</form>
</body>
</html>
