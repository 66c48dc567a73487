<%@ Page language="c#" Codebehind="UserFavrite.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.UserFavrite" %>
<html>
<head><title>我的收藏</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; <a href="User.aspx">会员中心</a> &gt; 我的收藏
</form>
<iframe src="Favorite.aspx" width="100%" height="400" frameborder="0"><a href="Favorite.aspx">我的收藏</a></iframe>
</body>
</html>
