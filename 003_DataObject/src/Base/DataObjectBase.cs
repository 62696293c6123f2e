using System;

namespace DataObject.Base
{
	/// <summary>
	/// Summary description for DataObjectBase.
	/// </summary>
    
    public class DataObjectBase : IDataObjectBase, ICloneable
	{
		public string Tag { get; set; }
		public string Text { get; set; }

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
