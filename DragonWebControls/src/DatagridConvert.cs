/*
 * Supplies a property-grid pick list made of the IDs of the DataGrid controls in the designer's
 * container. The list is exclusive, so only those IDs can be chosen.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Windows.Forms;

namespace DragonWebControls
{
	/// <summary>
	/// DatagridConvert 的摘要说明。
	/// </summary>
	internal class DatagridConvert:ValidatedControlConverter
	{
		public override  TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext  context)
		{    
			ArrayList GridIDs = new ArrayList();
			// GetType().Equals matches the exact DataGrid type only, so controls of classes
			// derived from DataGrid are not offered.
			for(int i=0;i<context.Container.Components.Count;i++)  
				if(context.Container.Components[i].GetType().Equals(typeof(System.Web.UI.WebControls.DataGrid)))
					GridIDs.Add(((System.Web.UI.WebControls.DataGrid)context.Container.Components[i]).ID);
			return new StandardValuesCollection(GridIDs); 
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		} 
	}
}
