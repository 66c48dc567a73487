<%@ Page language="c#" Codebehind="ProductAdd.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.ProductAdd" ValidateRequest="false" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="FreeTextBox" %>
<html>
<head><title>添加商品</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
当前类别：<asp:Label id="thistype" runat="server" />
<asp:Table id="ClassList" runat="server" />
<p>商品名称：<asp:TextBox id="myName" runat="server" /></p>
<p>型号：<asp:TextBox id="myCards" runat="server" /></p>
<p>单位：<asp:TextBox id="myUnit" runat="server" /></p>
<p>市场价：<asp:TextBox id="myPrice" runat="server" />
会员价：<asp:TextBox id="myUserPrice" runat="server" />
VIP价：<asp:TextBox id="myVipPrice" runat="server" /></p>
<p>库存：<asp:TextBox id="myStack" runat="server" />
已售：<asp:TextBox id="mySell" runat="server" /></p>
<p>小图片：<input type="file" id="Pic" runat="server" />
大图片：<input type="file" id="BigPic" runat="server" /></p>
<p><asp:CheckBox id="myIsNew" runat="server" Text="新品" />
<asp:CheckBox id="myIsSpe" runat="server" Text="特价" />
<asp:CheckBox id="myIsHot" runat="server" Text="热卖" /></p>
<p>商品介绍：<FTB:FreeTextBox id="myInfo" runat="server" /></p>
<asp:Button id="Button1" runat="server" Text="添加" />
<asp:Button id="Button2" runat="server" Text="取消" />
</form>
</body>
</html>
