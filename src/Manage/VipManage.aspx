<%@ Page language="c#" Codebehind="VipManage.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.VipManage" %>
<html>
<head><title>VIP会员管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
VIP会员管理
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False" DataKeyField="RBUserId" AllowPaging="True" PageSize="20">
<Columns>
<asp:HyperLinkColumn HeaderText="用户名" DataTextField="RBUserName" DataNavigateUrlField="RBUserId" DataNavigateUrlFormatString="UserDetail.aspx?UserId={0}" />
<asp:BoundColumn HeaderText="真实姓名" DataField="RBUserRealName" />
<asp:BoundColumn HeaderText="积分" DataField="RBUserCent" />
<asp:BoundColumn HeaderText="R币" DataField="RBUserRb" />
<asp:ButtonColumn Text="取消VIP" CommandName="Delete" />
</Columns>
<PagerStyle Mode="NumericPages" />
</asp:DataGrid>
<asp:CheckBox id="CheckBox1" runat="server" Text="全选" />
<asp:Button id="Button1" runat="server" Text="取消所选" />
<p>会员名：<asp:TextBox id="myVip" runat="server" /> <asp:Button id="Button2" runat="server" Text="设为VIP" /></p>
</form>
</body>
</html>
