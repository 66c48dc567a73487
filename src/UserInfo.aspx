<%@ Page language="c#" Codebehind="UserInfo.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.UserInfo" %>
<html>
<head><title>我的帐户</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; <a href="User.aspx">会员中心</a> &gt; 我的帐户
<table>
<tr><td>用户名：</td><td><%# myUser.rbUserName %></td></tr>
<tr><td>真实姓名：</td><td><%# myUser.rbUserRealName %></td></tr>
<tr><td>积分：</td><td><%# myUser.rbUserCent %></td></tr>
<tr><td>R币：</td><td><%# myUser.rbUserRb %></td></tr>
<tr><td>VIP会员：</td><td><%# myUser.rbUserIsVip == 1 ? "是" : "否" %></td></tr>
<tr><td>登录次数：</td><td><%# myUser.rbUserLoginTimes %></td></tr>
<tr><td>最后登录时间：</td><td><%# myUser.rbUserLastLoginTime %></td></tr>
<tr><td>订单消费金额：</td><td><asp:Label id="myF" runat="server" /> 元 <a href="UserOrder.aspx">我的订单</a></td></tr>
<tr><td>收藏商品数：</td><td><asp:Label id="myM" runat="server" /> 件 <a href="UserFavrite.aspx">我的收藏</a></td></tr>
</table>
<a href="UserUpInfo.aspx">修改资料</a> <a href="UserLogout.aspx">退出登录</a>
</form>
</body>
</html>
