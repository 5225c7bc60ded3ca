namespace QuadaVio
{
    public partial class Admin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm AdminForm;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
