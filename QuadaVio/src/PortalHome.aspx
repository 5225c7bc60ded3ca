<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PortalHome.aspx.cs" Inherits="QuadaVio.PortalHome" ValidateRequest="false" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Ralvorio Admin - Sign in</title>
</head>
<body>
    <form id="AdminForm" runat="server" defaultbutton="LoginButton">
        <h2>Administrator sign in</h2>
        <p>Email: <asp:TextBox ID="txtUsername" runat="server" /></p>
        <p>Password: <asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /></p>
        <asp:Button ID="LoginButton" runat="server" Text="Sign in" OnClick="LoginButton_Click" />
    </form>
</body>
</html>
