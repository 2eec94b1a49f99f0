// XPCalendar's client script: the drop-down month grid that its button opens, and the check
// that its text field runs on change.

var calendarBox = null;

// Reads ColorList.ToString() (StartColor='#9DBCEA';EndColor='White';...) into an object.
function calendarColours(text)
{
	var colours = {};
	var parts = (text || "").split(";");
	for (var i = 0; i < parts.length; i++)
	{
		var pair = parts[i].split("=");
		if (pair.length == 2) colours[pair[0]] = pair[1].replace(/'/g, "");
	}
	return colours;
}

function twoDigits(n)
{
	return (n < 10 ? "0" : "") + n;
}

// Opens the grid under the field (or closes it when it is open); picking a day writes it as
// yyyy-MM-dd and posts the form back.
function popCalendar(field, colours)
{
	if (calendarBox != null)
	{
		calendarBox.parentNode.removeChild(calendarBox);
		calendarBox = null;
		return;
	}
	var c = calendarColours(colours);
	var shown = new Date(field.value.replace(/-/g, "/"));
	if (isNaN(shown)) shown = new Date();
	var rect = field.getBoundingClientRect();
	calendarBox = document.createElement("div");
	calendarBox.style.cssText = "position:absolute;z-index:1000;background:white;font:12px sans-serif;border:1px solid " + c.BorderColor +
		";left:" + (rect.left + window.pageXOffset) + "px;top:" + (rect.bottom + window.pageYOffset) + "px";
	document.body.appendChild(calendarBox);
	drawCalendar(field, c, shown.getFullYear(), shown.getMonth(), shown);
}

function drawCalendar(field, c, year, month, selected)
{
	var first = new Date(year, month, 1);
	var days = new Date(year, month + 1, 0).getDate();
	var html = "<table cellspacing=0 cellpadding=2 style='border-collapse:collapse;text-align:center'>" +
		"<tr style='background:linear-gradient(" + c.StartColor + "," + c.EndColor + ")'>" +
		"<td style='cursor:pointer' data-move='-1'>&lt;</td><td colspan=5>" + year + "-" + twoDigits(month + 1) + "</td>" +
		"<td style='cursor:pointer' data-move='1'>&gt;</td></tr><tr style='background:" + c.WeekBackColor + "'>";
	var week = "\u65e5\u4e00\u4e8c\u4e09\u56db\u4e94\u516d";
	for (var w = 0; w < 7; w++) html += "<td>" + week.charAt(w) + "</td>";
	html += "</tr><tr>";
	for (var blank = 0; blank < first.getDay(); blank++) html += "<td></td>";
	for (var d = 1; d <= days; d++)
	{
		var picked = year == selected.getFullYear() && month == selected.getMonth() && d == selected.getDate();
		html += "<td data-day='" + d + "' style='cursor:pointer;border:1px solid " + c.GridColor +
			(picked ? ";background:" + c.HightColor : "") + "'>" + d + "</td>";
		if ((first.getDay() + d) % 7 == 0 && d < days) html += "</tr><tr>";
	}
	calendarBox.innerHTML = html + "</tr></table>";
	calendarBox.onmouseover = function (e)
	{
		if (e.target.getAttribute("data-day")) e.target.style.borderColor = c.CurrentColor;
	};
	calendarBox.onmouseout = function (e)
	{
		if (e.target.getAttribute("data-day")) e.target.style.borderColor = c.GridColor;
	};
	calendarBox.onclick = function (e)
	{
		var move = e.target.getAttribute("data-move");
		var day = e.target.getAttribute("data-day");
		if (move)
		{
			var next = new Date(year, month + parseInt(move, 10), 1);
			drawCalendar(field, c, next.getFullYear(), next.getMonth(), selected);
		}
		else if (day)
		{
			field.value = year + "-" + twoDigits(month + 1) + "-" + twoDigits(parseInt(day, 10));
			calendarBox.parentNode.removeChild(calendarBox);
			calendarBox = null;
			field.form.submit();
		}
	};
}

// Runs from the text field's onchange: says so when its text is not a date.
function validateDate()
{
	var field = window.event.srcElement;
	if (field.value != "" && isNaN(new Date(field.value.replace(/-/g, "/"))))
	{
		alert("\u4e0d\u662f\u6709\u6548\u7684\u65e5\u671f: " + field.value);
	}
}
