<%@ Application Codebehind="Global.asax.cs" Inherits="QuadaVio.Global" Language="C#" %>
