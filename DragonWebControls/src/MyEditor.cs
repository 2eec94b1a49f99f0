/*
 * Gives the Author property's editor button in the property grid a modal message box with author
 * notes. After the box closes, it returns what the base UITypeEditor gives for an empty string.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;


namespace DragonWebControls
{
	/// <summary>
	/// MyEditor 的摘要说明。
	/// </summary>
	internal class MyEditor : System.Drawing.Design.UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// The Modal style makes the property grid show an ellipsis button, and pressing it
			// calls EditValue.
			return UITypeEditorEditStyle.Modal;
		}

		//重写编辑方法
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,System.IServiceProvider provider, object value)
		{
			MessageBox.Show("作者：示例作者(sampleuser) 日期：2005年2月28日\r\n\r\n学习C#的第二天……\r\n\r\nXPButton学习C#第一个作品……\r\n\r\n感觉……C#挺麻烦……\r\n\r\n工作之余做了几个小控件和大家一起分享。","XP控件",MessageBoxButtons.OK,MessageBoxIcon.Information);
			return base.EditValue(context, provider, "");
		}
	}
}
