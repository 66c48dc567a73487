<%@ Page language="c#" Codebehind="OrderDetail.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.OrderDetail" %>
<html>
<head><title>订单详情</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="OrderManage.aspx">订单管理</a> &gt; 订单详情
<p>订单号：<%# myOrder.rbOrderId %>　下单时间：<%# myOrder.rbOrderTime %><br>
会员：<%# myUser.rbUserName %>　姓名：<%# myUser.rbUserRealName %>　电话：<%# myUser.rbUserTell %>　E-mail：<%# myUser.rbUserEmail %><br>
地址：<%# myUser.rbUserAddress %>　邮编：<%# myUser.rbUserMail %><br>
送货方式：<%# myOrder.rbOrderDeliver %>　付款方式：<%# myOrder.rbOrderPayment %>　总价：<%# myOrder.rbProductAllMoney %><br>
附言：<%# myOrder.rbOrderInfo %></p>
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:HyperLinkColumn HeaderText="商品" DataTextField="RBProductName" DataNavigateUrlField="RBProductId" DataNavigateUrlFormatString="../Product.aspx?ProductId={0}" />
<asp:BoundColumn HeaderText="数量" DataField="RBProductNum" />
<asp:BoundColumn HeaderText="单价" DataField="RBProductPrice" />
<asp:BoundColumn HeaderText="小计" DataField="TotalMoney" />
</Columns>
</asp:DataGrid>
<p>订单状态：
<input type="checkbox" id="Status0" runat="server" />已下单
<input type="checkbox" id="Status1" runat="server" />已付款
<input type="checkbox" id="Status2" runat="server" />已收到货款
<input type="checkbox" id="Status3" runat="server" />已发货
<input type="checkbox" id="Status4" runat="server" />已收货</p>
<input type="submit" id="Submit2" value="更新状态" runat="server" />
<input type="submit" id="Submit1" value="删除订单" runat="server" />
</form>
</body>
</html>
