<%@ Page language="c#" Codebehind="NewsContent.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.NewsContent" %>
<html>
<head><title><%# myNews.rbNewsTitle %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="Index.aspx">首页</a> &gt; <a href='NewsList.aspx?ClassId=<%# myNews.rbClassId %>'><%# myNews.rbClassId==0 ? "商家新闻" : "商品专题" %></a>
<h2><%# myNews.rbNewsTitle %></h2>
<p>作者：<%# myNews.rbNewsName %> 时间：<%# myNews.rbNewsTime %></p>
<div><%# myNews.rbNewsInfo %></div>
</form>
</body>
</html>
