using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;

/// <summary>
/// A request to one page of an application at "/", as the ASP.NET host hands it on: its path,
/// query and posted body; what the response sends is kept in Sent.
/// </summary>
class Host : SimpleWorkerRequest
{
	readonly string path;
	readonly byte[] body;
	public readonly MemoryStream Sent = new MemoryStream();

	public Host(string path, string query = "", string body = null) : base("/", Path.GetTempPath(), "page.aspx", query, new StringWriter())
	{
		this.path = path;
		this.body = body == null ? null : Encoding.UTF8.GetBytes(body);
	}

	public static HttpContext Context(string path, string query = "", string body = null)
	{
		return HttpContext.Current = new HttpContext(new Host(path, query, body));
	}

	public override string GetFilePath() { return path; }
	public override string GetUriPath() { return path; }
	public override string GetPathInfo() { return ""; }
	public override string GetHttpVerbName() { return body == null ? "GET" : "POST"; }
	public override byte[] GetPreloadedEntityBody() { return body; }
	public override void SendResponseFromMemory(byte[] data, int length) { Sent.Write(data, 0, length); }
}
