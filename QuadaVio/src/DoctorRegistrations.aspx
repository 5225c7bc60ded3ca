<%@ Page Title="Doctor Registrations" Language="C#" MasterPageFile="~/Admin.Master" AutoEventWireup="true" CodeBehind="DoctorRegistrations.aspx.cs" Inherits="QuadaVio.DoctorRegistrations" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UP_Today_Stats" runat="server">
        <ContentTemplate>
            <h2>Pending doctor registrations</h2>
            <asp:Image ID="imgLoader" runat="server" ImageUrl="~/images/loader.gif" AlternateText="Loading..." />
            <%-- Cell 13 holds FilePath1, which RowDataBound turns into a link. --%>
            <asp:GridView ID="gvRegistrationSummary" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvRegistrationSummary_RowDataBound" EmptyDataText="No pending registrations.">
                <Columns>
                    <asp:BoundField DataField="DoctorId" HeaderText="Id" />
                    <asp:BoundField DataField="Name" HeaderText="Name" />
                    <asp:BoundField DataField="Gender" HeaderText="Gender" />
                    <asp:BoundField DataField="DOB" HeaderText="DOB" />
                    <asp:BoundField DataField="Address" HeaderText="Address" />
                    <asp:BoundField DataField="Location" HeaderText="Location" />
                    <asp:BoundField DataField="Country" HeaderText="Country" />
                    <asp:BoundField DataField="Experience" HeaderText="Experience" />
                    <asp:BoundField DataField="Fecility" HeaderText="Facility" />
                    <asp:BoundField DataField="Speciality" HeaderText="Speciality" />
                    <asp:BoundField DataField="MCDNNo" HeaderText="MCDN No" />
                    <asp:BoundField DataField="MobileNo" HeaderText="Mobile No" />
                    <asp:BoundField DataField="EmailId" HeaderText="Email" />
                    <asp:BoundField DataField="FilePath1" HeaderText="File" />
                    <asp:TemplateField HeaderText="Approve">
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkApprove" runat="server" Text="Approve" CommandArgument='<%# Eval("DoctorId") %>' OnClick="lnkApprove_Click" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Timer ID="regStatsTimer" runat="server" Interval="100" OnTick="regStatsTimer_Tick" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
