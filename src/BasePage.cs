using System;
using System.Web.UI;

namespace FT
{
    /// <summary>
    /// The base of the terminal's pages. The pages hold no session state, so the logged-in user's
    /// values come with each request, in its query string.
    /// </summary>
    public class BasePage : Page
    {
        public static string JSFolder = "../JS/";

        protected string strCSS = "<link href=\"../CSS/Tablet.css\" rel=\"stylesheet\" type=\"text/css\" />";
        protected string strUserId;
        protected string strOcToken;
        protected int iLoginMode;

        protected override void OnInit(EventArgs e)
        {
            strUserId = Request.QueryString["UserId"];
            strOcToken = Request.QueryString["OcToken"];
            iLoginMode = Convert.ToInt32(Request.QueryString["LoginMode"]);
            base.OnInit(e);
        }
    }
}
