<%@ Page language="c#" Codebehind="../xx_rb/index.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.xx_rb.index" %>
<html>
<head><title>试用版</title></head>
<body>
<p>试用版未提供此功能。</p>
<p><a href="../Index.aspx">返回首页</a></p>
</body>
</html>
