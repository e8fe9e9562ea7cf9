// Second-level authentication, shared by the pages that ask for a cipher before an action.

function GenerateCipher(iPageNo) {
    $.get('GenerateCipher.ashx', { UserId: strUserId }, function (strMsg) {
        $('#lblCipherMsg').text(strMsg);
    });
    return false;
}

// Closes the popup and carries out the action of page iPageNo, with txtOtp in the form.
function AuthenticateOtp(iPageNo) {
    if ($('#txtOtp').val() == '') {
        $('#lblAuthMsg').text('Please enter the cipher.');
        return false;
    }
    $.modal.close();
    if (iPageNo == CONST_POSCONVERSION_PAGENO) {
        __doPostBack('imgSubmit', '');
    }
    return false;
}

function Cancel() {
    $.modal.close();
    $('#txtOtp').val('');
    $('#lblAuthMsg').text('');
    return false;
}

function OpenCipherTnC() {
    window.open('CipherTnC.htm');
    return false;
}
