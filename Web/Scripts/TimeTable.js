// TotalHours(start, end, hidden, shown): the hours from the start text box's date-time to the end
// one's (yyyy-MM-dd HH:mm or any form Date.parse reads), into the hidden field the page saves
// and the read-only text box.
function TotalHours(start, end, hidden, shown) {
    function parse(id) {
        var text = document.getElementById(id).value.replace(' ', 'T');
        var time = Date.parse(text);
        return isNaN(time) ? Date.parse(document.getElementById(id).value) : time;
    }
    var hours = (parse(end) - parse(start)) / 3600000;
    var value = isNaN(hours) ? '' : String(Math.round(hours * 100) / 100);
    document.getElementById(hidden).value = value;
    document.getElementById(shown).value = value;
}

// SelectedRows(hidden): the ids of the list's checked rows, comma separated, into the hidden field.
function SelectedRows(hidden) {
    var ids = [], boxes = document.querySelectorAll('input[type=checkbox][name$=chkSelect]');
    for (var i = 0; i < boxes.length; i++)
        if (boxes[i].checked) ids.push(boxes[i].value);
    document.getElementById(hidden).value = ids.join(',');
}
