/*
 * Renders an editable drop-down as a span holding a select and a text box. The text box takes the
 * control's UniqueID as its ID, and client script copies the chosen option's text into it. On
 * postback, LoadPostData matches the text posted under UniqueID against Items, adds a new item
 * when none matches, and returns true when the selection changed. Under the IPostBackDataHandler
 * contract, a true result leads to RaisePostDataChangedEvent, which fires SelectedIndexChanged.
 * DropDownType, kept in ViewState, decides whether the select is clipped down to its arrow and
 * whether the text box is read-only.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design.WebControls;
using DragonWebControls.Enum;

namespace DragonWebControls
{
	/// <summary>
	/// EditDropDownList 的摘要说明。
	/// </summary>
	[DefaultProperty("DropDownType"),
		ToolboxData("<{0}:EditDropDownList runat=server></{0}:EditDropDownList>"),
		DefaultEvent("SelectedIndexChanged"),
		Designer(typeof(ListControlDesigner))]

	public class EditDropDownList : DropDownList,INamingContainer,IPostBackDataHandler
	{
		private readonly static string _author;

		/// <summary>
		/// A unique key object for the Events handler list, so SelectedIndexChanged handlers cannot
		/// collide with those of other events.
		/// </summary>
		private readonly static object _SelectedIndexChanged;

		public EditDropDownList()
		{
			this.BorderStyle = BorderStyle.Inset; 
			this.BorderWidth = Unit.Pixel(2);
			this.Width = Unit.Pixel(88);
			this.BackColor = ColorTranslator.FromHtml("white");
		}

		static EditDropDownList()
		{
			_SelectedIndexChanged = new object();
			_author = "示例作者(sampleuser) 2005年3月101日C#制作";
		}

		#region 属性


		
		[
			Category("关于"),
			Description("关于作者"),
			EditorAttribute(typeof(MyEditor),typeof(UITypeEditor))
			
		]
		public string Author
		{
			get{return _author;}
		}

		[
			DefaultValue(enumDropDownType.DropDown),
			Description("下拉框是否可以编辑"),
			Category("外观")
		]
		public enumDropDownType DropDownType
		{
			// When no value is stored, DropDown is returned, which matches the DefaultValue
			// attribute.
			get {return (ViewState["_DropDownType"]==null)?enumDropDownType.DropDown:(enumDropDownType)ViewState["_DropDownType"];}
			set {ViewState["_DropDownType"] = value;}
		}
		#endregion

		#region 绘制输出html代码

		protected override void Render(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Width, Width.ToString()); 
			writer.AddAttribute(HtmlTextWriterAttribute.Height, "20"); 
			writer.RenderBeginTag(HtmlTextWriterTag.Span);   
			//输出下拉框
			System.Web.UI.WebControls.DropDownList s=new DropDownList();
			// The "_Select" suffix keeps the select's ID distinct from the text box, which uses
			// the plain UniqueID.
			s.ID = this.UniqueID+"_Select"; 
			s.SelectedIndex = SelectedIndex;
			s.Enabled = this.Enabled;
			s.Width = this.Width;
			s.Height = this.Height; 
			s.Font.MergeWith(Font);
			s.BackColor = this.BackColor;
			s.ForeColor = this.ForeColor;
			s.CssClass = this.CssClass;
			if(DropDownType==enumDropDownType.DropDown)
			{
				// The CSS expression clips the select to its rightmost 18 pixels. For example, a
				// clientWidth of 88 gives rect(0,88,h,70), so only the arrow area shows.
				s.Attributes.CssStyle.Add("CLIP","Expression('rect(0,'+this.clientWidth+','+this.clientHeight+','+(this.clientWidth-18)+')')");
			}
			s.Attributes.CssStyle.Add("POSITION","absolute");
			s.Attributes.CssStyle.Add("LEFT",base.Attributes.CssStyle["LEFT"]);
			s.Attributes.CssStyle.Add("TOP",base.Attributes.CssStyle["TOP"]);
			// The option's text is written into the element whose id is UniqueID, which is the
			// text box. With AutoPostBack, the postback call is appended after this script, so the
			// text box is filled before the form submits.
			s.Attributes["onChange"]="JavaScript:document.all('"+this.UniqueID+"').value=this.options[this.selectedIndex].text;";   
			if(this.AutoPostBack)
			{
				s.Attributes["onChange"] +=this.Page.GetPostBackClientEvent(this, string.Empty); 
			}
			if(Items!=null)
			{
				foreach(ListItem item in this.Items)
				{
					s.Items.Add(item);
				}
			}
			s.RenderControl(writer);
			//输出编辑框
			TextBox t = new TextBox(); 
			t.Enabled = this.Enabled; 
			// With no selected item, the text box starts empty.
			t.Text = (this.SelectedItem==null)?string.Empty:this.SelectedItem.Text; 
			
			if(this.AutoPostBack)
			{
				t.Attributes["onChange"] = this.Page.GetPostBackClientEvent(this, string.Empty); 
			}
			t.ID = this.UniqueID;
			t.Width = this.Width;
			t.Font.MergeWith(Font);
			t.BackColor = this.BackColor;
			t.ForeColor = this.ForeColor;
			t.CssClass = this.CssClass; 
			// In DropDownList mode the text box is read-only, so its text changes only through the
			// select.
			if(DropDownType == enumDropDownType.DropDownList)
			{
				t.Attributes["readonly"]="true";
			}
			// If the control itself is absolutely positioned, the text box takes its TOP.
			// Otherwise the text box is positioned relative to its normal place and shifted by -1.
			if(Attributes.CssStyle["POSITION"]!=null&&Attributes.CssStyle["POSITION"].ToLower()=="absolute")
			{
				t.Attributes.CssStyle.Add("POSITION",Attributes.CssStyle["POSITION"]);
				t.Attributes.CssStyle.Add("TOP",base.Attributes.CssStyle["TOP"]);
			
			}
			else
			{
				t.Attributes.CssStyle.Add("POSITION","relative");
				t.Attributes.CssStyle.Add("TOP","-1");
			}
			 
			t.Attributes.CssStyle.Add("LEFT",base.Attributes.CssStyle["LEFT"]);
			t.RenderControl(writer);
			writer.RenderEndTag();
		}

		#endregion

		#region 继承改变方法

		public event EventHandler SelectedIndexChanged
		{
			add
			{
				Events.AddHandler(_SelectedIndexChanged, value);
			}
			remove
			{
				Events.RemoveHandler(_SelectedIndexChanged, value);
			}
		}

		public void RaisePostDataChangedEvent()
		{ 
			// The event is raised only when at least one handler has been attached.
			EventHandler _SelectedIndexChangedHandler = (EventHandler)Events[_SelectedIndexChanged];
			if (_SelectedIndexChangedHandler!=null)
				_SelectedIndexChangedHandler(this,new EventArgs()); 
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			//取得输入框的值
			 
			string inputText = postCollection[this.UniqueID]; 
			//当下拉框的值和编辑框的值不一样的时候执行，这样可以提高效率
			if(SelectedItem==null || inputText!= SelectedItem.Text)
			{
				//通过编辑框的值来找相同值的项
				ListItem item = Items.FindByText(inputText); 
				//把相同值的项索引赋给当前指向项的索引
				int cItem =(item==null)?-1:Items.IndexOf(item) ;  
				//如果不存在则往DropDown加相同的项
				if (cItem==-1)
				{
					Items.Add(new ListItem(inputText,inputText));
					//跳到最后索引位置
					SelectedIndex= Items.Count-1;     
				}
				else 
					SelectedIndex=cItem;   
				return true;
			}
			return false;
		}
		#endregion
	}
}
