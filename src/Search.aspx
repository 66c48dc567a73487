<%@ Page language="c#" Codebehind="Search.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Search" %>
<html>
<head><title>商品搜索</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 商品搜索
<p><asp:ImageButton id="ImageButton1" runat="server" AlternateText="商品搜索" /></p>
</form>
</body>
</html>
