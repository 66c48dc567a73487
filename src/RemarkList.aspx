<%@ Page language="c#" Codebehind="RemarkList.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.RemarkList" %>
<html>
<head><title>商品评论</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="Index.aspx">首页</a> &gt; <a href='Product.aspx?ProductId=<%# Convert.ToInt32(Request.QueryString["ProductId"]) %>'>商品</a> &gt; 商品评论
<asp:Table id="myInfo" runat="server" />
</form>
</body>
</html>
