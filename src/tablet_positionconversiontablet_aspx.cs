/*
 * Builds and renders the tablet page for converting an open position from one product type to
 * another, on top of the PositionConversion base page. FrameworkInitialize builds a control tree
 * of two children, the head and the form. A custom render delegate then writes the page, the head
 * and the form. The delegates find controls by their position in Controls, so the order in which
 * BuildHead and BuildForm add children must match the order the render methods expect. Values held
 * by the base page reach the browser as JavaScript globals. jQuery assigns them on document ready,
 * and the loaded scripts use them for validation, submission and second-level OTP authentication.
 */
using System;





using System.Web;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;



using TradingBL;
using GenericBL;
using FTWebControl;

namespace ASP
{
public class tablet_positionconversiontablet_aspx
    : PositionConversion
{
    public tablet_positionconversiontablet_aspx()
    {
        AppRelativeVirtualPath = "~/Tablet/PositionConversionTablet.aspx";
    }

    protected override void FrameworkInitialize()
    {
        // The base class runs first, then the tree is built. ValidateInput comes last and only
        // marks Form, QueryString and Cookies to be checked for potentially dangerous content when
        // they are first read.
        base.FrameworkInitialize();
        BuildControlTree();
        Request.ValidateInput();
    }

    private void BuildControlTree()
    {
        // Culture is set before any control is created, so labels and formatting built below use
        // it.
        InitializeCulture();
        // The head is added first and the form second, so they sit at Controls[0] and Controls[1];
        // RenderPage reads them by those indexes.
        AddParsedSubObject(BuildHead());
        AddParsedSubObject(BuildForm());
        // With a render delegate set, the page's output comes entirely from RenderPage rather than
        // from rendering each child in turn.
        SetRenderMethodDelegate(RenderPage);
    }

    private HtmlHead BuildHead()
    {
        // The title holds only a whitespace literal, so the page has an empty title element.
        HtmlTitle title = new HtmlTitle();
        ((IParserAccessor)title).AddParsedSubObject(new LiteralControl("\r\n       "));

        HtmlHead head = new HtmlHead("head");
        ((IParserAccessor)head).AddParsedSubObject(title);
        // The title is the head's only parsed child, which is why RenderHead can render it as
        // Controls[0].
        head.SetRenderMethodDelegate(RenderHead);
        return head;
    }

    private void RenderHead(HtmlTextWriter writer, Control container)
    {
        container.Controls[0].RenderControl(writer);
        // strCSS from the base page is written as given, directly after the title and before any
        // script.
        writer.Write(strCSS);

        // Scripts load in this order, and jQuery comes first because the plugin, the page scripts
        // and the ready handler in RenderPage all use $.
        string[] scripts = { "jquery.js", "jquery.simplemodal.js", "Constants.js", "Global.js", "Function.js", "PositionConversion.js", "registrationJS.js" };
        foreach (string script in scripts)
        {
            writer.Write("\r\n    <script language=\"javascript\" type=\"text/javascript\" src=\"");
            // JSFolder is joined directly to each file name, so it must already end with its own
            // path separator.
            writer.Write(FT.BasePage.JSFolder);
            writer.Write(script);
            writer.Write("\"></script>");
        }

        // These assignments create global script variables holding the product-type captions that
        // the client scripts compare against.
        writer.Write("\r\n\r\n     <script language=\"javascript\" type=\"text/javascript\">");
        WriteScriptConstant(writer, "C_S_MARGIN_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_MARGIN_TEXT);
        WriteScriptConstant(writer, "C_S_DELIVERY_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_DELIVERY_TEXT);
        WriteScriptConstant(writer, "C_S_MTF_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_MTF_TEXT);
        WriteScriptConstant(writer, "C_S_MP_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_MP_TEXT);
        WriteScriptConstant(writer, "C_S_PTST_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_PTST_TEXT);
        WriteScriptConstant(writer, "C_S_INTRADAY_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_INTRADAY_TEXT);
        WriteScriptConstant(writer, "C_S_CARRYFORWARD_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_CARRYFORWARD_TEXT);
        WriteScriptConstant(writer, "C_S_AMO_MARGIN_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_AMO_MARGIN_TEXT);
        WriteScriptConstant(writer, "C_S_AMO_DELIVERY_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_AMO_DELIVERY_TEXT);
        WriteScriptConstant(writer, "C_S_AMO_INTRADAY_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_AMO_INTRADAY_TEXT);
        WriteScriptConstant(writer, "C_S_AMO_CARRYFORWARD_TXT", FT.Constant.Constants.C_S_PRODUCTTYPE_AMO_CARRYFORWARD_TEXT);
        writer.Write("\r\n    </script>\r\n");
    }

    private static string JsString(object value)
    {
        return HttpUtility.JavaScriptStringEncode(Convert.ToString(value));
    }

    private static void WriteScriptConstant(HtmlTextWriter writer, string name, object value)
    {
        // Writes one line of the form NAME = "value"; for example, C_S_MTF_TXT = "text", where the
        // value is written as it comes.
        writer.Write("\r\n         " + name + " = \"");
        writer.Write(value);
        writer.Write("\";");
    }

    private FTWebLabel CreateLabel(string id, string cssClass, string text)
    {
        FTWebLabel label = new FTWebLabel();
        // The page's skin is applied before the ID, class and text are set, so these explicit
        // values take precedence over the skin.
        label.ApplyStyleSheetSkin(this);
        label.ID = id;
        label.Attributes["class"] = cssClass;
        label.Text = text;
        return label;
    }

    private HtmlGenericControl CreateDiv(string id, string cssClass, string style, params Control[] children)
    {
        HtmlGenericControl div = new HtmlGenericControl("div");
        div.ID = id;
        // A null class or style leaves the attribute off. An empty string, as divConv passes,
        // still writes an empty class attribute.
        if (cssClass != null)
        {
            div.Attributes["class"] = cssClass;
        }
        if (style != null)
        {
            div.Attributes["style"] = style;
        }
        IParserAccessor parser = div;
        // Children are appended in argument order, which is the order they render in.
        foreach (Control child in children)
        {
            parser.AddParsedSubObject(child);
        }
        return div;
    }

    private HtmlForm BuildForm()
    {
        frmPosConv = new HtmlForm();
        frmPosConv.ID = "frmPosConv";
        // Each control is added in the order RenderForm pairs them with its markup strings: index
        // 0 is hidPosQty and index 23 is divDisclaimer. Inserting, removing or reordering a
        // control shifts every later pairing.
        IParserAccessor form = frmPosConv;

        hidPosQty = new HtmlInputHidden();
        hidPosQty.ID = "hidPosQty";
        hidPosQty.Value = "";
        form.AddParsedSubObject(hidPosQty);

        // ocDiv starts hidden. RenderPage binds the handle_AutoRefresh event to it by its
        // ClientID.
        ocDiv = CreateDiv("ocDiv", "subscriber ocResponse", "display: none", new LiteralControl("\r\n    "));
        form.AddParsedSubObject(ocDiv);

        divConv = CreateDiv("divConv", "", null, new LiteralControl("Convert Position"));
        form.AddParsedSubObject(divConv);

        FTWebLabel4 = CreateLabel("FTWebLabel4", "stTxt", "Scrip Desc:");
        form.AddParsedSubObject(FTWebLabel4);

        lblScripDesc = new FTWebLabel();
        lblScripDesc.ApplyStyleSheetSkin(this);
        lblScripDesc.CssClass = "label";
        lblScripDesc.ID = "lblScripDesc";
        lblScripDesc.Text = "";
        form.AddParsedSubObject(lblScripDesc);

        FTWebLabel1 = CreateLabel("FTWebLabel1", "txtbd", "From Product :");
        form.AddParsedSubObject(FTWebLabel1);

        drpFromProduct = new DropDownList();
        drpFromProduct.ApplyStyleSheetSkin(this);
        drpFromProduct.ID = "drpFromProduct";
        drpFromProduct.CssClass = "dropdownSize";
        form.AddParsedSubObject(drpFromProduct);

        txtFromProductTablet = new TextBox();
        txtFromProductTablet.ApplyStyleSheetSkin(this);
        txtFromProductTablet.ID = "txtFromProductTablet";
        // This text box is kept in the form but hidden with inline style.
        txtFromProductTablet.Attributes["style"] = "display:none";
        form.AddParsedSubObject(txtFromProductTablet);

        FTWebLabel2 = CreateLabel("FTWebLabel2", "txtbd", "To Product :");
        form.AddParsedSubObject(FTWebLabel2);

        drpToProduct = new DropDownList();
        drpToProduct.ApplyStyleSheetSkin(this);
        drpToProduct.ID = "drpToProduct";
        drpToProduct.CssClass = "dropdownSize";
        drpToProduct.TabIndex = 1;
        form.AddParsedSubObject(drpToProduct);

        FTWebLabel3 = CreateLabel("FTWebLabel3", "txtbd", "Quantity :");
        form.AddParsedSubObject(FTWebLabel3);

        txtQty = new TextBox();
        txtQty.ApplyStyleSheetSkin(this);
        txtQty.CssClass = "txtboxSizeNormal";
        txtQty.ID = "txtQty";
        txtQty.Text = "";
        // With MaxLength 4, at most four digits can be typed, so 9999 is the largest quantity
        // entered here.
        txtQty.MaxLength = 4;
        // The key handlers call client functions from the scripts loaded in RenderHead: Enter
        // handling on key down and digit filtering on key press.
        txtQty.Attributes["onkeydown"] = "javascript:return SubmitPosConvDet(window.event);";
        txtQty.Attributes["onkeypress"] = "javascript:return NumericOnly(event);";
        form.AddParsedSubObject(txtQty);

        imgSubmit = new FTWebButton();
        imgSubmit.ApplyStyleSheetSkin(this);
        imgSubmit.ID = "imgSubmit";
        // If SetPosConvDetails returns false, the postback is cancelled. Otherwise the postback
        // raises imgSubmit_Click on the server.
        imgSubmit.OnClientClick = "javascript:return SetPosConvDetails();";
        imgSubmit.CssClass = "btn";
        imgSubmit.Text = "Submit";
        imgSubmit.Click += new EventHandler(imgSubmit_Click);
        form.AddParsedSubObject(imgSubmit);

        ImageCLear = new FTWebButton();
        ImageCLear.ApplyStyleSheetSkin(this);
        ImageCLear.ID = "ImageCLear";
        ImageCLear.OnClientClick = "javascript:return Clear();";
        ImageCLear.CssClass = "btn";
        ImageCLear.Text = "Clear";
        form.AddParsedSubObject(ImageCLear);

        cvPosCon = new CustomValidator();
        cvPosCon.ApplyStyleSheetSkin(this);
        cvPosCon.ID = "cvPosCon";
        // The validator and the summary share the RequiredField group, so the summary lists this
        // validator's message.
        cvPosCon.ValidationGroup = "RequiredField";
        cvPosCon.ClientValidationFunction = "ValidateSubmit";
        // ValidateSubmit runs in the browser, and cvPosCon_ServerValidate runs on postback for the
        // same check.
        cvPosCon.ServerValidate += new ServerValidateEventHandler(cvPosCon_ServerValidate);
        form.AddParsedSubObject(cvPosCon);

        vsPosConv = new ValidationSummary();
        vsPosConv.ApplyStyleSheetSkin(this);
        vsPosConv.ID = "vsPosConv";
        vsPosConv.ValidationGroup = "RequiredField";
        form.AddParsedSubObject(vsPosConv);

        lblStatus = CreateLabel("lblStatus", "bd", "");
        lblStatus.ForeColor = System.Drawing.Color.Lime;
        form.AddParsedSubObject(lblStatus);

        lblAuthMsg = new FTWebLabel();
        lblAuthMsg.ApplyStyleSheetSkin(this);
        lblAuthMsg.ID = "lblAuthMsg";
        lblAuthMsg.CssClass = "tcR txtbd";
        form.AddParsedSubObject(lblAuthMsg);

        lblCipherMsg = new FTWebLabel();
        lblCipherMsg.ApplyStyleSheetSkin(this);
        lblCipherMsg.ID = "lblCipherMsg";
        lblCipherMsg.CssClass = "tcBk txtbd";
        lblCipherMsg.Text = "";
        // The cipher message row starts hidden and wraps lblCipherMsg between two whitespace
        // literals.
        divDisplayCipher = CreateDiv("divDisplayCipher", "row", "display: none",
            new LiteralControl("\r\n                "), lblCipherMsg, new LiteralControl("\r\n            "));
        form.AddParsedSubObject(divDisplayCipher);

        // The OTP field renders as a password input, autocomplete is off, and it accepts at most
        // 12 characters.
        txtOtp = new HtmlInputPassword();
        txtOtp.ID = "txtOtp";
        txtOtp.Attributes["tabindex"] = "1";
        txtOtp.MaxLength = 12;
        txtOtp.Attributes["autocomplete"] = "off";
        txtOtp.Attributes["class"] = "txtboxSizeNormal";
        form.AddParsedSubObject(txtOtp);

        btnAuth = new FTWebButton();
        btnAuth.ApplyStyleSheetSkin(this);
        btnAuth.ID = "btnAuth";
        btnAuth.TabIndex = 2;
        btnAuth.CssClass = "btn pR3";
        // CONST_POSCONVERSION_PAGENO is a script value, so AuthenticateOtp gets this page's number
        // on the client.
        btnAuth.OnClientClick = "javascript:return AuthenticateOtp(CONST_POSCONVERSION_PAGENO);";
        form.AddParsedSubObject(btnAuth);

        btnCancel = new FTWebButton();
        btnCancel.ApplyStyleSheetSkin(this);
        btnCancel.ID = "btnCancel";
        btnCancel.Text = "Cancel";
        btnCancel.TabIndex = 3;
        btnCancel.CssClass = "btn pR3";
        btnCancel.OnClientClick = "javascript:return Cancel();";
        form.AddParsedSubObject(btnCancel);

        hpGenerateCipher = new FTWebLinkButton();
        hpGenerateCipher.ApplyStyleSheetSkin(this);
        hpGenerateCipher.ID = "hpGenerateCipher";
        hpGenerateCipher.Text = "Generate Cipher";
        hpGenerateCipher.TabIndex = 4;
        hpGenerateCipher.CssClass = "lnkTxt";
        hpGenerateCipher.OnClientClick = "javascript:return GenerateCipher(CONST_POSCONVERSION_PAGENO);";
        divGenCipher = CreateDiv("divGenCipher", "row", "display: none",
            new LiteralControl("\r\n                "), hpGenerateCipher, new LiteralControl("\r\n            "));
        form.AddParsedSubObject(divGenCipher);

        tnc = new FTWebLiteral();
        tnc.ID = "tnc";
        tnc.Text = "Disclaimer";
        // The disclaimer link is literal markup wrapped around the tnc literal, so only the link
        // text can change on the server.
        divDisclaimer = CreateDiv("divDisclaimer", null, "display: none;",
            new LiteralControl("\r\n                <a href=\"#\" class=\"lnkTxtB txtbd\" style=\"cursor: pointer;\" tabindex=\"5\" title=\"Terms & Conditions\"\r\n                    onclick=\"javascript:return OpenCipherTnC(); \">\r\n                    "),
            tnc,
            new LiteralControl("</a>\r\n            "));
        form.AddParsedSubObject(divDisclaimer);

        frmPosConv.SetRenderMethodDelegate(RenderForm);
        return frmPosConv;
    }

    private void RenderForm(HtmlTextWriter writer, Control container)
    {
        // Each string holds the markup written before the control at the same index; entry 19 also
        // writes passwordCaption just before txtOtp.
        string[] markupBefore =
        {
            "\r\n    ",
            "\r\n    ",
            "\r\n    <div class=\"box pA2 bc11 w100\">\r\n        <div id=\"profilePageHeader\" class=\"ttlHdr\">\r\n            ",
            "\r\n        </div>\r\n        <div>\r\n            ",
            "\r\n            ",
            "\r\n        </div>\r\n        <br />\r\n        <div>\r\n            <div class=\"col_1_5_pop\">\r\n                \r\n                    ",
            "\r\n                     ",
            "\r\n                    ",
            "\r\n            </div>\r\n            <div class=\"col_1_5_pop\">\r\n                ",
            "\r\n                 ",
            "\r\n            </div>\r\n              \r\n             <div class=\"col_1_5_pop\">\r\n                ",
            "\r\n                ",
            "\r\n             </div>\r\n            \r\n            \r\n        </div>\r\n        <br />\r\n        <div>\r\n            ",
            "\r\n            ",
            "\r\n            ",
            "\r\n            ",
            "\r\n            <br />\r\n            ",
            "\r\n        </div>\r\n        <div id=\"divpopupSecondLevelAuth\" class=\"popupSecondLevelAuth\" title=\"Second Level Authentication\" style=\"display:none;\">\r\n            <div class=\"row\">\r\n                ",
            "\r\n                </br>\r\n            </div>\r\n            ",
            "\r\n            " + passwordCaption + " \r\n            <span class=\"formw\">\r\n                ",
            "\r\n                ",
            "\r\n                ",
            "\r\n            </span>\r\n            ",
            "\r\n            "
        };

        // Index i pairs markupBefore[i] with Controls[i], so the order of entries above is the
        // page layout. For example, entry 17 opens the second-level-auth popup before lblAuthMsg,
        // and entry 18 closes its first row before divDisplayCipher.
        for (int index = 0; index < markupBefore.Length; index++)
        {
            // The loop is bounded by the length of markupBefore, and a control past that count
            // would be built but never rendered.
            writer.Write(markupBefore[index]);
            container.Controls[index].RenderControl(writer);
        }
        // Closes the outer box div opened in entry 2 and the div opened in entry 12, the one that
        // holds the buttons and status labels.
        writer.Write("\r\n        </div>\r\n    </div>\r\n    ");
    }

    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
        // Controls[0] is the head, as built in BuildControlTree.
        container.Controls[0].RenderControl(writer);

        // The inline script is written before the form, but its body only runs on document ready,
        // once the form's elements exist.
        writer.Write("\r\n<body>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            strOrigPos = '");
        // String values pass through JsString before they go into single-quoted literals.
        writer.Write(JsString(strOrigPos));
        writer.Write("';\r\n            strBuySell = '");
        writer.Write(JsString(strBuyOrSell));
        writer.Write("';\r\n            strProdType = '");
        writer.Write(JsString(strProdType));
        writer.Write("';\r\n            strScripDet = '");
        writer.Write(JsString(strScripDet));
        writer.Write("';\r\n\r\n            strUserId = '");
        writer.Write(JsString(strUserId));
        writer.Write("';\r\n            strOcToken = '");
        writer.Write(JsString(strOcToken));
        writer.Write("';\r\n            strLoginMode = '");
        // The numeric values are written inside quotes, so the browser sees them as strings; a
        // market lot of 50 becomes strMktLot = '50'.
        writer.Write(iLoginMode);
        writer.Write("';\r\n            strMktLot = '");
        writer.Write(iMktLot);
        writer.Write("';\r\n            sMktSegID = '");
        writer.Write(_iMktSegID);
        // lazyOpenOrdWind is called on the parent window, so the page expects to load inside a
        // frame whose parent defines it.
        writer.Write("';\r\n            window.parent.lazyOpenOrdWind();\r\n            $('#");
        // ClientID is used because the rendered id can differ from ocDiv's server ID, and the
        // jQuery selector must match the rendered id.
        writer.Write(ocDiv.ClientID);
        writer.Write("').bind('handle_AutoRefresh', function (e, bStartStop) {\r\n                UpdateSocketStatus(bStartStop);\r\n            });\r\n        });\r\n    </script>\r\n    ");

        // Controls[1] is the form, which renders through RenderForm.
        container.Controls[1].RenderControl(writer);
        writer.Write("\r\n</body>\r\n</html>\r\n");
    }
}
}
