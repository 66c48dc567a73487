<%@ Page language="c#" Codebehind="ProductClass.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.ProductClass" %>
<html>
<head><title>商品分类</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 商品分类
<asp:Table id="myInfo" runat="server" />
</form>
</body>
</html>
