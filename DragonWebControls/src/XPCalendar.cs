/*
 * Renders a date picker as a bordered span holding a text input and a drop-down button, both built
 * as literal markup in CreateChildControls. The button calls the client function popCalendar from
 * the script at ScriptSrc, passing the input and the string form of the current ColorList, which
 * setCalendarStyle picks from ColorType. Date and Text share ViewState, and setting either one
 * updates the other. On postback, LoadPostData reads the input by UniqueID, updates Text and
 * reports a change, after which RaisePostDataChangedEvent raises TextChange when AutoPostBack is
 * true.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using DragonWebControls.Enum;
namespace DragonWebControls
{
	/// <summary>
	/// 类描述:日历控件
	/// </summary>
	[ToolboxData("<{0}:XPCalendar runat=server></{0}:XPCalendar>"),
	DesignerAttribute(typeof(CalendarDesigner)),
	DefaultEvent("TextChange"),
	DefaultValue("Date")]
	public class XPCalendar:WebControl,INamingContainer,IPostBackDataHandler
	{
		/// <summary>
		/// 色彩类
		/// </summary>
		private ColorList  _style;
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public XPCalendar()
		{
			this.BorderStyle=BorderStyle.Inset;
			this.BorderWidth=2;			
			this.Width=88;
			BackColor = ColorTranslator.FromHtml("white");
		}
		#endregion

		#region 颜色

		/// <summary>
		/// 色彩样式类型,如果应用色彩样式会覆盖CalendarStyle属性
		/// </summary>
		[Category("样式"),Description("设置日历的色彩样式"),DefaultValue(enumStyleType.XP_默认)] 
		public enumCalendarColor ColorType
		{
			get
			{
				object o=ViewState["_color"];
				if (o!=null)
					return (enumCalendarColor)o;
				else
					return enumCalendarColor.XP_默认;
			}
			set
			{
				// Applies the preset at once, replacing any CalendarStyle assigned earlier; 自定义
				// matches no preset and leaves the current list in place.
				ViewState["_color"]=value;
				setCalendarStyle();
			}
		}
		/// <summary>
		/// CalendarStyle
		/// </summary>
		[Category("样式"),Description("设置下拉日历的色彩样式"),DefaultValue(typeof(ColorList),""),NotifyParentProperty(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColorList CalendarStyle
		{
			get 
			{ 
				// Created on first use with the same colors as the XP_默认 preset. The field is not
				// kept in ViewState, so a list assigned in code must be assigned again on each
				// request.
				if (_style==null)
					_style= new ColorList("#9DBCEA","white","#0066FF","#E9FF33","#D8E4F7","#9DBCEA","#D0DFFF");
				return _style;
			}
			set{ _style=value;}
		}

		/// <summary>
		/// 是否应用按钮色彩样式
		/// </summary>
		[Category("样式"),Description("设置下拉按钮是否应用色彩样式"),DefaultValue(true)]
		public bool ButtonColorType
		{
			get
			{
				object o=ViewState["_bType"];
				if (o!=null)
					return (bool)o;
				else
					return true;
			}
			set
			{
				ViewState["_bType"]=value;
			}
		}
		#endregion

		#region 属性
		/// <summary>
		/// 日期
		/// </summary>
		[Category("常规"),Description("日期值"),Bindable(true)]
		public System.DateTime Date
		{
			get
			{
				object o = ViewState["_date"];
				if (o==null)
					return DateTime.Today;
				else
					return (DateTime)o;
			}
			set
			{
				// Writing Date also rewrites the stored text in the short date format of the
				// current culture, so after this setter Text shows that date.
				ViewState["_date"]=value;
				ViewState["_text"]=value.ToShortDateString();	
			}
		}

		/// <summary>
		/// 文本
		/// </summary>
		[Category("常规"),Description("文本值"),Bindable(true),Browsable(false)]
		public string Text
		{
			get
			{
				object o = ViewState["_text"];
				if (o==null)
					return Date.ToShortDateString();
				else
					return (string)o;
			}
			set
			{
				ViewState["_text"]=value;
				// An empty string clears the text and leaves Date as it is. Any other value, null
				// included, goes through DateTime.Parse, which throws on text that is no date.
				if (value!=string.Empty)
				{
					// Goes through the Date setter, so the stored text is replaced by the
					// reformatted short date rather than the string passed in.
					Date=DateTime.Parse(value);
				}
			}
		}

		/// <summary>
		/// 客户端脚本
		/// </summary>
		[Description("客户端脚本位置"),Category("常规"),Editor(typeof(System.Web.UI.Design.UrlEditor),typeof(UITypeEditor)),DefaultValue("../Scripts/Calendar.js")]
		public string ScriptSrc
		{
			get
			{
				object o = ViewState["_script"];
				if (o==null)
					return "../Scripts/Calendar.js";
				else
					return (string)o;
			}
			set
			{
				ViewState["_script"]=value;                                        
			}
		}

		/// <summary>
		/// 是否自动往服务器端发送数据
		/// </summary>
		[Category("行为"),Description("当日期改变时,自动回发到服务器.")]
		public bool AutoPostBack
		{
			get
			{
				object o = ViewState["_postback"];
				if (o==null)
				{
					// Defaults to true. In the markup built here it only decides whether
					// RaisePostDataChangedEvent fires TextChange.
					return true ;
				}
				else
					return (bool)o;
			}
			set
			{
				ViewState["_postback"]=value;
			}
		}

		/// <summary>
		/// 文本颜色
		/// </summary>
		[Category("外观"),Description("文字颜色")]
		public Color ForeColor
		{
			get
			{
				object o=ViewState["_forecolor"];
				if(o!=null)
					return (Color)o;
				return Color.Empty;
			}
			set
			{
				// Stored under its own key and written into the inner text input's style in
				// CreateChildControls.
				ViewState["_forecolor"]=value;
			}
		}

		/// <summary>
		/// 样式类
		/// </summary>
		[Browsable(false)]
		public string CssClass
		{
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// 作者
		/// </summary>
		[Category("关于"),Description("关于作者"),Editor(typeof(MyEditor),typeof(UITypeEditor))]
		public string Author
		{
			get{return _author;}
		}
		private static readonly string _author;
		static XPCalendar()
		{
			_author="syverio(IXROVIA) 2005年3月10日C#制作";
		}
		#endregion 

		#region 呈现

		/// <summary>
		/// 创建子控件
		/// </summary>
		protected override void CreateChildControls()
		{	
			// Reapplies the ColorType preset before the button markup below reads CalendarStyle.
			setCalendarStyle();
			base.CreateChildControls ();	
			// The input width follows its parent minus 21 pixels plus two per border pixel beyond
			// one: with the default BorderWidth of 2 it subtracts 23, with 1 it subtracts 21.
			string ss="POSITION:static;WIDTH:Expression(this.parentElement.offsetWidth-"+(21+2*(BorderWidth.Value-1))+");border-style:None;BACKGROUND-COLOR: transparent;";
			string disable;
			if(!Enabled)
				disable=" disabled ";
			else
				disable="";
			string decorations="";

			if(Font.Name!=string.Empty)
				ss+= "FONT-FAMILY:"+Font.Name+";";

			if(Font.Bold)
				ss+="FONT-WEIGHT: bold;";

			if(Font.Italic)
				ss+="FONT-STYLE: italic;";

			if(Font.Strikeout)
				decorations+=" line-through ";

			if(Font.Underline )
				decorations+="  underline ";

			if(Font.Overline)
				decorations+="  overline ";

			// Decorations are joined with spaces, e.g. Strikeout and Underline give
			// 'TEXT-DECORATION: line-through   underline ;'.
			if(decorations!="")
				ss+= "TEXT-DECORATION:"+decorations+";";

			if(ForeColor!=Color.Empty)
				ss+= "COLOR:"+ColorTranslator.ToHtml(ForeColor)+";";

			// The input's name is UniqueID, which is the key LoadPostData reads from the posted
			// form; the outer element gets a prefixed name in Render so the two do not clash.
			Controls.Add(new LiteralControl("<input name='"+UniqueID+"'"+disable+"style='"+ss+"'value='"+Text+"' onchange=javaScript:validateDate()>"));
		
			// --------------------------按钮开始-------------------------------------
			ss= "WIDTH: 19px; FONT-FAMILY: Marlett;HEIGHT: 20px;";
			// When false the drop-down button keeps only its size and font, with default browser
			// colors.
			if (ButtonColorType) 
			{
				ss += "BORDER-STYLE:solid;BORDER-WIDTH: 1px;"+
					"BORDER-COLOR:"+ColorTranslator.ToHtml(CalendarStyle.BorderColor)+
					";FILTER:progid:dximagetransform.microsoft.gradient(gradienttype=0, startcolorstr="+
					ColorTranslator.ToHtml(CalendarStyle.StartColor)+
					", endcolorstr="+ColorTranslator.ToHtml(CalendarStyle.EndColor)+") ;";
			}
			// The button name is prefixed with B_ so it is not read as the date; popCalendar gets
			// the input element found by UniqueID and the ColorList string in double quotes.
			Controls.Add (new LiteralControl("<input name=B_"+UniqueID+
				disable+" type=button value='6' hidefocus style='"+ss+
				"' onclick=javaScript:popCalendar(document.all('"+
				UniqueID+"')"+",\""+CalendarStyle.ToString()+"\")"+">"));					
			// ---------------------------按钮结束-------------------------------------
		}

		/// <summary>
		/// 得到额定颜色中的一种
		/// </summary>
		private void setCalendarStyle()
		{
			// 自定义 has no case, so a hand-made CalendarStyle is kept for that value only.
			switch(ColorType)
			{
				case enumCalendarColor.XP_默认:
					//银蓝 
					_style= new ColorList("#9DBCEA","white","#0066FF","#E9FF33","#D8E4F7","#9DBCEA","#D0DFFF");
					break;
				case enumCalendarColor.XP_绿色:
					//草绿 
					_style= new ColorList("#B3D997","white","#2DB600","#E9FF33","#DEE8CE","#C8E588","#7BCC11");
					break;
				case enumCalendarColor.XP_橙色:
					//橙黄 
					_style= new ColorList("#FF8000","white","#FF550D","#FFAF03","#FFB870","#FF9800","DarkOrange");
					break;
				case enumCalendarColor.XP_银白:
					//银灰 
					_style= new ColorList("#CECFDE","white","#696969","#E2E2EB","#EBECF2","#D6D7E3","#C3D2CF");
					break;
				case enumCalendarColor.XP_NET:
					//标准Net
					_style= new ColorList("#6495EB","#6495EB","#2F4B89","#FF8000","#FFF8DC","#D4D0C8","black");
					break;
			}
		}
		/// <summary>
		/// 创建客户端脚本
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// The shared key makes the script tag appear once per page however many calendars
			// there are; the first control to register decides which ScriptSrc is used.
			if (!Page.IsClientScriptBlockRegistered("CalendarSrc"))  
			{  
				Page.RegisterClientScriptBlock("CalendarSrc", "<script language=javascript src='"+ScriptSrc+"' charset='GB2312'></script>");   
			}
			base.OnInit (e);
		}
		/// <summary>
		/// 呈现日历
		/// </summary>
		/// <param name="writer"></param>
		protected override void Render(HtmlTextWriter writer)
		{
			// Height is forced to 20 pixels on every render, overriding any value set on the
			// control.
			Height=20;
			if (!Page.IsClientScriptBlockRegistered("CalendarSrc"))  
			{  
				Page.RegisterClientScriptBlock("CalendarSrc", "<script language=javascript src='"+ScriptSrc+"' charset='GB2312'></script>");   
			}
			// Id and name are the UniqueID with a leading underscore, keeping them apart from the
			// inner input named UniqueID.
			writer.AddAttribute(HtmlTextWriterAttribute.Id,"_"+UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Name,"_"+UniqueID);
			base.Render (writer);
		}		
		#endregion

		#region 事件
		/// <summary>
		/// 加载数据时发生改变之后事件
		/// </summary>
		public event EventHandler TextChange;

		/// <summary>
		/// 日期改变后引发TextChange事件
		/// </summary>
		public void RaisePostDataChangedEvent()
		{
			// Needs both AutoPostBack and at least one subscriber; otherwise a detected change
			// raises nothing.
			if (AutoPostBack && TextChange!=null)
			{
				TextChange(this, new EventArgs());
			}
		}

		/// <summary>
		/// 加载表单时发生的事件
		/// </summary>
		/// <param name="postDataKey"></param>
		/// <param name="postCollection"></param>
		/// <returns></returns>
		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			// With view state off the posted value is ignored and Text and Date stay as set in
			// code.
			if (!EnableViewState)
			{
				return false;
			}
			string txt=postCollection.Get(UniqueID);
			// An empty post counts as a change only if the stored text was not already empty. A
			// null value, meaning the field was not posted, or text that is not a date changes
			// nothing.
			if(txt=="")
			{
				if (txt==Text)
				{
					return false;
				}
				else
				{
					Text="";
					return true;
				}
			}
			System.DateTime posted;
			// A posted date equal to the stored Date is no change, so the same day typed in
			// another format raises nothing.
			if (!System.DateTime.TryParse(txt,out posted) || posted.Equals(Date))
			{
				return false;
			}
			// Stored through Text, which parses the string again and sets Date as well.
			Text=posted.ToShortDateString();
			return true;
		}
		#endregion
	}
}
