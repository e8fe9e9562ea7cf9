// Stand-in for the broker's trading server, which holds the users' net positions and converts them
// between product types. It keeps an in-memory position book, read once from the data file that the
// setting PositionsFile names (lines of user|scrip|B or S|product|quantity), moves quantity between
// product types and refuses what the book does not hold.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;

namespace Stubs
{
    public static class TradingServer
    {
        private static readonly object _objBookLock = new object();
        private static Dictionary<string, int> _dictBook;

        public static bool ConvertPosition(string strUserId, string strScrip, string strBuyOrSell, string strFromProduct, string strToProduct, int iQty, out string strMessage)
        {
            lock (_objBookLock)
            {
                if (_dictBook == null)
                {
                    _dictBook = new Dictionary<string, int>();
                    string strFile = Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["PositionsFile"]);
                    foreach (string strLine in File.ReadAllLines(strFile))
                    {
                        int iLast = strLine.LastIndexOf('|');
                        if (iLast > 0)
                        {
                            _dictBook[strLine.Substring(0, iLast)] = Convert.ToInt32(strLine.Substring(iLast + 1));
                        }
                    }
                }

                string strFromKey = string.Join("|", strUserId, strScrip, strBuyOrSell, strFromProduct);
                string strToKey = string.Join("|", strUserId, strScrip, strBuyOrSell, strToProduct);
                int iHeld;
                _dictBook.TryGetValue(strFromKey, out iHeld);
                if (iHeld == 0)
                {
                    strMessage = "No open " + strFromProduct + " position in " + strScrip + ".";
                    return false;
                }
                if (iQty > iHeld)
                {
                    strMessage = "Only " + iHeld + " of " + strScrip + " are open in " + strFromProduct + ".";
                    return false;
                }

                int iToHeld;
                _dictBook.TryGetValue(strToKey, out iToHeld);
                _dictBook[strFromKey] = iHeld - iQty;
                _dictBook[strToKey] = iToHeld + iQty;
                strMessage = iQty + " of " + strScrip + " converted from " + strFromProduct + " to " + strToProduct + ".";
                return true;
            }
        }
    }
}
