<%@ Application Inherits="Vigilance.Web.MvcApplication" Language="C#" %>
