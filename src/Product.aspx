<%@ Page language="c#" Codebehind="Product.cs" AutoEventWireup="false" Inherits="SeltaTo.Product" %>
<html>
<head><title><%# myProduct.rbProductName %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /><asp:Label id="myList" runat="server" />
<h2><asp:Label id="myShopName" runat="server" Text='<%# myProduct.rbProductName %>' /></h2>
<p><asp:Image id="myBigPic" runat="server" AlternateText='<%# myProduct.rbProductName %>' /> <asp:HyperLink id="myBigPic1" runat="server" Target="_blank">查看大图</asp:HyperLink></p>
<p>型号：<%# myProduct.rbProductCards %></p>
<p><asp:Label id="myShop3" runat="server" /></p>
<p>库存：<asp:Label id="myNum" runat="server" /></p>
<p><asp:Image id="Image1" runat="server" Visible="false" /><asp:HyperLink id="myPay" runat="server">放入购物车</asp:HyperLink>
<asp:Image id="Image2" runat="server" Visible="false" /> <asp:HyperLink id="myFavorite" runat="server">加入收藏夹</asp:HyperLink></p>
<p><asp:Label id="myShop1" runat="server" /><br /><asp:Label id="myShop2" runat="server" /></p>
<h3>商品介绍</h3>
<div><%# myProduct.rbProductInfo %></div>
<h3>商品评论</h3>
<p><a href='RemarkList.aspx?ProductId=<%# myProduct.rbProductId %>'>查看评论</a></p>
姓名：<asp:TextBox id="RemarkName" runat="server" /><br />
标题：<asp:TextBox id="RemarkTitle" runat="server" /><br />
内容：<asp:TextBox id="RemarkInfo" runat="server" TextMode="MultiLine" /><br />
<asp:Button id="Button1" runat="server" Text="发表评论" /> <asp:Button id="Button2" runat="server" Text="重写" />
</form>
</body>
</html>
