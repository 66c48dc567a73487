<%@ Page language="c#" Codebehind="OrderDetail.cs" AutoEventWireup="false" Inherits="SeltaTo.OrderDetail" %>
<html>
<head><title>订单详情</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="<%# myShopConfig.rbShopUrl %>"><%# myShopConfig.rbShopName %></a> &gt; <a href="UserOrder.aspx">我的订单</a> &gt; 订单详情
<p>订单号：<%# myOrder.rbOrderId %> 会员：<%# myUser.rbUserName %> 下单时间：<%# myOrder.rbOrderTime %></p>
<p>送货方式：<%# myOrder.rbOrderDeliver %> 支付方式：<%# myOrder.rbOrderPayment %> 备注：<%# myOrder.rbOrderInfo %></p>
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn HeaderText="商品名称" DataField="RBProductName" />
<asp:BoundColumn HeaderText="数量" DataField="RBProductNum" />
<asp:BoundColumn HeaderText="单价" DataField="RBProductPrice" />
<asp:BoundColumn HeaderText="小计" DataField="TotalMoney" />
</Columns>
</asp:DataGrid>
<p>总计：<%# myOrder.rbProductAllMoney %> 元</p>
<p>订单状态：
<input type="checkbox" id="Status0" runat="server" />已下订单
<input type="checkbox" id="Status1" runat="server" />已付款
<input type="checkbox" id="Status2" runat="server" />已收到款
<input type="checkbox" id="Status3" runat="server" />已发货
<input type="checkbox" id="Status4" runat="server" />已收货
</p>
<input type="submit" id="Submit2" runat="server" value="保存状态" />
<input type="submit" id="Submit1" runat="server" value="删除订单" />
</form>
</body>
</html>
