using System.Web.UI.WebControls;

// The terminal's own web controls. The page uses them as the plain ASP.NET controls they extend.
namespace FTWebControl
{
    public class FTWebLabel : Label
    {
    }

    public class FTWebButton : Button
    {
    }

    public class FTWebLinkButton : LinkButton
    {
    }

    public class FTWebLiteral : Literal
    {
    }
}
