<%@ Page language="c#" Codebehind="Index.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Index" %>
<html>
<head><title><%# myShopConfig.rbShopTitle %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1><%# myShopConfig.rbShopName %></h1>
<a href="Index.aspx">首页</a> | <a href="ProductClass.aspx">商品分类</a> | <a href="ProductList.aspx?IsA=1">新品上架</a> | <a href="ProductList.aspx?IsA=2">热卖排行</a> | <a href="ProductList.aspx?IsA=3">特价促销</a> | <a href="NewsList.aspx?ClassId=0">商家新闻</a> | <a href="NewsList.aspx?ClassId=1">商品专题</a> | <a href="Shopping.aspx?ProductId=0">购物车</a> | <a href="UserInfo.aspx">会员中心</a> | <a href="Book.aspx">留言本</a> | <a href="Friend.aspx">友情链接</a> | <a href="AboutUs.aspx">关于我们</a> | <a href="ContactUs.aspx">联系我们</a> | <a href="Help.aspx?Help=flow">帮助</a>
<p><asp:ImageButton id="ImageButton1" runat="server" AlternateText="商品搜索" /></p>
<h3>会员登录</h3>
用户名：<input id="myUserName" type="text" runat="server" />
密码：<input id="myUserPass" type="password" runat="server" />
<asp:ImageButton id="ImageButton2" runat="server" AlternateText="登录" /> <a href="UserReg.aspx">注册</a> <a href="UserFindPass.aspx">忘记密码</a>
<h3>商品分类</h3>
<asp:Table id="myPClass" runat="server" />
<h3>推荐商品</h3>
<asp:Table id="myT" runat="server" />
<h3>热销商品</h3>
<asp:Table id="myR" runat="server" />
<h3>新品上架</h3>
<asp:Table id="myN" runat="server" />
<h3>商家新闻</h3> <a href="NewsList.aspx?ClassId=0">更多</a>
<asp:Table id="myDN" runat="server" />
<h3>商品专题</h3> <a href="NewsList.aspx?ClassId=1">更多</a>
<asp:Table id="myDZ" runat="server" />
<h3>最近登录会员</h3>
<asp:Table id="myNU" runat="server" />
<p>地址：<%# myShopConfig.rbShopAddress %> 邮编：<%# myShopConfig.rbShopMail %> 电话：<%# myShopConfig.rbShopTell %> E-mail：<%# myShopConfig.rbShopEmail %></p>
</form>
</body>
</html>
