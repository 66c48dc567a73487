<%@ Page language="c#" Codebehind="ProductManage.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.ProductManage" %>
<html>
<head><title>商品管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
当前类别：<asp:Label id="thistype" runat="server" />
<asp:Table id="ClassList" runat="server" />
<asp:DataGrid id="myData" runat="server" />
<asp:CheckBox id="CheckBox1" runat="server" Text="全选" />
<asp:Button id="Button1" runat="server" Text="删除所选" />
</form>
</body>
</html>
