using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

/// <summary>
/// A request to one page of an application at "/", as the ASP.NET host hands it on: its path,
/// query and posted form; what the response sends is kept in Sent.
/// </summary>
class Host : SimpleWorkerRequest
{
	readonly string path;
	readonly byte[] body;
	public readonly MemoryStream Sent = new MemoryStream();
	public readonly HttpContext Context;

	static Host()
	{
		System.AppDomain.CurrentDomain.SetData(".appVPath", "/");
		System.AppDomain.CurrentDomain.SetData(".appPath", Path.GetTempPath());
	}

	public Host(string path, string query = "", string body = null, SessionStateItemCollection session = null) : base("/", Path.GetTempPath(), "page.aspx", query, new StringWriter())
	{
		this.path = path;
		this.body = body == null ? null : Encoding.UTF8.GetBytes(body);
		HttpContext.Current = Context = new HttpContext(this);
		if (session != null)
		{
			SessionStateUtility.AddHttpSessionStateToContext(Context, new HttpSessionStateContainer("s1", session, new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
		}
	}

	/// <summary>Runs a page whose form holds the controls, and returns what it sent as text.</summary>
	public string Run(params Control[] controls)
	{
		Page page = new Page();
		HtmlForm form = new HtmlForm { ID = "Form1" };
		foreach (Control c in controls)
		{
			form.Controls.Add(c);
		}
		page.Controls.Add(form);
		page.ProcessRequest(Context);
		Context.Response.Flush();
		return Encoding.UTF8.GetString(Sent.ToArray());
	}

	public override string GetFilePath() { return path; }
	public override string GetUriPath() { return path; }
	public override string GetPathInfo() { return ""; }
	public override string MapPath(string virtualPath) { return Path.Combine(Path.GetTempPath(), virtualPath.TrimStart('/')); }
	public override string GetHttpVerbName() { return body == null ? "GET" : "POST"; }
	public override byte[] GetPreloadedEntityBody() { return body; }
	public override string GetKnownRequestHeader(int index)
	{
		if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded";
		if (body != null && index == HeaderContentLength) return body.Length.ToString();
		return base.GetKnownRequestHeader(index);
	}
	public override void SendResponseFromMemory(byte[] data, int length) { Sent.Write(data, 0, length); }
}
