// The state of the terminal's live-update socket, as the last handle_AutoRefresh event gave it.
var bSocketActive = false;

function UpdateSocketStatus(bStartStop) {
    bSocketActive = bStartStop;
}

// Pages call this on window.parent, the terminal's frame, to open its order window when it is first
// needed. A page opened on its own is its own parent and has no order window to open.
function lazyOpenOrdWind() {
}
