<%@ Page Title="Search Appointments" Language="C#" MasterPageFile="~/Admin.Master" AutoEventWireup="true" CodeBehind="SearchAppointments.aspx.cs" Inherits="QuadaVio.SearchAppointments" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="Analytic_Stats" runat="server">
        <ContentTemplate>
            <h2>Appointments</h2>
            <asp:DropDownList ID="cbDaySelect" runat="server">
                <asp:ListItem>Today</asp:ListItem>
                <asp:ListItem>Two days</asp:ListItem>
                <asp:ListItem>Three days</asp:ListItem>
                <asp:ListItem>One week</asp:ListItem>
                <asp:ListItem>One Month</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="cbStatusSelect" runat="server">
                <asp:ListItem>All</asp:ListItem>
                <asp:ListItem>Pending</asp:ListItem>
                <asp:ListItem>Confirmed</asp:ListItem>
                <asp:ListItem>Completed</asp:ListItem>
                <asp:ListItem>Cancelled</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="btnDaySearch" runat="server" Text="Search" OnClick="btnDaySearch_Click" />
            <asp:Image ID="imgLoader" runat="server" ImageUrl="~/images/loader.gif" AlternateText="Loading..." />
            <asp:GridView ID="gvAppointmentSummary" runat="server" EmptyDataText="No appointments in this period." />
            <asp:Timer ID="regStatsTimer" runat="server" Interval="100" OnTick="regStatsTimer_Tick" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
