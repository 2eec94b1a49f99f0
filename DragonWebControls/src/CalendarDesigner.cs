/*
 * Builds the design-surface preview for XPCalendar by rendering a DropDownList whose only item is
 * the calendar's Text and whose size, border, colors and font are copied from the calendar. If
 * anything in that process throws, the base designer's HTML is returned instead.
 */
using System.IO;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace DragonWebControls
{
	/// <summary>
	/// CalendarDesigner 的摘要说明。
	/// </summary>
	internal class CalendarDesigner: ControlDesigner
	{

		public override string GetDesignTimeHtml()
		{
			// 获得日历实例的引用
			try
			{  
				// The cast throws if this designer is attached to another component type. Control
				// then goes to the catch, so the preview becomes the default designer markup
				// rather than an error.
				XPCalendar cal = (XPCalendar)this.Component;

				// 创建一个DropDownList控件
				StringWriter sw = new StringWriter();
				HtmlTextWriter tw = new HtmlTextWriter(sw);

				System.Web.UI.WebControls.DropDownList dr=new DropDownList();  
  
				// Add data to list box
				dr.Items.Add( cal.Text );

				dr.Width = cal.Width;
				dr.Height = cal.Height;
				dr.BorderStyle = cal.BorderStyle;
				dr.BorderColor = cal.BorderColor;
				dr.BackColor = cal.BackColor;				
				dr.Font.CopyFrom(cal.Font);
				dr.ForeColor = cal.ForeColor;
 
				dr.RenderControl( tw );
 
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
