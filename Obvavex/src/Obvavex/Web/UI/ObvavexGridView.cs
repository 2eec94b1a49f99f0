using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.ComponentModel;
using Support;

namespace Obvavex.Web.UI
{
    [ToolboxData("<{0}:ObvavexGridView runat=server></{0}:ObvavexGridView>")]
    [DefaultProperty("MultiRowHeader")]
    public class ObvavexGridView : GridView
    {
        #region 多行表头，父类不支持多行表头
        [Localizable(true)]
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool MultiRowHeader
        {
            get
            {
                // The setter uses the same decoded key; an unset entry reads as true, matching
                // DefaultValue(true).
                object o = this.ViewState[StringDecoder.DecodeBase64("TQB1AGwAdABpAFIAbwB3AEgAZQBhAGQAZQByAA==")];
                return o == null ? true : (bool)o;
            }
            set
            {
                this.ViewState[StringDecoder.DecodeBase64("TQB1AGwAdABpAFIAbwB3AEgAZQBhAGQAZQByAA==")] = value;
            }
        }
        #endregion


        #region 处理多级表头需要重写的方法
        protected override void OnRowCreated(GridViewRowEventArgs e)
        {
            if (!this.AutoGenerateColumns && MultiRowHeader && e.Row.RowType == DataControlRowType.Header)
            {
                // The delegate runs in place of the row's child cells, so the cells the grid built
                // for the header are not written.
                e.Row.SetRenderMethodDelegate(new RenderMethod(this.多行表头绘制单元格));
            }

            // Called after the hook so RowCreated handlers still receive the row.
            base.OnRowCreated(e); 
        }

        /// <summary>
        /// Writes the fragments in a fixed order without reading the control or any column, so the
        /// header does not follow changes to the declared columns.
        /// </summary>
        void 多行表头绘制单元格(HtmlTextWriter output, Control ctl)
        {
            output.Write(StringDecoder.DecodeBase64("PAB0AGQAIAByAG8AdwBzAHAAYQBuAD0AIgAzACIAPgA="));
            output.Write(StringDecoder.DecodeBase64("JgBuAGIAcwBwADsATABvAHQAdABlAHIAeQBfAGkAZAA8AC8AdABkAD4A"));
            output.Write(StringDecoder.DecodeBase64("PAB0AGQAIABjAG8AbABzAHAAYQBuAD0AIgAzACIAPgA="));
            output.Write(StringDecoder.DecodeBase64("XlwnYDwALwB0AGQAPgA="));
            output.Write(StringDecoder.DecodeBase64("PAAvAHQAcgA+AA=="));
            output.Write(StringDecoder.DecodeBase64("PAB0AHIAPgA="));
            output.Write(StringDecoder.DecodeBase64("PAB0AGQAIAByAG8AdwBzAHAAYQBuAD0AIgAyACIAPgA="));
            output.Write(StringDecoder.DecodeBase64("TgBhAG0AZQAmAG4AYgBzAHAAOwA8AC8AdABkAD4A"));
            output.Write(StringDecoder.DecodeBase64("PAB0AGQAIABjAG8AbABzAHAAYQBuAD0AIgAyACIAPgA="));
            output.Write(StringDecoder.DecodeBase64("0ZGdmDwALwB0AGQAPgA="));
            output.Write(StringDecoder.DecodeBase64("PAAvAHQAcgA+AA=="));
            output.Write(StringDecoder.DecodeBase64("PAB0AHIAPgA="));
            output.Write(StringDecoder.DecodeBase64("PAB0AGQAPgA="));
            output.Write(StringDecoder.DecodeBase64("UwBvAHIAdAAmAG4AYgBzAHAAOwA8AC8AdABkAD4A"));
            output.Write(StringDecoder.DecodeBase64("PAB0AGQAPgA="));
            output.Write(StringDecoder.DecodeBase64("RABlAGYAYQB1AGwAdAAmAG4AYgBzAHAAOwA8AC8AdABkAD4A"));
        }
        
        #endregion


        protected override void Render(HtmlTextWriter output)
        {
            output.WriteLine(StringDecoder.DecodeBase64("CgA8ACEALQAtACAAQwBoAGUAcgB5AC4AVwBlAGIALgBVAEkALgBDAGgAZQByAHkARwByAGkAZABWAGkAZQB3ACAAUwB0AGEAcgB0ACAALQAtAD4A"));
            // The base output sits between the two lines written here; the empty WriteLine puts
            // the closing line on its own line.
            base.Render(output);
            output.WriteLine();
            output.WriteLine(StringDecoder.DecodeBase64("PAAhAC0ALQAgAEMAaABlAHIAeQAuAFcAZQBiAC4AVQBJAC4AQwBoAGUAcgB5AEcAcgBpAGQAVgBpAGUAdwAgAEUAbgBkACAALQAtAD4A"));
        }
    }
}
