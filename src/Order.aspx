<%@ Page language="c#" Codebehind="Order.cs" AutoEventWireup="false" Inherits="SeltaTo.Order" %>
<html>
<head><title>收银台</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 收银台
<p>收货人：<%# myUser.rbUserRealName %>（<%# myUser.rbUserName %>） 地址：<%# myUser.rbUserAddress %> 邮编：<%# myUser.rbUserMail %> 电话：<%# myUser.rbUserTell %></p>
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn HeaderText="商品名称" DataField="RBProductName" />
<asp:BoundColumn HeaderText="数量" DataField="RBProductNum" />
<asp:BoundColumn HeaderText="单价" DataField="RBProductPrice" />
<asp:BoundColumn HeaderText="小计" DataField="TotalMoney" />
</Columns>
</asp:DataGrid>
<p>共 <asp:Label id="Num1" runat="server" /> 种商品，<asp:Label id="Num2" runat="server" /> 件，总计 <asp:Label id="Num3" runat="server" /> 元</p>
<asp:Button id="Button1" runat="server" Text="返回购物车" />
<asp:Button id="Button2" runat="server" Text="填写订单" />
</form>
</body>
</html>
