/*
 * Renders an ASP.NET button with an XP-style look and an optional client confirm prompt. Every
 * setting lives in ViewState. Most setters only store their value; ButtonType also sets the text
 * and prompt, ShowConfirm and ConfirmMessage keep the onclick attribute in step, and StyleType 自定义
 * resets the colors. Render calls SetStyle first, which turns StyleType, GradientType and the two
 * colors into a filter style, border settings and mouse handlers. Preset colors are therefore
 * applied at render time and override values set earlier.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using DragonWebControls.Enum;

namespace DragonWebControls
{
	/// <summary>
	/// 类描述:XP风格的按钮。
	/// </summary>
	[ToolboxData("<{0}:XPButton runat=server></{0}:XPButton>"),
	DefaultProperty("StyleType")]
	public class XPButton:Button,INamingContainer
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public XPButton()
		{
			// Default width of 60 pixels; markup or code can still override it after construction.
			this.Width=60;
		}

		/// <summary>
		/// 类型
		/// </summary>
		[Category("设置"),Description("设置按钮的类型"),DefaultValue(" 默认")]
		public enumButtonType ButtonType
		{
			get
			{
				object o=ViewState["_ButtonType"];
				if(o!=null)
					return (enumButtonType)o;
				return enumButtonType.默认;
			}
			set
			{				
				// For 删除 and 审核 the order matters: setting ShowConfirm to true writes onclick with
				// the old message, then the ConfirmMessage setter sees the flag on and rewrites it
				// with the new prompt.
				switch(value)
				{
					case enumButtonType.默认:
						// The default and other cases set ShowConfirm to false, which also strips
						// a prompt written earlier.
						ShowConfirm=false;
						ConfirmMessage=string.Empty;
						break;
					case enumButtonType.删除:
						// The button text becomes the enum member name itself, e.g. 删除; only the
						// 默认 case leaves Text unchanged.
						Text=value.ToString();
						ShowConfirm=true;
						ConfirmMessage="确认删除选定的记录？";
						break;
					case enumButtonType.审核:
						Text=value.ToString();
						ShowConfirm=true;
						ConfirmMessage="确认该单据无误，进行审核？";
						break;
					default:
						ShowConfirm=false;
						ConfirmMessage=string.Empty;
						Text=value.ToString();
						break;
				}
				ViewState["_ButtonType"]=value;
			}
		}

		/// <summary>
		/// 是否显示客户端确认对话框
		/// </summary>
		[Category("设置"),Description("是否显示客户端确认对话框。"),DefaultValue(false)]
		public bool ShowConfirm
		{
			get
			{
				object o=ViewState["_ShowConfirm"];
				if(o!=null)
					return (bool)o;
				return false;
			}
			set
			{
				ViewState["_ShowConfirm"]=value;				
				// The onclick script is written when the flag turns on and removed when it turns
				// off; it pastes ConfirmMessage into a single-quoted JavaScript string as it stands.
				if(value==true)
				{	
					this.Attributes["onclick"]="Javascript:return confirm('"+ConfirmMessage+"');";
				}
				else
				{
					this.Attributes.Remove("onclick");
				}
			}
		}

		/// <summary>
		/// 显示客户端确认对话框的内容
		/// </summary>
		[Description("显示客户端确认对话框的内容。"),
		Category("设置")]
		public string ConfirmMessage
		{
			get
			{
				object o=ViewState["_ConfirmMessage"];
				if(o!=null)
					return (string)o;
				return string.Empty;
			}
			set
			{
				ViewState["_ConfirmMessage"]=value;
				// Only rewrites onclick when the prompt is already on; a message set while it is
				// off is picked up later by the ShowConfirm setter, so either order of setting the
				// two ends with the current text.
				if(ShowConfirm==true)
				{
					this.Attributes["onclick"]="Javascript:return confirm('"+ConfirmMessage+"');";
				}
			}
		}

		/// <summary>
		/// 风格
		/// </summary>
		[Category("外观"),DefaultValue(enumStyleType.XP_默认),Description("设置按钮的色彩样式")]
		public enumStyleType StyleType
		{
			get
			{
				object o=ViewState["_style"];
				if(o!=null)
					return (enumStyleType) o;
				return enumStyleType.XP_默认;
			}
			set
			{
				// 自定义 clears the gradient colors and falls back to a plain solid background with
				// system colors; any other value is only stored, and its colors are applied by
				// SetStyle during Render.
				if(value==enumStyleType.自定义)
				{
					StartColor=Color.Empty;
					EndColor=Color.Empty;
					this.BorderColor=SystemColors.ControlDark;
					this.GradientType=enumGradientType.纯色;
					this.BackColor=SystemColors.Control;
					this.BorderStyle=BorderStyle.Solid;
					this.BorderWidth=1;
				}
				ViewState["_style"]=value;
			}
		}

		/// <summary>
		/// 渐变类型
		/// </summary>
		[Category("外观"),Description("设置按钮的渐变效果的样式,如果设置为[纯色]则背景色为BackColor设置的颜色")]
		public enumGradientType GradientType
		{
			get
			{
				object o=ViewState["_gradienttype"];
				if(o!=null)
					return (enumGradientType)o;
				// Default is 垂直, whose value 0 is what SetStyle passes as the filter's
				// GradientType.
				return enumGradientType.垂直;
			}
			set
			{
				ViewState["_gradienttype"]=value;
			}
		}

		/// <summary>
		/// 起始色
		/// </summary>
		[TypeConverter(typeof(WebColorConverter)),Category("外观"),Description("设置按钮的渐变效果的开始颜色")]
		public Color StartColor
		{
			get
			{
				object o=ViewState["_startcolor"];
				if(o!=null)
					return (Color)o;
				return Color.Empty;
			}
			set
			{
				ViewState["_startcolor"]=value;
			}
		}

		/// <summary>
		/// 终结色
		/// </summary>
		[TypeConverter(typeof(WebColorConverter)),Category("外观"),Description("设置按钮的渐变效果的结束颜色")]
		public Color EndColor
		{
			get
			{
				object o=ViewState["_endcolor"];
				if(o!=null)
					return (Color)o;
				return Color.Empty;
			}
			set
			{
				ViewState["_endcolor"]=value;
			}
		}

		/// <summary>
		/// 设置按钮的样式
		/// </summary>
		private void SetStyle()
		{
			// Each preset forces a vertical gradient and its own colors on every render, so
			// StartColor, EndColor and GradientType set by hand only take effect under 自定义, which
			// matches no case here.
			switch(StyleType)
			{
				case enumStyleType.XP_默认:
					GradientType=enumGradientType.垂直;
                    StartColor=Color.White;
					EndColor=Color.FromArgb(0x9DBCEA);
					//Border-Color属性
					this.BorderColor=Color.FromArgb(0x78002D96);
					break;
				case enumStyleType.XP_蓝色:
					GradientType=enumGradientType.垂直;
					StartColor=Color.White;
					EndColor=Color.CornflowerBlue;
					this.BorderColor=Color.RoyalBlue;
					break;
				case enumStyleType.XP_绿色:
					GradientType=enumGradientType.垂直;
					StartColor=Color.White;
					EndColor=Color.FromArgb(0xB3D997);
					this.BorderColor=Color.FromArgb(0x787EBF4F);
					break;
				case enumStyleType.XP_银白:
					GradientType=enumGradientType.垂直;
					StartColor=Color.White;
					EndColor=Color.FromArgb(0xCECFDE);
					this.BorderColor=Color.FromArgb(0x787B9EDB);
					break;
				case enumStyleType.XP_橙色:
					GradientType=enumGradientType.垂直;
					StartColor=Color.White;
					EndColor=Color.FromArgb(0xFF8000);
					this.BorderColor=Color.DarkOrange;
					break;
			}
			// Under 自定义 the border is left as the StyleType setter or the page set it.
			if(StyleType!=enumStyleType.自定义) 
			{
				this.BorderStyle=BorderStyle.Solid;
				this.BorderWidth=1;
			}
			if(Enabled)
			{
				if(GradientType!=enumGradientType.纯色 && GradientType!=enumGradientType.透明)
				{
					// The alpha filter comes first so that filters[0] in the mouse handlers below
					// is that filter; it starts disabled and is switched on while the pointer is
					// over the button. The int of GradientType fills the filter argument, so 垂直
					// gives 0 and 水平 gives 1.
					this.Style.Add("FILTER","alpha(opacity=88,enabled=0) progid:DXImageTransform.Microsoft.Gradient(GradientType="+((int)GradientType).ToString()+", StartColorStr="+ColorTranslator.ToHtml(StartColor)+", EndColorStr="+ColorTranslator.ToHtml(EndColor)+")");
				}
				else
				{
					this.Style.Add("FILTER","alpha(opacity=88,enabled=0)");
				}
				this.Attributes.Add("onmouseover","javascript:this.filters[0].enabled=1");
				this.Attributes.Add("onmouseout","javascript:this.filters[0].enabled=0");
			}
			else
			{
				// Disabled buttons get a gray() filter instead and no hover handlers.
				if(GradientType!=enumGradientType.纯色 && GradientType!=enumGradientType.透明)
				{
					this.Style.Add("FILTER","progid:DXImageTransform.Microsoft.Gradient(GradientType="+((int)GradientType).ToString()+", StartColorStr="+ColorTranslator.ToHtml(StartColor)+", EndColorStr="+ColorTranslator.ToHtml(EndColor)+") gray()");
				}
				else
				{
					this.Style.Add("FILTER","gray()");
				}				
			}			
			this.Attributes.Add("onselectstart","javascript:return false");
			// 透明 gets an explicit transparent background; for every other type that style entry is
			// removed.
			if(GradientType==enumGradientType.透明)
			{
				Style.Add("BACKGROUND-COLOR","transparent");
			}
			else
			{
				Style.Remove("BACKGROUND-COLOR");
			}
			Style.Add("padding-Top","3px");
			Style.Add("CURSOR", "hand");
		}
		/// <summary>
		/// 作者
		/// </summary>
		[Category("关于"),Description("关于作者"),Editor(typeof(MyEditor),typeof(UITypeEditor))]
		public string Author
		{
			// Read-only text set once in the static constructor; there is no setter, so the
			// designer can only display it.
			get{return _author;}
		}
		private static readonly string _author;
		static XPButton()
		{
			_author="syverio(IXROVIA) 2005年2月28日C#制作";
		}

		/// <summary>
		/// 渲染
		/// </summary>
		/// <param name="output"></param>
		protected override void Render(HtmlTextWriter output)
		{
			// Styles are computed right before base rendering, so they reflect the final property
			// values of the request.
			SetStyle();
			base.Render (output);
		}
	}
}
