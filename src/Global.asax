<%@ Application Codebehind="Global.asax.cs" Inherits="SeltaTo.Global" %>
