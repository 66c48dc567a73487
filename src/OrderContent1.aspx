<%@ Page language="c#" Codebehind="OrderContent1.cs" AutoEventWireup="false" Inherits="SeltaTo.OrderContent1" %>
<html>
<head><title>订单已提交</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 订单已提交
<p>您的订单已提交，订单号：<%# Request.QueryString["OrderId"] %>。请在一周内依照您选择的支付方式汇款，汇款时请注明订单号。</p>
<p><a href="UserOrder.aspx">查看我的订单</a></p>
</form>
</body>
</html>
