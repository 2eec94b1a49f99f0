/*
 * Renders a page header as a one-row table: a bordered cell holding the title, and a right-aligned
 * cell with one button per entry of a slash-separated button list. The list lives in view state.
 * PageType picks a preset list, and SetButtonEnabled marks entries disabled by prefixing them with
 * '#'. Each button posts back to this control with its list key as the argument, and
 * RaisePostBackEvent maps that key to one of the seven events. Render also sets the browser window
 * title from Title through a startup script.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DragonWebControls.Enum;

namespace DragonWebControls
{
	/// <summary>
	/// 用于显示一个遵循开发规范的指定页面的头部
	/// </summary>
	[DefaultEvent("onAdd"),DefaultProperty("PageType"),ToolboxData("<{0}:PageHead runat=server></{0}:PageHead>")]
	public class PageHead : System.Web.UI.WebControls.WebControl,INamingContainer,IPostBackEventHandler
	{
		[Description("单击添加按钮时激发的事件")]
		public event EventHandler onAdd;
		[Description("单击查看按钮时激发的事件")]
		public event EventHandler onView;
		[Description("单击编辑按钮时激发的事件")]
		public event EventHandler onEdit;
		[Description("单击删除按钮时激发的事件")]
		public event EventHandler onDel;
		[Description("单击审核按钮时激发的事件")]
		public event EventHandler onAudit;
		[Description("单击解除审核按钮时激发的事件")]
		public event EventHandler onUnfreeze;
		[Description("单击保存按钮时激发的事件")]
		public event EventHandler onSave;

		[Description("要显示的按钮的列表"),Browsable(false)]
		public string ButtonList
		{
			get
			{
				// When nothing is stored yet, the preset for the current PageType is computed and
				// written to view state, so later reads and SetButtonEnabled edits work on that
				// stored copy.
				object o=ViewState["_hasButton"];
				return o==null?GetButtonList():(string)o;
			}
			set{ViewState["_hasButton"]=value;}
		}
		[Description("设置页面的类型来控制显示的按钮"),Category("设置")]
		public enumPageType PageType
		{
			get
			{
				object o=ViewState["_pageType"];
				// An unset page type counts as Parent_Edit, which gives the five-button preset.
				return o==null?enumPageType.Parent_Edit:(enumPageType)o;
			}
			set
			{
				ViewState["_pageType"]=value;
				// Recomputes and stores the preset, which replaces any list set earlier or edited
				// by SetButtonEnabled, so set PageType before customizing buttons.
				GetButtonList();
			}
		}
		[Description("设置页面的标题及本控件的标题"),Category("设置")]
		public string Title
		{
			get
			{
				object o=ViewState["_Title"];
				return o==null?string.Empty:(string)o;
			}
			set{ViewState["_Title"]=value;}
		}
		/// <summary>
		/// 取得按钮列表
		/// </summary>
		private string GetButtonList()
		{
			// Page types not listed here leave the stored list as it was, which may still be null.
			switch(PageType)
			{
				case 	enumPageType.Parent_Query:
					ViewState["_hasButton"]="View";
					break;
				case enumPageType.Parent_Edit:
					ViewState["_hasButton"]="Unfreeze/Add/Edit/Del/View";
					break;
				case enumPageType.Sub:
					ViewState["_hasButton"]="Save/Add";
					break;
			}
			return (string)ViewState["_hasButton"];

		}
		[Description("设置按钮的有效性")]
		public void SetButtonEnabled(enumButtonType Button ,bool Enabled)
		{
			string key=getKey(Button);
			// Clearing the '#' first means repeated calls never stack prefixes. For example,
			// disabling Del on 'Unfreeze/Add/Edit/Del/View' gives 'Unfreeze/Add/Edit/#Del/View',
			// and enabling it again restores the original.
			ButtonList=ButtonList.Replace("#"+key ,key);
			if(!Enabled) ButtonList=ButtonList.Replace(key ,"#"+key);
		}
		/// <summary>
		/// 获得按钮类型在按钮列表中的键
		/// </summary>
		private string getKey(enumButtonType Button)
		{
			switch(Button)
			{
				case enumButtonType.审核: return "Audit";
				case enumButtonType.解除审核: return "Unfreeze";
				case enumButtonType.保存: return "Save";
				case enumButtonType.编辑: return "Edit";
				case enumButtonType.删除: return "Del";
				case enumButtonType.查看: return "View";
				case enumButtonType.添加: return "Add";
			}
			// Any other button type falls back to its enum name as the key.
			return Button.ToString();
		}
		/// <summary>
		/// 获得按钮显示的标题
		/// </summary>
		private string getTitle(string text)
		{
			// The entry must be non-empty because its first character is read. A disabled entry
			// such as '#Edit' yields the same caption as 'Edit', and unknown keys give an empty
			// caption.
			if(text.Substring(0,1)=="#") text=text.Remove(0,1);
			switch(text)
			{
				case "Audit": return "审 核"; 
				case "Unfreeze": return "解除审核" ;
				case "Save": return "保 存" ;
				case "Edit": return "编 辑" ;
				case "Del": return "删 除" ;
				case "View": return "查 看" ;
				case "Add": return "添 加" ;
			}
			return string.Empty;
		}
		protected override void Render(HtmlTextWriter writer)
		{
			//生成table
			writer.AddAttribute(HtmlTextWriterAttribute.Style ,"WIDTH: 98%;HEIGHT:28px; POSITION: static;");
			writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding ,"0");
			writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing ,"0");
			writer.AddAttribute(HtmlTextWriterAttribute.Border ,"0");
			writer.AddAttribute(HtmlTextWriterAttribute.Align ,"center");
			writer.RenderBeginTag(HtmlTextWriterTag.Table);
			//生成TR
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);

			// ColorTranslator gives an empty string for an unset color, and an empty Unit prints
			// as empty. With no border properties set, the shorthand becomes '#7ebf4f 3px double'.
			string bordercolor=System.Drawing.ColorTranslator.ToHtml(BorderColor)==""?"#7ebf4f":System.Drawing.ColorTranslator.ToHtml(BorderColor);
			string borderstyle=BorderStyle.ToString()=="NotSet"?"double":BorderStyle.ToString();
			string borderwidth=BorderWidth.ToString()==string.Empty?"3px":BorderWidth.ToString();
			string border=bordercolor+" "+borderwidth+" "+borderstyle;

			writer.AddAttribute(HtmlTextWriterAttribute.Nowrap ,"true");
			writer.AddAttribute(HtmlTextWriterAttribute.Valign ,"middle");
			// The title cell is boxed on all four sides, while the button cell gets only a bottom
			// border, so the title reads as a tab sitting on a line.
			writer.AddAttribute(HtmlTextWriterAttribute.Style ,
				"BORDER-BOTTOM: "+ border +
				";BORDER-LEFT: "+ border +
				";BORDER-RIGHT: "+ border +
				"; BORDER-TOP: "+ border +
				";PADDING-TOP: 2px; PADDING-LEFT: 10px;PADDING-RIGHT: 10px; ");
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			Label titleControl=new Label();
			titleControl.Font.CopyFrom(Font);
			titleControl.ForeColor=ForeColor;
			titleControl.BackColor=BackColor;
			titleControl.Text=Title;
			// The script is registered under the fixed key 'Title', so a page carries one such
			// script. The title is JavaScript-encoded before it goes into the string literal.
			Page.RegisterStartupScript("Title","<Script language='JavaScript'>document.title='"+HttpUtility.JavaScriptStringEncode(Title)+"'</Script>");
			titleControl.RenderControl(writer);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Style ,"WIDTH:100%;BORDER-BOTTOM: "+ border +";");
			writer.AddAttribute(HtmlTextWriterAttribute.Align ,"right");
			writer.AddAttribute(HtmlTextWriterAttribute.Valign ,"middle");
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			//生成按钮
			string [] ButtonArray=ButtonList.Split("/".ToCharArray());
			foreach (string text in ButtonArray)
			{
				XPButton xpButton=new XPButton();
				xpButton.StyleType=enumStyleType.XP_绿色;
				xpButton.Height=22;
				// Entries prefixed with '#' render disabled.
				xpButton.Enabled=text.Substring(0,1)!="#";
				xpButton.Attributes.Remove("type");
				// The type is set to Button so a click does not submit the form by itself; the
				// postback comes only from the onclick script.
				xpButton.Attributes["type"]="Button";
				xpButton.Text=getTitle(text);
				// Only an enabled Del entry asks for confirmation. A disabled entry posts its
				// '#'-prefixed key, which matches no case in RaisePostBackEvent.
				if(text=="Del")
					xpButton.Attributes["onclick"]="JavaScript:if(confirm('确定删除当前的记录？')==true) "+ Page.GetPostBackClientEvent(this,text)+"; else return false";
				else
					xpButton.Attributes["onclick"]= Page.GetPostBackClientEvent(this,text);
				xpButton.RenderControl(writer);
				writer.Write("&nbsp;");
			}

			writer.RenderEndTag();
			//生成 /TR
			writer.RenderEndTag();
			//生成/table
			writer.RenderEndTag();
		}
		#region GetSet
		/// <summary>
		/// Writes 'bubble' into the response and returns true, which stops any event raised by a
		/// child control from bubbling further up.
		/// </summary>
		protected override bool OnBubbleEvent(object source,System.EventArgs args)
		{
			this.Page.Response.Write("bubble");
			return true;
		}
		public void RaisePostBackEvent(string eventArgument)
		{
			// The argument is the button-list key written by Render. Unknown keys, and events with
			// no handler attached, are ignored.
			switch(eventArgument)
			{
				case "Add":
					if(onAdd!=null)onAdd.Invoke(this,new EventArgs());
					break;
				case "View":
					if(onView!=null)onView.Invoke(this,new EventArgs());
					break;
				case "Edit":
					if(onEdit!=null)onEdit.Invoke(this,new EventArgs());
					break;
				case "Del":
					if(onDel!=null)onDel.Invoke(this,new EventArgs());
					break;
				case "Audit":
					if(onAudit!=null)onAudit.Invoke(this,new EventArgs());
					break;
				case "Unfreeze":
					if(onUnfreeze!=null)onUnfreeze.Invoke(this,new EventArgs());
					break;
				case "Save":
					if(onSave!=null)onSave.Invoke(this,new EventArgs());
					break;
			}
		}
		#endregion
	}
}
