// Stand-in for the SimpleModal jQuery plugin: only $.fn.modal and $.modal.close, as the scripts call
// them. The popup is shown in place, over the page, so it stays inside the form and its inputs post.
(function ($) {
    var jqOpen = null;

    $.fn.modal = function () {
        jqOpen = this.css({ position: 'fixed', top: '20%', left: '10%', zIndex: 1000, background: '#fff', border: '1px solid #888', padding: '10px' }).show();
        return this;
    };

    $.modal = {
        close: function () {
            if (jqOpen) {
                jqOpen.hide();
                jqOpen = null;
            }
        }
    };
})(jQuery);
