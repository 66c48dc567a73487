<%@ Page language="c#" Codebehind="UserMange.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.UserMange" %>
<html>
<head><title>会员管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
会员管理
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False" DataKeyField="RBUserId" AllowPaging="True" PageSize="20">
<Columns>
<asp:HyperLinkColumn HeaderText="用户名" DataTextField="RBUserName" DataNavigateUrlField="RBUserId" DataNavigateUrlFormatString="UserDetail.aspx?UserId={0}" />
<asp:BoundColumn HeaderText="真实姓名" DataField="RBUserRealName" />
<asp:BoundColumn HeaderText="E-mail" DataField="RBUserEmail" />
<asp:BoundColumn HeaderText="积分" DataField="RBUserCent" />
<asp:BoundColumn HeaderText="R币" DataField="RBUserRb" />
<asp:BoundColumn HeaderText="VIP" DataField="RBUserIsVip" />
<asp:BoundColumn HeaderText="启用" DataField="RBUserIsView" />
<asp:BoundColumn HeaderText="登录次数" DataField="RBUserLoginTimes" />
<asp:BoundColumn HeaderText="最后登录" DataField="RBUserLastLoginTime" />
<asp:ButtonColumn Text="删除" CommandName="Delete" />
</Columns>
<PagerStyle Mode="NumericPages" />
</asp:DataGrid>
<asp:CheckBox id="CheckBox1" runat="server" Text="全选" />
<asp:Button id="Button1" runat="server" Text="删除所选" />
</form>
</body>
</html>
