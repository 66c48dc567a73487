<%@ Page language="c#" Codebehind="OrderManage.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.OrderManage" %>
<html>
<head><title>订单管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
订单管理
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False" DataKeyField="RBOrderId" AllowPaging="True" PageSize="20">
<Columns>
<asp:HyperLinkColumn HeaderText="订单号" DataTextField="RBOrderId" DataNavigateUrlField="RBOrderId" DataNavigateUrlFormatString="OrderDetail.aspx?OrderId={0}" />
<asp:BoundColumn HeaderText="会员" DataField="RBUserName" />
<asp:BoundColumn HeaderText="总价" DataField="RBProductAllMoney" />
<asp:BoundColumn HeaderText="状态" DataField="RBOrderStatus" />
<asp:BoundColumn HeaderText="送货方式" DataField="RBOrderDeliver" />
<asp:BoundColumn HeaderText="付款方式" DataField="RBOrderPayment" />
<asp:BoundColumn HeaderText="下单时间" DataField="RBOrderTime" />
<asp:ButtonColumn Text="删除" CommandName="Delete" />
</Columns>
<PagerStyle Mode="NumericPages" />
</asp:DataGrid>
</form>
</body>
</html>
