namespace FT.Constant
{
    public static class Constants
    {
        public const string C_S_PRODUCTTYPE_MARGIN_TEXT = "MARGIN";
        public const string C_S_PRODUCTTYPE_DELIVERY_TEXT = "DELIVERY";
        public const string C_S_PRODUCTTYPE_MTF_TEXT = "MTF";
        public const string C_S_PRODUCTTYPE_MP_TEXT = "MP";
        public const string C_S_PRODUCTTYPE_PTST_TEXT = "PTST";
        public const string C_S_PRODUCTTYPE_INTRADAY_TEXT = "INTRADAY";
        public const string C_S_PRODUCTTYPE_CARRYFORWARD_TEXT = "CARRYFORWARD";
        public const string C_S_PRODUCTTYPE_AMO_MARGIN_TEXT = "AMO MARGIN";
        public const string C_S_PRODUCTTYPE_AMO_DELIVERY_TEXT = "AMO DELIVERY";
        public const string C_S_PRODUCTTYPE_AMO_INTRADAY_TEXT = "AMO INTRADAY";
        public const string C_S_PRODUCTTYPE_AMO_CARRYFORWARD_TEXT = "AMO CARRYFORWARD";

        /// <summary>
        /// The login mode of a user who confirms a conversion with a one-time cipher; other modes
        /// sign in with a password alone. Constants.js holds the same value for the page's scripts.
        /// </summary>
        public const int C_I_LOGINMODE_SECONDLEVEL = 2;
    }
}
