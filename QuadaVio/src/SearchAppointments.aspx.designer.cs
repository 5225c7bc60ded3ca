namespace QuadaVio
{
    public partial class SearchAppointments
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel Analytic_Stats;

        protected global::System.Web.UI.WebControls.DropDownList cbDaySelect;

        protected global::System.Web.UI.WebControls.DropDownList cbStatusSelect;

        protected global::System.Web.UI.WebControls.Button btnDaySearch;

        protected global::System.Web.UI.WebControls.Image imgLoader;

        protected global::System.Web.UI.WebControls.GridView gvAppointmentSummary;

        protected global::System.Web.UI.Timer regStatsTimer;
    }
}
