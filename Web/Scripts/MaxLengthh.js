// MaxLengthh(message): keeps every textarea with a maxlength attribute within that length
// (browsers and ASP.NET multi-line text boxes do not all do it) and tells the user
// "<message> <length>" when the typed or pasted text was cut.
function MaxLengthh(message) {
    var areas = document.getElementsByTagName('textarea');
    for (var i = 0; i < areas.length; i++) {
        var max = parseInt(areas[i].getAttribute('maxlength'), 10);
        if (isNaN(max)) continue;
        areas[i].onkeyup = areas[i].onchange = areas[i].onpaste = (function (area, max) {
            return function () {
                setTimeout(function () {
                    if (area.value.length > max) {
                        area.value = area.value.substring(0, max);
                        alert(message + ' ' + max);
                    }
                }, 0);
            };
        })(areas[i], max);
    }
}
