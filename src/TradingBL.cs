namespace TradingBL
{
    /// <summary>
    /// Sends a position conversion to the trading server and hands back its answer.
    /// </summary>
    public class PositionConversionBL
    {
        /// <summary>
        /// Converts iQty of the user's position in strScrip on side strBuyOrSell from strFromProduct
        /// to strToProduct. strMessage carries the server's answer, a success or the reason for a
        /// refusal.
        /// </summary>
        public bool ConvertPosition(string strUserId, string strScrip, string strBuyOrSell, string strFromProduct, string strToProduct, int iQty, out string strMessage)
        {
            return Stubs.TradingServer.ConvertPosition(strUserId, strScrip, strBuyOrSell, strFromProduct, strToProduct, iQty, out strMessage);
        }
    }
}
