<%@ Control language="c#" Codebehind="ProductLeft.ascx.cs" AutoEventWireup="false" Inherits="SeltaTo.ProductLeft" %>
<asp:Image id="Image3" runat="server" Visible="false" />
<asp:DataGrid id="myGrid" runat="server" AutoGenerateColumns="False" DataKeyField="RBProductId">
<Columns>
<asp:HyperLinkColumn HeaderText="销售排行" DataTextField="RBProductName" DataNavigateUrlField="RBProductId" DataNavigateUrlFormatString="Product.aspx?ProductId={0}" />
<asp:BoundColumn HeaderText="销量" DataField="RBProductSell" />
</Columns>
</asp:DataGrid>
