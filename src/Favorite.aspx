<%@ Page language="c#" Codebehind="Favorite.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Favorite" %>
<html>
<head><title>我的收藏</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False" DataKeyField="RBFavoriteId" AllowPaging="True" PageSize="10">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="商品" DataTextField="RBProductName" DataNavigateUrlField="RBProductId" DataNavigateUrlFormatString="Product.aspx?ProductId={0}" Target="_blank" />
<asp:BoundColumn HeaderText="收藏时间" DataField="RBFavoriteTime" />
<asp:ButtonColumn HeaderText="删除" Text="删除" CommandName="Delete" />
</Columns>
</asp:DataGrid>
<asp:Button id="Button1" runat="server" Text="全部删除" />
<a href="User.aspx" target="_top">会员中心</a>
</form>
</body>
</html>
