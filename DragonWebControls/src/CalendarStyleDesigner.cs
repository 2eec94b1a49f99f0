/*
 * Holds seven colors for the date control (header gradient start and end, selected day, hover
 * border, week bar, grid and outer border) and converts them to and from text for the design-time
 * property grid. ColorList stores each one as a System.Drawing.Color, and its TypeConverter
 * attribute sends string conversion through CalendarStyleDesigner. Because that converter is an
 * ExpandableObjectConverter, the grid can also expand the seven colors as child properties. The
 * text form is seven HTML color values joined by semicolons in the fixed order Start, End, Hight,
 * Current, WeekBack, Grid, Border. ConvertTo writes that order and ConvertFrom reads it by
 * position, so the two must change together.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace DragonWebControls
{
	/// <summary>
	/// ColorList 的摘要说明。
	/// </summary>
	[ TypeConverter(typeof(CalendarStyleDesigner)) ] 
	public class ColorList: System.Runtime.Serialization.ISerializable   
	{
		#region 声明变量
		/// <summary>
		/// NotifyParentProperty(true) marks the owning property as changed when this sub-property
		/// is edited in the grid. WebColorConverter lets the grid show and accept web color text;
		/// every color property below uses the same pair of attributes.
		/// </summary>
		[
			NotifyParentProperty(true),   
			Description("日期控件头部渐变开始颜色"),
			TypeConverter(typeof(WebColorConverter)) 
		]
		public System.Drawing.Color StartColor 
		{
							get 
							{ 
								return _StartColor;
					 
							}
							set 
							{
								_StartColor = value ;					
							}
		}
		private System.Drawing.Color _StartColor; 

		[
			NotifyParentProperty(true),   
			TypeConverter(typeof(WebColorConverter)), 
			Description("日期控件头部渐变结束颜色")
		]
		public System.Drawing.Color EndColor 
		{
			get 
			{ 
				return _EndColor;
		 
			}
			set 
			{
				_EndColor = value ;					
			}
		}
		private System.Drawing.Color _EndColor; 

		[
			NotifyParentProperty(true),   
			TypeConverter(typeof(WebColorConverter)), 
			Description("选择日期的背景颜色")
		]
		public System.Drawing.Color HightColor 
		{
			get 
			{ 
				return _HightColor;
		 
			}
			set 
			{
				_HightColor = value ;					
			}
		}
		private System.Drawing.Color _HightColor; 

		[
			NotifyParentProperty(true),   
			TypeConverter(typeof(WebColorConverter)), 
			Description("鼠标移动高亮显示边框颜色")
		]
		public System.Drawing.Color CurrentColor 
		{
			get 
			{ 
				return _CurrentColor;
		 
			}
			set 
			{
				_CurrentColor = value ;					
			}
		}
		private System.Drawing.Color _CurrentColor; 

		[
			NotifyParentProperty(true),   
			TypeConverter(typeof(WebColorConverter)), 
			Description("星期栏背景颜色")
		]
		public System.Drawing.Color WeekBackColor 
		{
			get 
			{ 
				return _WeekBackColor;
		 
			}
			set 
			{
				_WeekBackColor = value ;					
			}
		}
		private System.Drawing.Color _WeekBackColor; 
		
		[
			NotifyParentProperty(true),   
			TypeConverter(typeof(WebColorConverter)), 
			Description("表格边框颜色")
		]
		public System.Drawing.Color GridColor
		{
			get 
			{ 
				return _GridColor;
		 
			}
			set 
			{
				_GridColor= value ;					
			}
		}
		private System.Drawing.Color _GridColor; 

		[
			NotifyParentProperty(true),   
			TypeConverter(typeof(WebColorConverter)), 
			Description("日期控件边框颜色")
		]
		public System.Drawing.Color BorderColor 
		{
			get 
			{ 
				return _BorderColor;
		 
			}
			set 
			{
				_BorderColor = value ;					
			}
		}
		private System.Drawing.Color _BorderColor; 
		#endregion
 
		#region 构造函数
		/// <summary>
		/// Each argument goes through ColorTranslator.FromHtml, so it can be "#RRGGBB" or a named
		/// color such as "white". Text that FromHtml cannot parse makes the constructor throw.
		/// </summary>
		public ColorList(string SColor,string EColor,string HColor,string CColor,string WBColor,string GColor,string BColor)
		{ 
			_StartColor = System.Drawing.ColorTranslator.FromHtml(SColor);
			_EndColor = System.Drawing.ColorTranslator.FromHtml(EColor);
			_HightColor = System.Drawing.ColorTranslator.FromHtml(HColor);
			_CurrentColor = System.Drawing.ColorTranslator.FromHtml(CColor);
			_WeekBackColor = System.Drawing.ColorTranslator.FromHtml(WBColor);
			_GridColor = System.Drawing.ColorTranslator.FromHtml(GColor);
			_BorderColor = System.Drawing.ColorTranslator.FromHtml(BColor);
		}

		/// <summary>
		/// new Color() is Color.Empty, so a list built here has no color in any slot until the
		/// setters or ConvertFrom fill it.
		/// </summary>
		public ColorList()
		{
			_StartColor =new System.Drawing.Color();
			_EndColor =new System.Drawing.Color();
			_HightColor =new System.Drawing.Color();
			_CurrentColor =new System.Drawing.Color();
			_WeekBackColor =new System.Drawing.Color();
			_GridColor =new System.Drawing.Color();
			_BorderColor = new System.Drawing.Color();
		}
		#endregion
 
		#region 发布彩色种类
		/// <summary>
		/// Produces a labelled form such as StartColor='#336699';EndColor='...'. This is not the
		/// bare semicolon list that ConvertTo writes and ConvertFrom reads.
		/// </summary>
		public override string ToString() 
		{
			return "StartColor='"+System.Drawing.ColorTranslator.ToHtml(_StartColor)+"';EndColor='"+System.Drawing.ColorTranslator.ToHtml(_EndColor)+"';HightColor='"+System.Drawing.ColorTranslator.ToHtml(_HightColor)+"';CurrentColor='"+System.Drawing.ColorTranslator.ToHtml(_CurrentColor)+"';WeekBackColor='"+System.Drawing.ColorTranslator.ToHtml(_WeekBackColor)+"';GridColor='"+System.Drawing.ColorTranslator.ToHtml(_GridColor)+"';BorderColor='"+System.Drawing.ColorTranslator.ToHtml(_BorderColor)+"'";
		}
		#endregion

		#region 序列化
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) 
		{
		}
 
		#endregion
	}

	/// <summary>
	/// CalendarStyleDesigner 的摘要说明。
	/// </summary>
	internal class CalendarStyleDesigner : ExpandableObjectConverter
	{
		//声明字符串变量到实例类的隐式转换
		public override bool CanConvertFrom(ITypeDescriptorContext context,  Type sourceType) 
		{
			// string is the only extra source type accepted; any other type is left to the base
			// converter.
			if (sourceType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}
 
		//声明字符串到实例类的显示转换
		public override object  ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object  value) 
		{
			if (value is string) 
			{
				//开始转换
				ColorList result=new ColorList();
		 
				try 
				{
					// For "#FF0000;#0000FF;white;#CCCCCC;#EEEEEE;#999999;#000000", colors[0] is
					// "#FF0000", colors[1] is "#0000FF" and so on in the property order. Any parts
					// after the seventh are ignored.
					string[] colors=value.ToString().Split(';');  
					//颜色转换：用默认转换器颜色(HTML)转换成ARGB颜色
					result.StartColor = ColorTranslator.FromHtml(colors[0]);
					result.EndColor = ColorTranslator.FromHtml(colors[1]);
					result.HightColor = ColorTranslator.FromHtml(colors[2]);
					result.CurrentColor= ColorTranslator.FromHtml(colors[3]);
					result.WeekBackColor = ColorTranslator.FromHtml(colors[4]);
					result.GridColor = ColorTranslator.FromHtml(colors[5]);
					result.BorderColor = ColorTranslator.FromHtml(colors[6]);
					return result;
				}
				catch 
				{
					// Both cases end here as an ArgumentException: fewer than seven parts, where
					// indexing past the end throws, and any part that FromHtml rejects.
					throw new ArgumentException("错误的属性值!"); 
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
  
		//声明实例类向字符串类的转换
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(string)) 
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}


		//实例类向字符串类的显示转换
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			// Only string is handled here; other destination types go to the base converter.
			if (destinationType == typeof(string)) 
			{
				try 
				{
					// A value that is not a ColorList fails this cast, and a null value fails on
					// the first property read. Both are turned into an ArgumentException below.
					ColorList colorList=(ColorList)value;
					// Each color is followed by ";", so the result ends with a separator and
					// splits into eight parts. ConvertFrom reads only the first seven, so the
					// round trip still lines up. A start color parsed from "#336699" comes out as
					// "#336699;".
					string result=ColorTranslator.ToHtml(colorList.StartColor)+";";
					result += ColorTranslator.ToHtml(colorList.EndColor)+";";
					result += ColorTranslator.ToHtml(colorList.HightColor)+";";
					result += ColorTranslator.ToHtml(colorList.CurrentColor)+";";
					result  += ColorTranslator.ToHtml(colorList.WeekBackColor)+";";
					result += ColorTranslator.ToHtml(colorList.GridColor)+";";
					result += ColorTranslator.ToHtml(colorList.BorderColor)+";";
					return result;
				}
				catch 
				{
					throw new ArgumentException("错误的属性值!"); 
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
}
