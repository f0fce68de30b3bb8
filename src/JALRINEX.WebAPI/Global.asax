<%@ Application Codebehind="Global.asax.cs" Inherits="JALRINEX.WebAPI.WebApiApplication" Language="C#" %>
