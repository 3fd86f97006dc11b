using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// 对象阅读器的基类
	/// </summary>
	public abstract class ObjectReaderBase : IObjectReader
	{
		#region IObjectReader
		// ***************************************

		/// <summary>
		/// 读取下一个对象
		/// </summary>
		/// <returns>是否读到对象</returns>
		public bool Read()
		{
			return ReadNext(null, null);
		}

		/// <summary>
		/// 读取的DataObject
		/// </summary>
		public IDataObject Current
		{
			get
			{
				return getCurrent();
			}
		}

		/// <summary>
		/// 该Reader是否关闭
		/// </summary>
		public bool IsClosed
		{
			get
			{
				return getIsClosed();
			}
		}

		/// <summary>
		/// 关闭Reader
		/// </summary>
		public abstract void Close();
		// ***************************************
		#endregion

		#region Methods
		// ***************************************

		protected internal abstract IDataObject getCurrent();

		protected internal abstract bool getIsClosed();

		/// <summary>
		/// 把当前记录读入数据对象; dataObject 为 null 时创建新对象
		/// </summary>
		protected internal abstract IDataObject DoRead(IDataObject dataObject, FieldInfoBase getField);

		/// <summary>
		/// 移到下一个记录, 不读取对象
		/// </summary>
		internal abstract bool ReadNext();

		/// <summary>
		/// 移到下一个记录并读入数据对象
		/// </summary>
		internal abstract bool ReadNext(IDataObject dataObject, FieldInfoBase getField);

		protected bool Advance()
		{
			return ReadNext();
		}

		/// <summary>
		/// 阅读器中是否有记录(用于检查对象是否存在)
		/// </summary>
		internal bool ExistObject(DataObject dataObject, FieldInfoBase excludedField)
		{
			return Advance();
		}
		// ***************************************
		#endregion
	}
}
