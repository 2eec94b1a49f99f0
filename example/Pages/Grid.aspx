<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Assembly="Obvavex" Namespace="Obvavex.Web.UI" TagPrefix="ob" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		DataTable dt = new DataTable();
		dt.Columns.Add("Id");
		dt.Columns.Add("Name");
		dt.Columns.Add("Price");
		dt.Rows.Add("1", "Apple", "3.50");
		dt.Rows.Add("2", "Pear", "4.20");
		Grid.DataSource = dt;
		Grid.DataBind();
	}
</script>
<html>
<head><title>ObvavexGridView</title></head>
<body>
<form id="Form1" runat="server">
	<ob:ObvavexGridView ID="Grid" AutoGenerateColumns="false" runat="server">
		<Columns>
			<asp:BoundField DataField="Id" HeaderText="Id" />
			<asp:BoundField DataField="Name" HeaderText="Name" />
			<asp:BoundField DataField="Price" HeaderText="Price" />
		</Columns>
	</ob:ObvavexGridView>
</form>
</body>
</html>
