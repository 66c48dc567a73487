<%@ Page language="c#" Codebehind="UserUpInfo.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.UserUpInfo" %>
<html>
<head><title>修改资料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; <a href="User.aspx">会员中心</a> &gt; 修改资料
<asp:ValidationSummary id="ValidationSummary1" runat="server" HeaderText="请检查以下内容：" />
<table>
<tr><td>E-mail：</td><td><asp:TextBox id="myEmail" runat="server" />*
<asp:RequiredFieldValidator id="myEmailR" runat="server" ControlToValidate="myEmail" ErrorMessage="请填写E-mail">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="myEmailRR" runat="server" ControlToValidate="myEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确">*</asp:RegularExpressionValidator></td></tr>
<tr><td>真实姓名：</td><td><asp:TextBox id="myRealName" runat="server" />*
<asp:RequiredFieldValidator id="myRealNameR" runat="server" ControlToValidate="myRealName" ErrorMessage="请填写真实姓名">*</asp:RequiredFieldValidator></td></tr>
<tr><td>性别：</td><td><asp:RadioButtonList id="mySex" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="男">男</asp:ListItem>
<asp:ListItem Value="女">女</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td>身份证号：</td><td><asp:TextBox id="myIdcard" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:TextBox id="myAddress" runat="server" />*
<asp:RequiredFieldValidator id="myAddressR" runat="server" ControlToValidate="myAddress" ErrorMessage="请填写地址">*</asp:RequiredFieldValidator></td></tr>
<tr><td>邮编：</td><td><asp:TextBox id="myMail" runat="server" />*
<asp:RequiredFieldValidator id="myMailR" runat="server" ControlToValidate="myMail" ErrorMessage="请填写邮编">*</asp:RequiredFieldValidator></td></tr>
<tr><td>电话：</td><td><asp:TextBox id="myTell" runat="server" />*
<asp:RequiredFieldValidator id="myTellR" runat="server" ControlToValidate="myTell" ErrorMessage="请填写电话">*</asp:RequiredFieldValidator></td></tr>
<tr><td>QQ：</td><td><asp:TextBox id="myQQ" runat="server" /></td></tr>
<tr><td>传真：</td><td><asp:TextBox id="myFax" runat="server" /></td></tr>
</table>
<asp:Button id="Button1" runat="server" Text="保存" />
</form>
</body>
</html>
