/*
 * Tests for the DragonWebControls controls. Most tests place controls on a fresh page through
 * Host, which supplies a request path, query, posted form and optional session, and returns the
 * response as text. Render draws a single control without any page or request. The assertions
 * check the rendered HTML through regular expressions, the postback arguments, the stored session
 * values, the raised events, and the type converter and designer attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using DragonWebControls;
using DragonWebControls.Enum;
using Xunit;

public class DragonTests
{
	/// <summary>
	/// Writes the control straight to a string, with no page or request, so the XPButton tests use
	/// it.
	/// </summary>
	static string Render(Control c)
	{
		StringWriter sw = new StringWriter();
		c.RenderControl(new HtmlTextWriter(sw));
		return sw.ToString();
	}

	/// <summary>
	/// Returns the one input tag whose text contains part. Single throws when no tag or more than
	/// one tag matches, so part must pick out exactly one button.
	/// </summary>
	static string Tag(string html, string part)
	{
		return Regex.Matches(html, "<input[^>]*>").Cast<Match>().Single(m => m.Value.Contains(part)).Value;
	}

	[Fact]
	public void PageHeadShowsButtonsPerPageTypeDisablesThemAndRaisesItsEvents()
	{
		PageHead query = new PageHead { ID = "Q", PageType = enumPageType.Parent_Query };
		PageHead sub = new PageHead { ID = "S", PageType = enumPageType.Sub };
		PageHead edit = new PageHead { ID = "E", Title = "Title1" };
		edit.SetButtonEnabled(enumButtonType.删除, false);
		string html = new Host("/p.aspx").Run(query, sub, edit);
		// Each button's postback script carries the control ID and an argument, with quotes
		// HTML-encoded as &#39;. Each match is joined as "ID:argument", so the disabled delete
		// button on E yields "E:#Del".
		string[] posted = Regex.Matches(html, @"__doPostBack\(&#39;(\w+)&#39;,&#39;(#?\w+)&#39;\)").Cast<Match>().Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value).ToArray();
		// The expected sequence fixes which buttons each page type shows, and in what order: View
		// only for Parent_Query, Save and Add for Sub, and five buttons for the default type.
		Assert.Equal(new[] { "Q:View", "S:Save", "S:Add", "E:Unfreeze", "E:Add", "E:Edit", "E:#Del", "E:View" }, posted);
		Assert.Contains("disabled", Tag(html, "#Del"));
		// Prefixing the encoded quote anchors the match to the start of the argument.
		Assert.DoesNotContain("disabled", Tag(html, "&#39;Edit"));
		Assert.Contains("Title1", html);

		edit = new PageHead { ID = "E" };
		edit.SetButtonEnabled(enumButtonType.删除, false);
		edit.SetButtonEnabled(enumButtonType.删除, true);
		html = new Host("/p.aspx").Run(edit);
		// "&#39;Del" cannot match "#Del", so this finds the delete button only once re-enabling
		// has restored its plain argument and its confirm prompt.
		Assert.Contains("confirm(", Tag(html, "&#39;Del"));
		Assert.DoesNotContain("disabled", Tag(html, "&#39;Del"));

		// Each Run posts __EVENTTARGET and __EVENTARGUMENT to the same PageHead on a new page.
		// Only Add and Edit are posted, so onDel must stay silent and the result is "Add;Edit;".
		string raised = "";
		edit = new PageHead { ID = "E" };
		edit.onAdd += delegate { raised += "Add;"; };
		edit.onDel += delegate { raised += "Del;"; };
		edit.onEdit += delegate { raised += "Edit;"; };
		new Host("/p.aspx", "", "__EVENTTARGET=E&__EVENTARGUMENT=Add").Run(edit);
		new Host("/p.aspx", "", "__EVENTTARGET=E&__EVENTARGUMENT=Edit").Run(edit);
		Assert.Equal("Add;Edit;", raised);
	}

	[Fact]
	public void ValidateCodeServesItsImageAndAnswersItsClientCheck()
	{
		// One session is shared by the page request, the image request and the check requests, so
		// all of them read the same stored code.
		SessionStateItemCollection session = new SessionStateItemCollection();
		string src = Regex.Match(new Host("/p.aspx", "id=3", null, session).Run(new ValidateCode { ID = "Code" }), "<img[^>]* src=\"([^\"]*)\"").Groups[1].Value;
		// The img src is split at '?' into the path and query of the request that serves the
		// image.
		Host host = new Host(src.Split('?')[0], src.Split('?')[1], null, session);
		host.Run(new ValidateCode { ID = "Code", Width = 90, Height = 30 });
		Assert.StartsWith("image/", host.Context.Response.ContentType);
		using (Bitmap bmp = new Bitmap(new MemoryStream(host.Sent.ToArray())))
		{
			Assert.Equal(new Size(90, 30), bmp.Size);
		}
		// The key joins Host's session ID "s1", the page path and the control ID.
		string code = (string)session["s1_/p.aspx_Code_code"];
		Assert.Equal(4, code.Length);

		// A wrong answer returns "false" and clears the stored code, as the next line shows. The
		// code is put back before the correct answer is posted.
		Assert.StartsWith("false", new Host("/p.aspx", "Code=Validate", code + "x", session).Run(new ValidateCode { ID = "Code" }));
		Assert.Null(session["s1_/p.aspx_Code_code"]);
		session["s1_/p.aspx_Code_code"] = code;
		Assert.StartsWith("true", new Host("/p.aspx", "Code=Validate", code, session).Run(new ValidateCode { ID = "Code" }));

		string script = new Host("/p.aspx/x'y", "", null, session).Run(new ValidateCode { ID = "Code", AutoValidate = true, ControltoValidate = "Text" }, new TextBox { ID = "Text" });
		Assert.Contains("myPost.open('POST','/p.aspx/x\\u0027y?Code=Validate'", script);
		Assert.DoesNotContain("x'y", script);
	}

	[Fact]
	public void ValidateCodeMakesCodesOfItsTypeAndChecksThem()
	{
		ValidateCode vc = new ValidateCode { ID = "Code", CodeLength = 6 };
		// Runs the control once in a request that has a session, before Code and Validate are used
		// directly.
		new Host("/p.aspx", "", null, new SessionStateItemCollection()).Run(vc);
		for (int i = 0; i < 10; i++)
		{
			vc.CodeType = enumCodeType.数字;
			Assert.Matches("^[0-9]{6}$", vc.Code);
			Assert.True(vc.Validate(vc.Code));
			vc.CodeType = enumCodeType.字母;
			string code = vc.Code;
			Assert.Matches("^[a-zA-Z]{6}$", code);
			// A lowercased letter code still validates, so comparison ignores case unless
			// CompareLowerUpper is set; the last three lines check that case.
			Assert.True(vc.Validate(code.ToLower()));
			Assert.False(vc.Validate(vc.Code + "x"));
		}
		vc.CompareLowerUpper = true;
		string swapped = new string(vc.Code.Select(ch => char.IsUpper(ch) ? char.ToLower(ch) : char.ToUpper(ch)).ToArray());
		Assert.False(vc.Validate(swapped));
	}

	[Fact]
	public void DesignersAreRegisteredForBothControls()
	{
		// Mono's ControlDesigner cannot be constructed (NotImplementedException), so the preview
		// itself runs only in a Windows designer; this checks what TypeDescriptor.CreateDesigner uses.
		foreach (Type t in new[] { typeof(ValidateCode), typeof(XPCalendar) })
		{
			DesignerAttribute designer = (DesignerAttribute)TypeDescriptor.GetAttributes(t)[typeof(DesignerAttribute)];
			Assert.Equal(t == typeof(XPCalendar) ? "CalendarDesigner" : "ValidateDesigner", Type.GetType(designer.DesignerTypeName).Name);
		}
	}

	[Fact]
	public void ColorListConvertsToAndFromItsText()
	{
		TypeConverter converter = TypeDescriptor.GetConverter(typeof(ColorList));
		// Seven colors separated by ';' are parsed, and the seventh becomes BorderColor.
		// Converting back writes named colors by their name ("White") and ends with ';'. A
		// two-color string throws.
		ColorList list = (ColorList)converter.ConvertFromInvariantString("#B3D997;white;#2DB600;#E9FF33;#DEE8CE;#C8E588;#7BCC11");
		Assert.Equal(ColorTranslator.FromHtml("#7BCC11"), list.BorderColor);
		Assert.Equal("#B3D997;White;#2DB600;#E9FF33;#DEE8CE;#C8E588;#7BCC11;", converter.ConvertToInvariantString(list));
		Assert.Throws<ArgumentException>(() => converter.ConvertFromInvariantString("#B3D997;white"));
	}

	[Fact]
	public void XPCalendarRendersItsFieldAndTakesPostedDates()
	{
		XPCalendar cal = new XPCalendar { ID = "Cal", Enabled = false };
		Assert.Contains("<input name='Cal' disabled ", new Host("/p.aspx").Run(cal));

		int changes = 0;
		// Only "2026-12-15" is asserted to change Date, and "Banana" leaves it unchanged. Across
		// the four posts TextChange must fire exactly twice, and the empty post leaves Text empty.
		foreach (string posted in new[] { "2026-12-15", "2026/12/14", "Banana", "" })
		{
			cal = new XPCalendar { ID = "Cal", Date = new DateTime(2026, 12, 14) };
			cal.TextChange += delegate { changes++; };
			new Host("/p.aspx", "", "__EVENTTARGET=&Cal=" + posted).Run(cal);
			if (posted == "2026-12-15") Assert.Equal(new DateTime(2026, 12, 15), cal.Date);
			if (posted == "Banana") Assert.Equal(new DateTime(2026, 12, 14), cal.Date);
		}
		Assert.Equal(2, changes);
		Assert.Equal("", cal.Text);
	}

	[Fact]
	public void XPButtonRendersItsStyleAndType()
	{
		// The 删除 type adds a confirm prompt, and the XP_蓝色 style adds a gradient filter and hover
		// script.
		XPButton button = new XPButton { StyleType = enumStyleType.XP_蓝色, ButtonType = enumButtonType.删除 };
		string html = Render(button);
		Assert.Contains("value=\"删除\"", html);
		Assert.Contains("return confirm(&#39;确认删除选定的记录？&#39;)", html);
		Assert.Contains("EndColorStr=CornflowerBlue", html);
		Assert.Contains("onmouseover", html);

		button = new XPButton { StyleType = enumStyleType.自定义, ButtonType = enumButtonType.保存, Enabled = false };
		html = Render(button);
		Assert.Contains("value=\"保存\"", html);
		Assert.DoesNotContain("confirm", html);
		Assert.Contains("FILTER:gray()", html);

		// Changing ButtonType from 删除 to 保存 must drop the confirm prompt.
		button = new XPButton { ButtonType = enumButtonType.删除 };
		button.ButtonType = enumButtonType.保存;
		Assert.DoesNotContain("confirm", Render(button));
	}

	[Fact]
	public void EditDropDownListSelectsOrAddsTypedText()
	{
		string changed = "";
		// Each pass builds a fresh list. "Pear" already exists and is selected with 2 items, while
		// "Banana" is added, giving 3 items.
		foreach (string typed in new[] { "Pear", "Banana" })
		{
			EditDropDownList list = new EditDropDownList { ID = "List" };
			list.Items.Add("Apple");
			list.Items.Add("Pear");
			list.SelectedIndexChanged += delegate { changed += list.SelectedItem.Text + list.Items.Count + ";"; };
			new Host("/p.aspx", "", "__EVENTTARGET=&List=" + typed).Run(list);
		}
		Assert.Equal("Pear2;Banana3;", changed);

		EditDropDownList readOnly = new EditDropDownList { ID = "List", DropDownType = enumDropDownType.DropDownList };
		Assert.Contains("readonly=\"true\"", Tag(new Host("/p.aspx").Run(readOnly), "name=\"List\""));
	}
}
