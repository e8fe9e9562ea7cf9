// Numbers the shared script registrationJS.js uses to know which page is authenticating.
var CONST_POSCONVERSION_PAGENO = 1;

// The login mode that asks for a cipher before a conversion: FT.Constant.Constants.C_I_LOGINMODE_SECONDLEVEL.
var CONST_LOGINMODE_SECONDLEVEL = 2;
