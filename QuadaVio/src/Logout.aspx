<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Logout.aspx.cs" Inherits="QuadaVio.Logout" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Ralvorio Admin - Sign out</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
