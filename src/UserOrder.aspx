<%@ Page language="c#" Codebehind="UserOrder.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.UserOrder" %>
<html>
<head><title>我的订单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; <a href="User.aspx">会员中心</a> &gt; 我的订单
<asp:Table id="Table3" runat="server">
<asp:TableRow>
<asp:TableCell>订单号</asp:TableCell>
<asp:TableCell>金额</asp:TableCell>
<asp:TableCell>状态</asp:TableCell>
<asp:TableCell>日期</asp:TableCell>
</asp:TableRow>
</asp:Table>
</form>
</body>
</html>
