// Lets only digits, and the editing keys (those below a space, or with no character), into a box.
function NumericOnly(event) {
    var iKey = event.which || event.keyCode;
    return iKey < 32 || (iKey >= 48 && iKey <= 57);
}
