<%@ Page Title="Doctor Registration Report" Language="C#" MasterPageFile="~/Admin.Master" AutoEventWireup="true" CodeBehind="DoctorRegistrationReport.aspx.cs" Inherits="QuadaVio.DoctorRegistrationReport" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="Analytic_Stats" runat="server">
        <ContentTemplate>
            <h2>Approved doctor registrations</h2>
            <asp:DropDownList ID="cbDaySelect" runat="server">
                <asp:ListItem>Today</asp:ListItem>
                <asp:ListItem>Two days</asp:ListItem>
                <asp:ListItem>Three days</asp:ListItem>
                <asp:ListItem>One week</asp:ListItem>
                <asp:ListItem>One Month</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="btnDaySearch" runat="server" Text="Search" OnClick="btnDaySearch_Click" />
            <asp:LinkButton ID="btnExcelDownload" runat="server" Text="Excel" OnClick="btnExcelDownload_Click" />
            <asp:LinkButton ID="btnPdfDownload" runat="server" Text="PDF" OnClick="btnPdfDownload_Click" />
            <asp:Image ID="imgLoader" runat="server" ImageUrl="~/images/loader.gif" AlternateText="Loading..." />
            <asp:GridView ID="gvRegistrationSummary" runat="server" EmptyDataText="No registrations in this period." />
            <asp:Timer ID="regStatsTimer" runat="server" Interval="100" OnTick="regStatsTimer_Tick" />
        </ContentTemplate>
        <Triggers>
            <%-- The downloads write a file into the response, so they post back in full. --%>
            <asp:PostBackTrigger ControlID="btnExcelDownload" />
            <asp:PostBackTrigger ControlID="btnPdfDownload" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>
