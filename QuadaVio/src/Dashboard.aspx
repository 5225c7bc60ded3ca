<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Admin.Master" AutoEventWireup="true" CodeBehind="Dashboard.aspx.cs" Inherits="QuadaVio.Dashboard" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UP_Today_Stats" runat="server">
        <ContentTemplate>
            <h2>Totals</h2>
            <asp:Image ID="imgLoader1" runat="server" ImageUrl="~/images/loader.gif" AlternateText="Loading..." />
            <table>
                <tr><th>Patients</th><th>Doctors</th><th>Herbals</th><th>Appointments</th></tr>
                <tr>
                    <td><asp:Label ID="lbl_Patients_Today_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Doctors_Today_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Herbals_Today_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Appoints_Today_Count" runat="server" Text="-" /></td>
                </tr>
            </table>
            <asp:Timer ID="todayStatsTimer" runat="server" Interval="100" OnTick="todayStatsTimer_Tick" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UP_Summary_Stats" runat="server">
        <ContentTemplate>
            <h2>Registrations and appointments</h2>
            <asp:Image ID="imgLoader2" runat="server" ImageUrl="~/images/loader.gif" AlternateText="Loading..." />
            <table>
                <tr><th></th><th>Patients</th><th>Doctors</th><th>Herbals</th><th>Appointments</th></tr>
                <tr>
                    <th>Today</th>
                    <td><asp:Label ID="lbl_Patients_Day_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Doctors_Day_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Herbals_Day_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Appoints_Day_Count" runat="server" Text="-" /></td>
                </tr>
                <tr>
                    <th>Week</th>
                    <td><asp:Label ID="lbl_Patients_Week_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Doctors_Week_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Herbals_Week_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Appoints_Week_Count" runat="server" Text="-" /></td>
                </tr>
                <tr>
                    <th>Month</th>
                    <td><asp:Label ID="lbl_Patients_Month_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Doctors_Month_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Herbals_Month_Count" runat="server" Text="-" /></td>
                    <td><asp:Label ID="lbl_Appoints_Month_Count" runat="server" Text="-" /></td>
                </tr>
            </table>
            <asp:Timer ID="summaryStatsTimer" runat="server" Interval="100" OnTick="summaryStatsTimer_Tick" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
