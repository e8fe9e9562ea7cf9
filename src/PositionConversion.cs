using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FT.Constant;
using FTWebControl;
using GenericBL;
using TradingBL;

/// <summary>
/// Code-behind of ~/Tablet/PositionConversionTablet.aspx. The terminal opens the page for one open
/// position of the user and passes that position in the query string.
/// </summary>
public class PositionConversion : FT.BasePage
{
    private static readonly string[] _astrProductTypes =
    {
        Constants.C_S_PRODUCTTYPE_MARGIN_TEXT, Constants.C_S_PRODUCTTYPE_DELIVERY_TEXT, Constants.C_S_PRODUCTTYPE_MTF_TEXT,
        Constants.C_S_PRODUCTTYPE_MP_TEXT, Constants.C_S_PRODUCTTYPE_PTST_TEXT, Constants.C_S_PRODUCTTYPE_INTRADAY_TEXT,
        Constants.C_S_PRODUCTTYPE_CARRYFORWARD_TEXT, Constants.C_S_PRODUCTTYPE_AMO_MARGIN_TEXT, Constants.C_S_PRODUCTTYPE_AMO_DELIVERY_TEXT,
        Constants.C_S_PRODUCTTYPE_AMO_INTRADAY_TEXT, Constants.C_S_PRODUCTTYPE_AMO_CARRYFORWARD_TEXT
    };

    protected HtmlForm frmPosConv;
    protected HtmlInputHidden hidPosQty;
    protected HtmlGenericControl ocDiv, divConv, divDisplayCipher, divGenCipher, divDisclaimer;
    protected FTWebLabel FTWebLabel1, FTWebLabel2, FTWebLabel3, FTWebLabel4, lblScripDesc, lblStatus, lblAuthMsg, lblCipherMsg;
    protected DropDownList drpFromProduct, drpToProduct;
    protected TextBox txtFromProductTablet, txtQty;
    protected FTWebButton imgSubmit, ImageCLear, btnAuth, btnCancel;
    protected FTWebLinkButton hpGenerateCipher;
    protected FTWebLiteral tnc;
    protected CustomValidator cvPosCon;
    protected ValidationSummary vsPosConv;
    protected HtmlInputPassword txtOtp;

    protected string passwordCaption, strOrigPos, strBuyOrSell, strProdType, strScripDet;
    protected int iMktLot, _iMktSegID;

    protected void Page_Load(object sender, EventArgs e)
    {
        strOrigPos = Request.QueryString["OrigPos"];
        strBuyOrSell = Request.QueryString["BuySell"];
        strProdType = Request.QueryString["ProdType"];
        strScripDet = Request.QueryString["ScripDet"];
        iMktLot = Convert.ToInt32(Request.QueryString["MktLot"]);
        _iMktSegID = Convert.ToInt32(Request.QueryString["MktSegID"]);
        passwordCaption = "Cipher :";
        btnAuth.Text = "Authenticate";

        if (!IsPostBack)
        {
            lblScripDesc.Text = strScripDet;
            drpFromProduct.Items.Add(strProdType);
            txtFromProductTablet.Text = strProdType;
            drpToProduct.Items.Add(new ListItem("--Select--", ""));
            foreach (string strProduct in _astrProductTypes)
            {
                if (strProduct != strProdType)
                {
                    drpToProduct.Items.Add(strProduct);
                }
            }
        }
    }

    /// <summary>
    /// The same quantity rules as ValidateSubmit in PositionConversion.js. The browser's checks can
    /// be bypassed, so the server parses and checks the quantity again; the message names the rule.
    /// </summary>
    protected void cvPosCon_ServerValidate(object source, ServerValidateEventArgs args)
    {
        int iQty;
        string strQty = txtQty.Text.Trim();
        string strMsg = "";
        if (strQty == "")
        {
            strMsg = "Please enter the quantity.";
        }
        else if (!int.TryParse(strQty, out iQty) || iQty <= 0)
        {
            strMsg = "Quantity must be a whole number above zero.";
        }
        else if (iQty > Convert.ToInt32(strOrigPos))
        {
            strMsg = "Quantity cannot exceed the open position of " + strOrigPos + ".";
        }
        else if (iQty % iMktLot != 0)
        {
            strMsg = "Quantity must be a multiple of the market lot of " + iMktLot + ".";
        }
        else if (drpToProduct.SelectedValue == "")
        {
            strMsg = "Please select the product to convert to.";
        }
        cvPosCon.ErrorMessage = strMsg;
        args.IsValid = strMsg == "";
    }

    /// <summary>
    /// imgSubmit's own validation group is the empty one, so the quantity rules of group
    /// "RequiredField" run here. A user whose login mode asks for the second level must pass the
    /// cipher from the popup first. A refusal is shown in vsPosConv through cvPosCon.
    /// </summary>
    protected void imgSubmit_Click(object sender, EventArgs e)
    {
        lblStatus.Text = "";
        Validate("RequiredField");
        if (!IsValid)
        {
            return;
        }

        string strMessage;
        if (iLoginMode == Constants.C_I_LOGINMODE_SECONDLEVEL && !new SecondLevelAuthBL().AuthenticateCipher(strUserId, txtOtp.Value))
        {
            strMessage = "Invalid cipher. Please generate a new cipher and try again.";
        }
        else if (new PositionConversionBL().ConvertPosition(strUserId, strScripDet, strBuyOrSell, strProdType, drpToProduct.SelectedValue, Convert.ToInt32(txtQty.Text), out strMessage))
        {
            lblStatus.Text = strMessage;
            return;
        }
        cvPosCon.ErrorMessage = strMessage;
        cvPosCon.IsValid = false;
    }
}

/// <summary>
/// Issues a one-time cipher to the user named in the query string, for GenerateCipher in
/// registrationJS.js, and answers with the message to show.
/// </summary>
public class GenerateCipherHandler : IHttpHandler
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "text/plain";
        context.Response.Write(new SecondLevelAuthBL().GenerateCipher(context.Request.QueryString["UserId"]));
    }
}
