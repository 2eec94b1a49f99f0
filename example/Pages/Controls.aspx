<%@ Page Language="C#" %>
<%@ Register Assembly="DragonWebControls" Namespace="DragonWebControls" TagPrefix="dw" %>
<script runat="server">
	void Check_Click(object sender, EventArgs e)
	{
		Result.Text = Code.Validate(CodeText.Text) ? "Code OK" : "Wrong code";
	}
	void Calendar_Change(object sender, EventArgs e)
	{
		Result.Text = "Date: " + Calendar.Date.ToString("yyyy-MM-dd");
	}
	void List_Changed(object sender, EventArgs e)
	{
		Result.Text = "Selected: " + List.SelectedItem.Text + " of " + List.Items.Count;
	}
	void Head_Command(object sender, EventArgs e)
	{
		Result.Text = "PageHead: " + Request.Form["__EVENTARGUMENT"];
	}
</script>
<html>
<head><meta charset="utf-8" /><title>DragonWebControls</title></head>
<body>
<form id="Form1" runat="server">
	<dw:PageHead ID="Head" Title="Controls" PageType="Parent_Edit" runat="server"
		OnonAdd="Head_Command" OnonView="Head_Command" OnonEdit="Head_Command" OnonDel="Head_Command"
		OnonAudit="Head_Command" OnonUnfreeze="Head_Command" OnonSave="Head_Command" />
	<p><dw:XPCalendar ID="Calendar" OnTextChange="Calendar_Change" runat="server" /></p>
	<p><dw:EditDropDownList ID="List" AutoPostBack="true" OnSelectedIndexChanged="List_Changed" runat="server">
		<asp:ListItem>Apple</asp:ListItem>
		<asp:ListItem>Pear</asp:ListItem>
	</dw:EditDropDownList></p>
	<p><dw:ValidateCode ID="Code" runat="server" /> <asp:TextBox ID="CodeText" runat="server" />
		<dw:XPButton ID="Check" Text="Check" OnClick="Check_Click" runat="server" /></p>
	<p><asp:Label ID="Result" runat="server" /></p>
</form>
</body>
</html>
