namespace QuadaVio
{
    public partial class PatientRegistrationReport
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel Analytic_Stats;

        protected global::System.Web.UI.WebControls.DropDownList cbDaySelect;

        protected global::System.Web.UI.WebControls.Button btnDaySearch;

        protected global::System.Web.UI.WebControls.LinkButton btnExcelDownload;

        protected global::System.Web.UI.WebControls.LinkButton btnPdfDownload;

        protected global::System.Web.UI.WebControls.Image imgLoader;

        protected global::System.Web.UI.WebControls.GridView gvRegistrationSummary;

        protected global::System.Web.UI.Timer regStatsTimer;
    }
}
