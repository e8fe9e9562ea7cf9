/*
 * Drives the position conversion page over HTTP as a browser would: each test opens the page with
 * a query string, posts the form back with chosen values and checks the rendered HTML. The server
 * keeps its position book and issued ciphers in memory across requests, so a conversion stays in
 * effect for later tests in the same run.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Runs against the site that run.sh serves on 127.0.0.1:$PORT, with the position book of
/// stubs/positions.txt as the trading-server stand-in loaded it.
/// </summary>
public class PageTests
{
    private static readonly string strPageUrl = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/Tablet/PositionConversionTablet.aspx";

    /// <summary>
    /// Opens the page with strQuery, then posts Submit with the given values as the form holds them.
    /// </summary>
    private static string Submit(string strQuery, string strQty, string strToProduct, string strOtp = "")
    {
        using (WebClient client = new WebClient())
        {
            string strPage = client.DownloadString(strPageUrl + strQuery);
            NameValueCollection form = new NameValueCollection();
            // Copies each field whose name starts with two underscores, such as __VIEWSTATE,
            // exactly as rendered, so the server treats the post as a postback of that page; the
            // pattern only matches attributes in the order name, id, value.
            foreach (Match match in Regex.Matches(strPage, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            {
                form[match.Groups[1].Value] = match.Groups[2].Value;
            }
            form["txtQty"] = strQty;
            form["drpToProduct"] = strToProduct;
            form["txtOtp"] = strOtp;
            // Naming imgSubmit in the form makes the server raise its click handler.
            form["imgSubmit"] = "Submit";
            // The query string goes with the post too, because OnInit and Page_Load read the user
            // and position from it on every request.
            return Encoding.UTF8.GetString(client.UploadValues(strPageUrl + strQuery, form));
        }
    }

    [Fact]
    public void OpensPageForPosition()
    {
        string strPage = new WebClient().DownloadString(strPageUrl + "?UserId=U1001&LoginMode=1&OrigPos=50&BuySell=S&ProdType=DELIVERY&ScripDet=INFY-EQ&MktLot=1&MktSegID=3");
        Assert.Contains("id=\"lblScripDesc\" class=\"label\">INFY-EQ</span>", strPage);
        string strFrom = Regex.Match(strPage, "id=\"drpFromProduct\".*?</select>", RegexOptions.Singleline).Value;
        string strTo = Regex.Match(strPage, "id=\"drpToProduct\".*?</select>", RegexOptions.Singleline).Value;
        Assert.Equal(new[] { "DELIVERY" }, Regex.Matches(strFrom, "<option value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        // The "--Select--" entry plus the 10 product types other than DELIVERY gives 11 options.
        Assert.Equal(11, Regex.Matches(strTo, "<option").Count);
        Assert.Contains("value=\"MARGIN\"", strTo);
        Assert.DoesNotContain("value=\"DELIVERY\"", strTo);
        Assert.Contains("value=\"DELIVERY\" name=\"txtFromProductTablet\"", strPage);
        Assert.Contains("strOrigPos = '50';\r\n            strBuySell = 'S';\r\n            strProdType = 'DELIVERY';\r\n            strScripDet = 'INFY-EQ';", strPage);
        Assert.Contains("strUserId = 'U1001';", strPage);
        Assert.Contains("strMktLot = '1';\r\n            sMktSegID = '3';", strPage);
    }

    [Fact]
    public void ConvertsPositionAndRefusesMoreThanRemains()
    {
        string strQuery = "?UserId=U1001&LoginMode=1&OrigPos=100&BuySell=B&ProdType=MARGIN&ScripDet=RELIANCE-EQ&MktLot=1&MktSegID=1";
        Assert.Contains("<span id=\"lblStatus\" class=\"bd\" style=\"color:Lime;\">60 of RELIANCE-EQ converted from MARGIN to DELIVERY.</span>", Submit(strQuery, "60", "DELIVERY"));
        // The first submit left 40 of 100 in MARGIN. This 60 still passes the page's rule (60 ≤
        // OrigPos 100), so the refusal comes from the server's book.
        string strPage = Submit(strQuery, "60", "DELIVERY");
        Assert.Contains("<li>Only 40 of RELIANCE-EQ are open in MARGIN.</li>", strPage);
        Assert.DoesNotContain("converted", strPage);
    }

    [Theory]
    [InlineData("", "MARGIN", "Please enter the quantity.")]
    [InlineData("0", "MARGIN", "Quantity must be a whole number above zero.")]
    [InlineData("1x", "MARGIN", "Quantity must be a whole number above zero.")]
    [InlineData("55", "MARGIN", "Quantity cannot exceed the open position of 50.")]
    [InlineData("12", "MARGIN", "Quantity must be a multiple of the market lot of 5.")]
    [InlineData("10", "", "Please select the product to convert to.")]
    public void RefusesQuantityThatBreaksARule(string strQty, string strToProduct, string strMessage)
    {
        // With OrigPos 50 and lot 5: "55" fails the open-position rule before the lot rule is
        // reached, "12" passes it but 12 % 5 = 2, and "10" passes every quantity rule, leaving
        // only the product check.
        string strPage = Submit("?UserId=U1001&LoginMode=1&OrigPos=50&BuySell=S&ProdType=DELIVERY&ScripDet=INFY-EQ&MktLot=5&MktSegID=1", strQty, strToProduct);
        Assert.Contains("<li>" + strMessage + "</li>", strPage);
        Assert.DoesNotContain("converted", strPage);
    }

    [Fact]
    public void SecondLevelUserConvertsOnlyWithTheIssuedCipher()
    {
        string strQuery = "?UserId=U1002&LoginMode=2&OrigPos=20&BuySell=B&ProdType=MARGIN&ScripDet=TCS-EQ&MktLot=5&MktSegID=1";
        new WebClient().DownloadString(strPageUrl.Replace("PositionConversionTablet.aspx", "GenerateCipher.ashx?UserId=U1002"));
        string strOutbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/cipher-outbox.txt");
        // Each line of the outbox is "user cipher", so Substring(6) drops "U1002 ".
        string strCipher = File.ReadAllLines(strOutbox).Last(l => l.StartsWith("U1002 ")).Substring(6);

        // Issued ciphers run from 100000 to 999999, so "000000" never matches. A failed check
        // leaves the issued cipher in place, so the next submit can still use it.
        Assert.Contains("<li>Invalid cipher. Please generate a new cipher and try again.</li>", Submit(strQuery, "20", "INTRADAY", "000000"));
        Assert.Contains("20 of TCS-EQ converted from MARGIN to INTRADAY.", Submit(strQuery, "20", "INTRADAY", strCipher));
    }
}
