<%@ Page language="c#" Codebehind="Book.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Book" %>
<html>
<head><title>留言本</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; 留言本
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<table>
<tr><td>留言类别</td><td><asp:DropDownList id="myBookKind" runat="server">
<asp:ListItem Value="咨询">咨询</asp:ListItem>
<asp:ListItem Value="建议">建议</asp:ListItem>
<asp:ListItem Value="投诉">投诉</asp:ListItem>
<asp:ListItem Value="其他">其他</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="myBookName" runat="server" /><asp:RequiredFieldValidator id="myNameR" runat="server" ControlToValidate="myBookName" ErrorMessage="请填写姓名">*</asp:RequiredFieldValidator></td></tr>
<tr><td>E-mail</td><td><asp:TextBox id="myBookEmail" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="myBookEmail" ErrorMessage="请填写E-mail">*</asp:RequiredFieldValidator></td></tr>
<tr><td>地址</td><td><asp:TextBox id="myBookAddress" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:TextBox id="myBookTell" runat="server" /></td></tr>
<tr><td>标题</td><td><asp:TextBox id="myBookTitle" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="myBookTitle" ErrorMessage="请填写标题">*</asp:RequiredFieldValidator></td></tr>
<tr><td>内容</td><td><asp:TextBox id="myBookInfo" runat="server" TextMode="MultiLine" /><asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="myBookInfo" ErrorMessage="请填写内容">*</asp:RequiredFieldValidator></td></tr>
</table>
<asp:Button id="Button1" runat="server" Text="提交留言" />
</form>
</body>
</html>
