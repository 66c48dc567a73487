<%@ Page language="c#" Codebehind="UserLogout.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.UserLogout" %>
<html>
<head><title>退出登录</title></head>
<body>
<a href="Index.aspx">首页</a> &gt; 退出登录
<p><a href="User.aspx">会员登录</a></p>
</body>
</html>
