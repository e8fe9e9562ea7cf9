// Set by the page's ready function from the position it was opened with.
var strOrigPos, strBuySell, strProdType, strScripDet, strUserId, strOcToken, strLoginMode, strMktLot, sMktSegID;

// Enter in the quantity box submits as the Submit button does.
function SubmitPosConvDet(event) {
    if (event.keyCode == 13) {
        $('#imgSubmit').click();
        return false;
    }
    return true;
}

// Submit posts back only when the quantity rules hold. A user whose login mode asks for the second
// level gets the cipher popup instead; AuthenticateOtp then posts back.
function SetPosConvDetails() {
    if (!Page_ClientValidate('RequiredField')) {
        return false;
    }
    if (strLoginMode == CONST_LOGINMODE_SECONDLEVEL) {
        $('#divDisplayCipher, #divGenCipher, #divDisclaimer').show();
        $('#divpopupSecondLevelAuth').modal();
        return false;
    }
    return true;
}

function Clear() {
    $('#txtQty').val('');
    $('#lblStatus').text('');
    $('#vsPosConv').empty().hide();
    $('#drpToProduct').prop('selectedIndex', 0);
    return false;
}

// cvPosCon's client function: the same rules as cvPosCon_ServerValidate on the server.
function ValidateSubmit(source, args) {
    var strQty = $.trim($('#txtQty').val());
    var iQty = parseInt(strQty, 10);
    var strMsg = '';
    if (strQty == '') {
        strMsg = 'Please enter the quantity.';
    } else if (!/^\d+$/.test(strQty) || iQty <= 0) {
        strMsg = 'Quantity must be a whole number above zero.';
    } else if (iQty > parseInt(strOrigPos, 10)) {
        strMsg = 'Quantity cannot exceed the open position of ' + strOrigPos + '.';
    } else if (iQty % parseInt(strMktLot, 10) != 0) {
        strMsg = 'Quantity must be a multiple of the market lot of ' + strMktLot + '.';
    } else if ($('#drpToProduct').val() == '') {
        strMsg = 'Please select the product to convert to.';
    }
    source.errormessage = strMsg;
    args.IsValid = strMsg == '';
}
