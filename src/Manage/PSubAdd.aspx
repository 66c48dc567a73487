<%@ Page language="c#" Codebehind="PSubAdd.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.PSubAdd" ValidateRequest="false" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="FreeTextBox" %>
<html>
<head><title>添加文章</title></head>
<body>
<form id="Form1" method="post" runat="server">
添加商城文章
<p>标题：<asp:TextBox id="myNewsTitle" runat="server" /></p>
<p>作者：<asp:TextBox id="myNewsName" runat="server" /></p>
<p>内容：<FTB:FreeTextBox id="myNewsInfo" runat="server" /></p>
<asp:Button id="Button1" runat="server" Text="保存" />
<asp:Button id="Button2" runat="server" Text="清空" />
</form>
</body>
</html>
