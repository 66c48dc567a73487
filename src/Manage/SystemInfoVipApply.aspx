<%@ Page language="c#" Codebehind="SystemInfoVipApply.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.SystemInfoVipApply" ValidateRequest="false" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="FreeTextBox" %>
<html>
<head><title>VIP申请说明</title></head>
<body>
<form id="Form1" method="post" runat="server">
VIP申请说明
<p><FTB:FreeTextBox id="myInfo" runat="server" /></p>
<asp:Button id="Button1" runat="server" Text="保存" />
<asp:Button id="Button2" runat="server" Text="清空" />
</form>
</body>
</html>
