<%@ Page language="c#" Codebehind="NewsList.cs" AutoEventWireup="false" Inherits="SeltaTo.NewsList" %>
<html>
<head><title>新闻资讯</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="myhome" runat="server" /> &gt; <asp:Label id="myList" runat="server" />
<asp:Table id="myInfo" runat="server" />
<p><%# PageInfo %></p>
</form>
</body>
</html>
