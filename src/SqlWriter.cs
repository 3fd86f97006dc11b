using System.Text;

namespace Galdezo.NObject
{
	/// <summary>
	/// Sql输出访问器
	/// </summary>
	internal class SqlWriter : Visitor
	{
		private ISqlBuilder _sqlBuilder;
		private StringBuilder _buffer;
		private bool _pending;
		private readonly string _token1;
		private readonly string _token2;
		private readonly string _token3;
		private readonly string _token4;
		private readonly string _token5;
		private OqlElement _currentElement;
		private bool _option1;
		private bool _option2;
		private bool _option3;
	}
}
