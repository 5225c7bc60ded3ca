namespace QuadaVio
{
    public partial class DoctorRegistrations
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UP_Today_Stats;

        protected global::System.Web.UI.WebControls.Image imgLoader;

        protected global::System.Web.UI.WebControls.GridView gvRegistrationSummary;

        protected global::System.Web.UI.Timer regStatsTimer;
    }
}
