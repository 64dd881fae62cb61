<%@ Application Codebehind="Global.asax.cs" Inherits="SavyMobileSS.MvcApplication" Language="C#" %>
