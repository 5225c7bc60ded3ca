namespace QuadaVio
{
    public partial class PortalHome
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm AdminForm;

        protected global::System.Web.UI.WebControls.TextBox txtUsername;

        protected global::System.Web.UI.WebControls.TextBox txtpwd;

        protected global::System.Web.UI.WebControls.Button LoginButton;
    }
}
