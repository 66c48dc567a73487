<%@ Page language="c#" Codebehind="ProductClassList.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.ProductClassList" %>
<%@ Register TagPrefix="uc1" TagName="ProductLeft" Src="ProductLeft.ascx" %>
<html>
<head><title>商品列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; <a href="ProductClass.aspx">商品分类</a><asp:Label id="myList" runat="server" />
<p><asp:ImageButton id="ImageButton1" runat="server" AlternateText="商品搜索" /></p>
<table>
<tr>
<td valign="top"><uc1:ProductLeft id="ProductLeft1" runat="server" /></td>
<td valign="top">
<asp:Table id="myInfo" runat="server" />
<p><%# PageInfo %></p>
</td>
</tr>
</table>
</form>
</body>
</html>
