<%@ Page language="c#" Codebehind="OrderContent.cs" AutoEventWireup="false" Inherits="SeltaTo.OrderContent" %>
<html>
<head><title>填写订单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 填写订单
<asp:Panel id="Content1" runat="server">
<table id="TABLE3" runat="server">
<tr><td>收货人：<%# myUser.rbUserRealName %>（<%# myUser.rbUserName %>） 地址：<%# myUser.rbUserAddress %> 邮编：<%# myUser.rbUserMail %> 电话：<%# myUser.rbUserTell %></td></tr>
</table>
<table id="TABLE4" runat="server">
<tr><td>送货方式</td><td><asp:DropDownList id="myDeliver" runat="server">
<asp:ListItem Value="送货上门">送货上门</asp:ListItem>
<asp:ListItem Value="邮寄">邮寄</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>支付方式</td><td><asp:DropDownList id="myPayment" runat="server">
<asp:ListItem Value="银行汇款">银行汇款</asp:ListItem>
<asp:ListItem Value="邮局汇款">邮局汇款</asp:ListItem>
<asp:ListItem Value="货到付款">货到付款</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>备注</td><td><asp:TextBox id="myInfo" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:Button id="Button1" runat="server" Text="返回收银台" />
<asp:Button id="Button2" runat="server" Text="下一步" />
</asp:Panel>
<asp:Panel id="Content2" runat="server">
<p>请确认您的订单：</p>
<asp:DataGrid id="myData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn HeaderText="商品名称" DataField="RBProductName" />
<asp:BoundColumn HeaderText="数量" DataField="RBProductNum" />
<asp:BoundColumn HeaderText="单价" DataField="RBProductPrice" />
<asp:BoundColumn HeaderText="小计" DataField="TotalMoney" />
</Columns>
</asp:DataGrid>
<table id="Table5" runat="server">
<tr><td>送货方式</td><td><asp:Literal id="myD" runat="server" /></td></tr>
<tr><td>支付方式</td><td><asp:Literal id="myP" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="myI" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>总计</td><td><asp:Label id="Num3" runat="server" /> 元</td></tr>
</table>
<asp:Button id="Button3" runat="server" Text="上一步" />
<asp:Button id="Button4" runat="server" Text="提交订单" />
</asp:Panel>
</form>
</body>
</html>
