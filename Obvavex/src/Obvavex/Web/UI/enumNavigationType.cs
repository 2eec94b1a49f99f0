/*
 * Declares a two-value enum whose members are 双击 and 单击.
 */
using System.Drawing.Design;

namespace Obvavex.Web.UI
{
    public enum enumNavigationType { 双击, 单击 }
}
