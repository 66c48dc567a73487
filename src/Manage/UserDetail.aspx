<%@ Page language="c#" Codebehind="UserDetail.aspx.cs" AutoEventWireup="false" Inherits="SeltaTo.Manage.UserDetail" %>
<html>
<head><title>会员资料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="UserMange.aspx">会员管理</a> &gt; 会员资料
<p>用户名：<%# myUser.rbUserName %>　真实姓名：<%# myUser.rbUserRealName %>　性别：<%# myUser.rbUserSex %><br>
E-mail：<%# myUser.rbUserEmail %>　电话：<%# myUser.rbUserTell %>　QQ：<%# myUser.rbUserQQ %>　传真：<%# myUser.rbUserFax %><br>
地址：<%# myUser.rbUserAddress %>　邮编：<%# myUser.rbUserMail %>　身份证：<%# myUser.rbUserIdcard %><br>
积分：<%# myUser.rbUserCent %>　R币：<%# myUser.rbUserRb %>　VIP：<%# myUser.rbUserIsVip %>　启用：<%# myUser.rbUserIsView %><br>
登录次数：<%# myUser.rbUserLoginTimes %>　最后登录：<%# myUser.rbUserLastLoginTime %><br>
订单金额：<asp:Literal id="muN" runat="server" />　收藏商品：<asp:Literal id="myM" runat="server" /></p>
<p><asp:Button id="zhuxiao" runat="server" Text="停用帐户" />
<asp:Button id="jihuo" runat="server" Text="启用帐户" />
<asp:Button id="vip" runat="server" Text="设为VIP" />
<asp:Button id="novip" runat="server" Text="取消VIP" /></p>
<p>增加积分：<asp:TextBox id="Cent" runat="server" /> <asp:Button id="Button4" runat="server" Text="增加积分" /></p>
<p>增加R币：<asp:TextBox id="Money1" runat="server" /> <asp:Button id="Button3" runat="server" Text="增加R币" /></p>
</form>
</body>
</html>
