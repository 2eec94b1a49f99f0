/*
 * Provides an image control that shows a random verification code and checks what the user types
 * against it. The code is kept in session under a key built from the session ID, request path and
 * the control's UniqueID, so separate controls and pages keep separate codes. The image URL points
 * back to the same page with ?UniqueID=GetCode; on such a request OnInit draws the image, writes
 * it as the whole response and ends it. With AutoValidate, a client script posts the typed value
 * to ?UniqueID=Validate before submit, and server code can recheck it with Validate, which
 * consumes the code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using DragonWebControls.Enum;


namespace DragonWebControls
{
	/// <summary>
	/// 生成验证码的控件。
	/// </summary>
	[DefaultProperty("AutoValidate"), Designer(typeof(ValidateDesigner)), ToolboxData("<{0}:ValidateCode runat=server></{0}:ValidateCode>")]
	public class ValidateCode:System.Web.UI.WebControls.Image,INamingContainer,ISupportInitialize
	{
		/// <summary>
		/// Fixed text returned by the read-only Author property.
		/// </summary>
		private static readonly string _author="示例作者(SampleAuthor) 2005年4月2日C#制作";
		/// <summary>
		/// 构造方法,初始化部分样式
		/// </summary>
		public ValidateCode()
		{	
			// These defaults also size the generated bitmap: 72 by 24 pixels unless Width or
			// Height is changed.
			AlternateText="验证码";
			ForeColor=Color.Black;
			BackColor =Color.White;
			BorderStyle=BorderStyle.Solid;
			BorderWidth=Unit.Parse("1px");
			BorderColor=Color.Black;
			Height=Unit.Parse("24px");
			Width=Unit.Parse("72px");
		}
		[Category("关于"),Description("关于作者"),Editor(typeof(MyEditor),typeof(UITypeEditor))]
		public string Author
		{
			get{return _author;}
		}
		/// <summary>
		/// 获取或设置是否在客户端自动验证客户输入的验证码.
		/// </summary>
		[DefaultValue(false),Category("验证"),Description("是否在客户端自动验证客户输入的验证码的正确性,如果选择了自动方式,则必须同时指定ControltoValidate选项。另外如果客户端脚本失效则判断失败,所以安全起见,可以在服务器端进行二次判断,这样安全和性能都有所保障。")]
		public bool AutoValidate
		{
			get{
				object obj=this.ViewState["_auto"];
				return obj==null?false:(bool)obj;
			}
			set{this.ViewState["_auto"]=value;}
		}
		/// <summary>
		/// 获取或设置要验证的控件。
		/// </summary>
		[TypeConverter(typeof(ValidatedControlConverter))]
		[Category("验证"),Description("输入验证码的控件ID。"),]
		public string ControltoValidate
		{
			get{
				object obj=this.ViewState["_ControltoValidate"];
				return obj==null?string.Empty:(string)obj;
			}
			set{this.ViewState["_ControltoValidate"]=value;}
		}
		/// <summary>
		/// 验证时是否区分大小写
		/// </summary>
		[Category("验证"),Description("验证码验证时是否区分大小写。"),DefaultValue(false)]
		public bool CompareLowerUpper
		{
			get{
				object obj=this.ViewState["_CompareLowerUpper"];
				return obj==null?false:(bool)obj;
			}
			set{this.ViewState["_CompareLowerUpper"]=value;}
		}
		/// <summary>
		/// 错误验证码错误提示
		/// </summary>
		[Category("验证"),Description("自动验证时，输入验证码不正确显示的消息。"),DefaultValue("错误的验证码!")]
		public string ErrorMessage
		{
			get{
				object obj=this.ViewState["_errormessage"];
				return obj==null?"错误的验证码!":(string)obj;
			}
			set{this.ViewState["_errormessage"]=value;}
		}
		//--------------------验证码样式
		/// <summary>
		/// 验证码字体
		/// </summary>
		[Category("验证码格式"),Description("验证码的字体"),DefaultValue(typeof(Font),"宋体, 15pt, style=Bold")]
		public Font TextFont
		{
			get{
				object obj=this.ViewState["_font"];
				// A new default font object is built on each read while nothing is stored.
				return obj==null?new Font("宋体",15,FontStyle.Bold):(Font)obj;
			}
			set{this.ViewState["_font"]=value;}
		}
		/// <summary>
		/// 验证码对齐方式
		/// </summary>
		[DefaultValue(StringAlignment.Center),Category("验证码格式"),Description("验证码的对齐方式")]
		public StringAlignment Alignment
		{
			get
			{
				object obj=this.ViewState["_alignment"];
				return obj==null?StringAlignment.Center:(StringAlignment)obj;
			}
			set{this.ViewState["_alignment"]=value;}
		}
		/// <summary>
		/// 验证码行对齐方式
		/// </summary>
		[DefaultValue(StringAlignment.Center),Category("验证码格式"),Description("验证码的行对齐方式")]
		public StringAlignment LineAlignment
		{
			get
			{
				object obj=this.ViewState["_linealignment"];
				return obj==null?StringAlignment.Center:(StringAlignment)obj;
			}
			set{this.ViewState["_linealignment"]=value;}
		}
		/// <summary>
		/// 验证码布局信息
		/// </summary>
		[DefaultValue(StringFormatFlags.NoWrap),Category("验证码格式"),Description("验证码的布局信息")]
		public StringFormatFlags TextLayout
		{
			get
			{
				object obj=this.ViewState["_layout"];
				return obj==null?StringFormatFlags.NoWrap:(StringFormatFlags)obj;
			}
			set{this.ViewState["_layout"]=value;}
		}
		/// <summary>
		/// 产生的验证码
		/// </summary>
		[Browsable(false),Description("生成的验证码")]
		public string Code
		{
			get
			{
				// If no code is stored under this key, a fresh one is generated and saved, so
				// reading Code never yields null.
				object obj=this.Page.Session[this.Page.Session.SessionID+"_"+this.Page.Request.Path+"_"+this.UniqueID+"_code"];
				return obj==null?this.GetRandomizeCode():(string)obj;
			}
		}
		/// <summary>
		/// 验证码的位数
		/// </summary>
		[DefaultValue(4),Category("验证码格式"),Description("设置验证码的位数")]
		public int CodeLength
		{
			get
			{
				object obj=this.ViewState["_codeLength"];
				return obj==null?4:(int)obj;
			}
			set{this.ViewState["_codeLength"]=value;}
		}
		/// <summary>
		/// 验证码的类型
		/// </summary>
		[DefaultValue(enumCodeType.数字字母),Category("验证码格式"),Description("验证码的组成方式")]
		public enumCodeType CodeType
		{
			get
			{
				object obj=this.ViewState["_codeType"];
				return obj==null?enumCodeType.数字字母:(enumCodeType)obj;
			}
			set{this.ViewState["_codeType"]=value;}
		}
		/// <summary>
		/// 验证码背景是否有随机的斑点
		/// </summary>
		[DefaultValue(true),Category("验证码格式"),Description("背景是否生成随机的斑点")]
		public bool stain
		{
			get
			{
				object obj=this.ViewState["_stain"];
				return obj==null?true:(bool)obj;
			}
			set{this.ViewState["_stain"]=value;}
		}
		/// <summary>
		/// 验证码图像的格式
		/// </summary>
		[Category("验证码格式") ,Description("验证码的图像格式") ,DefaultValue(enumImageType.默认_Png)]
		public enumImageType ImageType
		{
			get
			{
				object obj=this.ViewState["_imagetype"];
				return obj==null?enumImageType.默认_Png:(enumImageType)obj;
			}
			set{this.ViewState["_imagetype"]=value;}
		}

		[Browsable(false)]
		public new string ImageUrl
		{
			// Read-only to callers; CreateChildControls sets the base value to the GetCode
			// address.
			get{return base.ImageUrl;}
		}
		[Browsable(false)]
		public new string CssClass
		{
			// Always reports an empty class name.
			get{return String.Empty;}
		}
		/// <summary>
		/// 通过客户提供的验证码判断是否正确。
		/// </summary>
		[Description("对验证码进行验证!")]
		public virtual bool Validate(string ClientCode)
		{
			bool result;
			// Comparison is case-insensitive by default. For example, 'ab3D' matches a stored
			// 'AB3d' because both become 'AB3D'.
			if(CompareLowerUpper)
				result=(ClientCode==Code);
			else
				result=(ClientCode.ToUpper()==Code.ToUpper());
			// The code is removed after any check, pass or fail, so each code is usable once. The
			// next read of Code creates and stores a new one.
			this.ClearCode();
			return result;
		}
		/// <summary>
		/// 指定控件ID进行测试。
		/// </summary>
		[Description("对验证码进行验证!")]
		public virtual bool Validate()
		{
			// The control lookup only confirms that the ID exists; the compared value is the
			// request field named by ControltoValidate.
			if(this.Page.FindControl(ControltoValidate)==null)
				throw(new Exception("为指定错误的控件ID，不能进行验证！"));
			else
			{
				bool result;
				if(this.CompareLowerUpper)
					result=(this.Page.Request[this.ControltoValidate]==this.Code);
				else
					result=(this.Page.Request[this.ControltoValidate].ToUpper()==this.Code.ToUpper());
				this.ClearCode();
				return result;
			}
		}
		/// <summary>
		/// 使当前会话中保存的验证码失效
		/// </summary>
		private void ClearCode()
		{
			// Uses the same key format as Code and GetRandomizeCode, and the three must stay in
			// step.
			this.Page.Session.Remove(this.Page.Session.SessionID+"_"+this.Page.Request.Path+"_"+this.UniqueID+"_code");
		}
		/// <summary>
		/// 生成随机验证码
		/// </summary>
		private string GetRandomizeCode()
		{
			string result="";

			Random random=CreateRandom();
			// Runs CodeLength times, so zero or a negative length yields an empty code. A CodeType
			// outside the three cases adds nothing.
			for(int i=1;i<=this.CodeLength;i++)
			{
				switch(this.CodeType)
				{
					case enumCodeType.数字字母:
						result+=GetLetterOrNumber(random);
						break;
					case enumCodeType.数字:
						result+=random.Next(10).ToString();
						break;
					case enumCodeType.字母:
						result+=this.GetLetter(random);
						break;
				}
			}
			// Overwrites any earlier code for this key, so the code drawn in the image is the one
			// that will be checked.
			this.Page.Session[this.Page.Session.SessionID+"_"+this.Page.Request.Path+"_"+this.UniqueID+"_code"]=result;
			return result;
		}
		/// <summary>
		/// 以不可预测的种子创建随机数生成器
		/// </summary>
		private static Random CreateRandom()
		{
			// Four bytes from the cryptographic generator become the Int32 seed, so instances
			// created in the same clock tick do not share a sequence.
			byte[] seed=new byte[4];
			using(RNGCryptoServiceProvider rng=new RNGCryptoServiceProvider())
				rng.GetBytes(seed);
			return new Random(BitConverter.ToInt32(seed,0));
		}
		/// <summary>
		/// 同时生成数字和字母并随机输出
		/// </summary>
		private string GetLetterOrNumber(Random rnd)
		{
			// The split between letter and digit is even, so each digit comes out with chance 1/20
			// and each letter with chance 1/104.
			int type=rnd.Next(2);
			if(type==0)
				return this.GetLetter(rnd);
			else
				return rnd.Next(10).ToString();
		}
		/// <summary>
		/// 随机输出一个字母
		/// </summary>
		private string GetLetter(Random rnd)
		{
			// Next's upper bound is exclusive: 65–90 covers 'A'–'Z' and 97–122 covers 'a'–'z'.
			int type=rnd.Next(2);
			if(type==0)
				return ((char)rnd.Next(65,91)).ToString();
			else
				return ((char)rnd.Next(97,123)).ToString();
		}
		/// <summary>
		/// 页面预加载，用于产生客户端代码。
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			// Points the image back at this page; BeginInit answers that request with the picture.
			base.ImageUrl=this.Page.Request.Path+"?"+this.UniqueID+"=GetCode";
			if(this.AutoValidate && this.ControltoValidate==string.Empty)
				throw(new Exception("自动验证模式下没有指定ControltoValidate属性。"));

			if(this.AutoValidate && this.Page.FindControl(this.ControltoValidate)==null)
				throw(new Exception("错误的控件ID!"));

			if(this.AutoValidate)
			{
				// The script posts the typed value synchronously, so the browser waits for 'true'
				// or 'false' before the submit handler returns.
				string js="<Script Language=JavaScript>\r\n" +
					"function DragonValidateCode()\r\n{\r\nvar myPost;\r\n";
				js+="try\r\n{\r\n        myPost=new ActiveXObject('Microsoft.XMLHTTP');\r\n }\r\ncatch(e)\r\n{\r\n";
				js+="         try\r\n         {\r\n          myPost=new ActiveXObject('MSXML2.XMLHTTP');\r\n        }\r\n         catch(e)\r\n         {\r\n         throw(new Error(-1,'创建对象失败！'))\r\n         return false;\r\n         }\r\n}\r\n";
				string btLoad="myPost.open('POST','"+HttpUtility.JavaScriptStringEncode(this.Page.Request.Path)+"?"+this.UniqueID+"=Validate',false);\r\n";

				js+=btLoad;
				js+="myPost.send(document.all('" + this.ControltoValidate +"').value);\r\n";
				js+="if (myPost.responseText=='true')\r\n{\r\n";
				js+="       return true;\r\n}\r\n";
				js+="else\r\n{\r\n";
				js+="       alert('"+ErrorMessage+"');\r\n";
				// On failure the image source is reset to the GetCode address, which makes the
				// server draw and store a new code.
				js+="       document.all('"+this.UniqueID+"').src='" + HttpUtility.JavaScriptStringEncode(this.Page.Request.Path) + "?"+this.UniqueID+"=GetCode';";
				js+="       return false;\r\n}\r\n";
				js+="}\r\n</Script>";
				this.Page.RegisterStartupScript("ValidateCode",js);
				// Returning false from this statement cancels the form submission.
				this.Page.RegisterOnSubmitStatement("ValidateCodeStart","return DragonValidateCode();");
			}
		}
		/// <summary>
		/// 生成验证码
		/// </summary>
		private void LoadImage()
		{
			// Generates and stores a fresh code first; the DrawString call below reads it back
			// through Code.
			GetRandomizeCode();
			MemoryStream ms=new MemoryStream();
			Graphics graph;
			// The Width and Height values are taken as pixel counts.
			Bitmap bmp=new Bitmap((int)this.Width.Value,(int)this.Height.Value);
			graph=Graphics.FromImage(bmp);
			StringFormat f=new StringFormat();
			f.FormatFlags=TextLayout;
			f.Alignment=Alignment;
			f.LineAlignment=LineAlignment;

			graph.FillRectangle(new SolidBrush(this.BackColor),0,0,(float)this.Width.Value,(float)this.Height.Value);
			SolidBrush brush=new SolidBrush(ForeColor);
			if(stain)
			{
				Random rnd=new Random();
				// The dot count is Width×Height/30 plus one. At 72×24, 1728/30 = 57.6, so i runs
				// from 0 to 57 and draws 58 one-pixel dots in the text color.
				for(int i=0;i<= this.Width.Value * this.Height.Value / 30;i++)
				{
					double x=this.Width.Value * rnd.NextDouble();
					double y=this.Height.Value * rnd.NextDouble();
					graph.FillRectangle(brush,(float)x,(float)y,1f,1f);
				}
			}

			graph.DrawString(Code,TextFont,brush,new Rectangle(0,0,(int)(this.Width.Value),(int)this.Height.Value),f);

			ImageFormat imageFormat;
			switch(this.ImageType)
			{
				case enumImageType.Bmp图像_bmp:
					imageFormat=ImageFormat.Bmp;
					break;
				case enumImageType.Jpeg图像_jpg:
					imageFormat=ImageFormat.Jpeg;
					break;
				case enumImageType.Gif图像_gif:
					imageFormat=ImageFormat.Gif;
					break;
				default:
					imageFormat=ImageFormat.Png;
					break;
			}
			bmp.Save(ms,imageFormat);

			// Clearing first drops anything the page already buffered, so the response holds only
			// the image bytes. The content type becomes "image/" plus the format name, such as
			// "image/Png".
			this.Page.Response.Clear();
			this.Page.Response.BinaryWrite(ms.ToArray());  
			this.Page.Response.ContentType="image/"+imageFormat.ToString();


			ms.Close();
			brush.Dispose();
			graph.Dispose();
			bmp.Dispose();
		}
		/// <summary>
		/// 页面初始化时输出验证码图像或验证结果
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// The order matters: BeginInit answers a GetCode or Validate request, then EndInit
			// ends the response for those two cases so the page itself is never rendered.
			this.BeginInit();
			this.EndInit();
		}
		/// <summary>
		/// 页面预加载
		/// </summary>
		public void BeginInit()
		{
			if(this.Page.Request[this.UniqueID]!=null)
			{
				switch(this.Page.Request[this.UniqueID])
				{
					case "GetCode":
						this.LoadImage();
						break;
					case "Validate":
						
						// The request body is the raw value the client script sent.
						StreamReader sr=new StreamReader(this.Page.Request.InputStream);
						string input=sr.ReadToEnd();
						bool matched;
						if(this.CompareLowerUpper)
							matched=(input==this.Code);
						else
							matched=(input.ToUpper()==this.Code.ToUpper());
						// A match keeps the code in session, so a later server-side Validate on
						// submit can still succeed. A miss removes it.
						if(matched)
							this.Page.Response.Write("true");
						else
						{
							this.ClearCode();
							this.Page.Response.Write("false");
						}
				
						sr.Close();
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// 结束页面输出
		/// </summary>
		public void EndInit()
		{
			// Any other query value, or none at all, lets the page render normally.
			if(this.Page.Request[this.UniqueID]=="GetCode" || this.Page.Request[this.UniqueID]=="Validate"){
								this.Page.Response.End();
			}
		}
	}
}
