<%@ Application Codebehind="Global.asax.cs" Inherits="IXVALIN.WebApiApplication" Language="C#" %>
