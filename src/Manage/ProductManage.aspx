<%@ Page language="c#" Codebehind="ProductManage.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.ProductManage" %>
<html>
<head><title>商品管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
当前类别：<asp:Label id="thistype" runat="server" />
<asp:Table id="ClassList" runat="server" />
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False" DataKeyField="RBProductId" AllowPaging="True" PageSize="20">
<Columns>
<asp:HyperLinkColumn HeaderText="商品" DataTextField="RBProductName" DataNavigateUrlField="RBProductId" DataNavigateUrlFormatString="ProductUp.aspx?ProductId={0}" />
<asp:BoundColumn HeaderText="会员价" DataField="RBProductUserPrice" />
<asp:BoundColumn HeaderText="库存" DataField="RBProductStock" />
<asp:ButtonColumn Text="删除" CommandName="Delete" />
</Columns>
<PagerStyle Mode="NumericPages" />
</asp:DataGrid>
<asp:CheckBox id="CheckBox1" runat="server" Text="全选" />
<asp:Button id="Button1" runat="server" Text="删除所选" />
</form>
</body>
</html>
