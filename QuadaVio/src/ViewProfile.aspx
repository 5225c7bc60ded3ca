<%@ Page Title="View Profile" Language="C#" MasterPageFile="~/Admin.Master" AutoEventWireup="true" CodeBehind="ViewProfile.aspx.cs" Inherits="QuadaVio.ViewProfile" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Profile</h2>
    <table>
        <tr><td>Name</td><td>Administrator</td></tr>
        <tr><td>Email</td><td>admin@portal.example</td></tr>
        <tr><td>Role</td><td>Portal administrator</td></tr>
    </table>
</asp:Content>
