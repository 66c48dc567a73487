<%@ Page language="c#" Codebehind="ProductUp.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.ProductUp" %>
<html>
<head><title>修改商品</title></head>
<body>
<form id="Form1" method="post" runat="server">
修改商品
</form>
</body>
</html>
