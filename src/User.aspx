<%@ Page language="c#" Codebehind="User.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.User" %>
<html>
<head><title>会员中心</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 会员中心
<p><asp:Label id="myLable" runat="server" /></p>
<asp:Panel id="myPanel1" runat="server">
用户名：<input id="myUserName" type="text" maxlength="20" runat="server" /><br>
密　码：<input id="myUserPass" type="password" runat="server" /><br>
<asp:ImageButton id="ImageButton2" runat="server" AlternateText="登录" />
<a href="UserReg.aspx">注册新会员</a> <a href="UserFindPass.aspx">忘记密码</a>
</asp:Panel>
<asp:Panel id="myPanel2" runat="server">
欢迎你，<%# Session["UserName"] %><br>
<a href="UserInfo.aspx">我的帐户</a>
<a href="UserUpInfo.aspx">修改资料</a>
<a href="UserOrder.aspx">我的订单</a>
<a href="UserFavrite.aspx">我的收藏</a>
<a href="Shopping.aspx?ProductId=0">我的购物车</a>
<a href="UserLogout.aspx">退出登录</a>
</asp:Panel>
<p><asp:Literal id="Errer" runat="server" /></p>
</form>
</body>
</html>
