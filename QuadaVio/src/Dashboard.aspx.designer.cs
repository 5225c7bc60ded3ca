namespace QuadaVio
{
    public partial class Dashboard
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UP_Today_Stats;

        protected global::System.Web.UI.WebControls.Image imgLoader1;

        protected global::System.Web.UI.WebControls.Label lbl_Patients_Today_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Doctors_Today_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Herbals_Today_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Appoints_Today_Count;

        protected global::System.Web.UI.Timer todayStatsTimer;

        protected global::System.Web.UI.UpdatePanel UP_Summary_Stats;

        protected global::System.Web.UI.WebControls.Image imgLoader2;

        protected global::System.Web.UI.WebControls.Label lbl_Patients_Month_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Doctors_Month_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Herbals_Month_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Appoints_Month_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Patients_Week_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Doctors_Week_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Herbals_Week_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Appoints_Week_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Patients_Day_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Doctors_Day_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Herbals_Day_Count;

        protected global::System.Web.UI.WebControls.Label lbl_Appoints_Day_Count;

        protected global::System.Web.UI.Timer summaryStatsTimer;
    }
}
