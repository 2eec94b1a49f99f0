using System;

namespace DragonWebControls.Enum
{
	#region 按钮类型(XPButton)
	/// <summary>
	/// 按钮的类型
	/// </summary>
	public enum enumButtonType
	{
		默认,
		保存,
		删除,
		添加,
		编辑,
		查看,
		审核,
		解除审核,
		检索,
		重填,
		刷新
	}
	#endregion
	
	#region 样式类型(Button/Calendar)
	/// <summary>
	/// 按钮样式
	/// </summary>
	public	enum enumStyleType
	{
		XP_默认,
		XP_蓝色,
		XP_绿色,
		XP_银白,
		XP_橙色,
		自定义
	}
	#endregion																

	#region 渐变类型(XPButton)
	/// <summary>
	/// 渐变类型
	/// </summary>
	public enum enumGradientType
	{
		/// <summary>
		/// The order of these members gives the integer sent to the browser gradient filter: 0 for
		/// vertical and 1 for horizontal. Transparent and solid skip the gradient.
		/// </summary>
		垂直,
		水平,
		其他,
		透明,
		纯色
	}
	#endregion
	
	#region 图像样式(XPCode)
	/// <summary>
	/// 图像样式
	/// </summary>
	public enum enumImageType
	{
		默认_Png,
		/// <summary>
		/// The explicit values leave 1 unused after the PNG default, which is 0.
		/// </summary>
		Jpeg图像_jpg=2,
		Gif图像_gif=3,
		Bmp图像_bmp=4
	}
	#endregion
	#region 验证码样式(XPCode)

	/// <summary>
	/// 验证码样式
	/// </summary>
	public enum enumCodeType
	{
		数字字母,
		数字,
		字母
	}
	#endregion																	
	#region 导航类型(XPNavigation)
	/// <summary>
	/// 导航命令类型
	/// </summary>
	public enum enumPageType
	{
		Parent_Query=0,
		Parent_Edit=1,
		Sub=2
	}

	/// <summary>
	/// 导航按钮执行的类型
	/// </summary>
	public enum enumNavigationType
	{
		双击,
		单击
	}
	#endregion																	
	#region 下拉列表类型(XPClass/XPEntiy)
	/// <summary>
	/// 下拉列表类型
	/// </summary>
	public enum enumDropDownType
	{
		DropDown,
		DropDownList
	}
	#endregion																	
	#region 日历色彩样式

	/// <summary>
	/// Class‘样式属性中，一些重要颜色的集合
	/// </summary>
	public enum enumCalendarColor
	{
		/// <summary>
		/// The member order matches the switch in setCalendarStyle. The custom member has no preset
		/// there and keeps the assigned CalendarStyle.
		/// </summary>
		XP_默认,
		XP_绿色,
		XP_银白,
		XP_橙色,
		XP_NET,
		自定义
	}
	#endregion
}
