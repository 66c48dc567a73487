<%@ Page language="c#" Codebehind="Shopping.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Shopping" %>
<html>
<head><title>购物车</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 购物车
<p>会员：<%# myUser.rbUserName %></p>
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False" DataKeyField="RBTempStoreId">
<Columns>
<asp:HyperLinkColumn HeaderText="商品名称" DataTextField="RBProductName" DataNavigateUrlField="RBProductId" DataNavigateUrlFormatString="Product.aspx?ProductId={0}" />
<asp:BoundColumn HeaderText="数量" DataField="RBProductNum" />
<asp:BoundColumn HeaderText="单价" DataField="RBProductPrice" />
<asp:BoundColumn HeaderText="小计" DataField="TotalMoney" />
<asp:ButtonColumn HeaderText="删除" Text="删除" CommandName="Delete" />
</Columns>
</asp:DataGrid>
<p>共 <asp:Label id="Num1" runat="server" /> 种商品，<asp:Label id="Num2" runat="server" /> 件，总计 <asp:Label id="Num3" runat="server" /> 元</p>
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="继续购物" />
<asp:ImageButton id="ImageButton2" runat="server" AlternateText="清空购物车" />
<asp:ImageButton id="ImageButton3" runat="server" AlternateText="去收银台" />
</form>
</body>
</html>
