/*
 * Base for one row of a table. The constructor fixes the line index that every parse call uses,
 * and MapData reads the template id as the line's first field. Subclasses call base.MapData first
 * and then read their own columns.
 */
using UnityEngine;

namespace com.bribevex.Common
{   
	public abstract class TableTemplateBase : ITableTemplateBase, IData
	{
		private int _templateId;
		private int _lineIndex;

		public int TemplateId
		{
			get
			{
				return _templateId;
			}
			set
			{
				_templateId = value;
			}
		}

		public int LineIndex
		{
			get
			{
				return _lineIndex;
			}
		}

		protected TableTemplateBase(int lineIndex)
		{
			_lineIndex = lineIndex;
		}
		
		public virtual void MapData(ITableSerializer s)
		{
			s.Parse(LineIndex, ref _templateId);
		}

		public virtual void PostImportData()
		{
		}
	}
}
