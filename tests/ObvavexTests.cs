/*
 * Tests ObvavexGridView header rendering and CommonHelper lookups. RenderGrid binds a one-row
 * table with two bound columns and renders it with MultiRowHeader on or off.
 */
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Obvavex.Web.UI;
using PublicClass;
using Support;
using Xunit;

public class ObvavexTests
{
	static string RenderGrid(bool multiRowHeader)
	{
		DataTable dt = new DataTable();
		dt.Columns.Add("Id");
		dt.Columns.Add("Name");
		dt.Rows.Add("1", "Apple");
		ObvavexGridView grid = new ObvavexGridView();
		grid.AutoGenerateColumns = false;
		grid.MultiRowHeader = multiRowHeader;
		grid.Columns.Add(new BoundField { DataField = "Id", HeaderText = "HeadId" });
		grid.Columns.Add(new BoundField { DataField = "Name", HeaderText = "HeadName" });
		grid.DataSource = dt;
		grid.DataBind();
		StringWriter sw = new StringWriter();
		grid.RenderControl(new HtmlTextWriter(sw));
		return sw.ToString();
	}

	[Fact]
	public void GridHeaderIsWrittenByTheMultiRowDelegateBetweenMarkers()
	{
		string html = RenderGrid(true);
		// The markers and the header cell text are passed through StringDecoder.DecodeBase64. The
		// test needs only that the header lies between the two markers.
		string start = StringDecoder.DecodeBase64("CgA8ACEALQAtACAAQwBoAGUAcgB5AC4AVwBlAGIALgBVAEkALgBDAGgAZQByAHkARwByAGkAZABWAGkAZQB3ACAAUwB0AGEAcgB0ACAALQAtAD4A");
		string end = StringDecoder.DecodeBase64("PAAhAC0ALQAgAEMAaABlAHIAeQAuAFcAZQBiAC4AVQBJAC4AQwBoAGUAcgB5AEcAcgBpAGQAVgBpAGUAdwAgAEUAbgBkACAALQAtAD4A");
		string header = StringDecoder.DecodeBase64("RABlAGYAYQB1AGwAdAAmAG4AYgBzAHAAOwA8AC8AdABkAD4A");
		int s = html.IndexOf(start), h = html.IndexOf(header), e = html.IndexOf(end);
		Assert.True(s >= 0 && s < h && h < e, html);
		// With the multi-row header the HeaderText values are not shown, though the data row still
		// renders.
		Assert.DoesNotContain("HeadId", html);
		Assert.Contains("Apple", html);

		html = RenderGrid(false);
		Assert.Contains("HeadId", html);
		Assert.Contains("HeadName", html);
		Assert.DoesNotContain(header, html);
	}

	[Fact]
	public void CommonHelperLooksUpRowsColumnsAndRootPath()
	{
		DataTable dt = new DataTable();
		// The results are -1 for a null table, -2 for no rows, -3 for a missing column and -4 for
		// a value not found. Otherwise the index of the matching row is returned, so 5 gives 1.
		Assert.Equal(-1, CommonHelper.GetRowIndex(null, "Id", 5));
		dt.Columns.Add("Id");
		Assert.Equal(-2, CommonHelper.GetRowIndex(dt, "Id", 5));
		dt.Rows.Add("3");
		dt.Rows.Add("5");
		Assert.Equal(-3, CommonHelper.GetRowIndex(dt, "Missing", 5));
		Assert.Equal(-4, CommonHelper.GetRowIndex(dt, "Id", 7));
		Assert.Equal(1, CommonHelper.GetRowIndex(dt, "Id", 5));

		Assert.True(CommonHelper.ContainsColumn(dt, "iD"));
		Assert.False(CommonHelper.ContainsColumn(dt, "Name"));
		Assert.ThrowsAny<System.Exception>(() => CommonHelper.ContainsColumn(null, "Id"));

		// The Host constructor sets HttpContext.Current for a page two folders below the root.
		new Host("/a/b/page.aspx");
		try
		{
			string up = StringDecoder.DecodeBase64("LgAuAC8A");
			Assert.Equal(up + up, CommonHelper.GetRelativeRootPath());
		}
		finally
		{
			// Clears the context so later tests do not see this request.
			HttpContext.Current = null;
		}
	}
}
