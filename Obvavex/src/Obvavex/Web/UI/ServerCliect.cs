using System.Drawing.Design;

namespace Obvavex.Web.UI
{
    /// <summary>
    /// 执行服务器端的方法，还是执行客户端的方法
    /// </summary>
    public enum ServerCliect { Server,Client}
}
