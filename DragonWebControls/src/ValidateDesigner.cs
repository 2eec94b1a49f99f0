/*
 * Builds the design-surface preview for ValidateCode as a Label with a fixed caption, sized,
 * bordered, colored and given the same font as the control. On any failure it returns the base
 * designer's HTML instead.
 */
using System.IO;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace DragonWebControls
{
	/// <summary>
	/// ValidateDesigner 的摘要说明。
	/// </summary>
	internal class ValidateDesigner: ControlDesigner
	{

		public override string GetDesignTimeHtml()
		{
			// 获得验证码控件实例的引用
			try
			{  
				// A failed cast, or any error while copying the properties, falls into the catch,
				// so the designer shows its default markup.
				ValidateCode validateCode = (ValidateCode)this.Component;

				// 创建一个Label控件
				StringWriter sw = new StringWriter();
				HtmlTextWriter tw = new HtmlTextWriter(sw);

				System.Web.UI.WebControls.Label la= new Label();
				la.Text = "验证码";
				la.Width = validateCode.Width;
				la.Height = validateCode.Height;
				la.BorderStyle = validateCode.BorderStyle;
				la.BorderColor = validateCode.BorderColor;
				la.BackColor = validateCode.BackColor;				
				la.Font.CopyFrom(validateCode.Font);
				la.ForeColor = validateCode.ForeColor;
				la.RenderControl(tw);
				// 返回HTML代码串
				return sw.ToString();
			}
			catch 
			{
				// 处理异常
				return base.GetDesignTimeHtml();
			}
		}
	}
}
