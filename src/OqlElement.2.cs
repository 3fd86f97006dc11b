namespace Galdezo.NObject
{
	// 元素基类
	internal class ElementBase : OqlElement
	{
		protected ElementBase( string name) : base(name)
		{
		}
		
	}

	// 空元素
	internal partial class EmptyElement : ElementBase
	{ 
		// 内部构造方法
		protected EmptyElement( string name) : base(name)
		{
		}

		// 公共构造方法
		internal EmptyElement() : this( "EmptyElement")
		{
		}

		protected override OqlElement DoNewElement()
		{
			return CreateEmpty();
		}
	}

	// 字符串元素
	internal partial class StringElement : ElementBase
	{
		private StringProperty _property=null;

		protected StringElement( string name) : base(name)
		{
		}

		internal StringElement() : this("StringElement")
		{
		}


		protected override OqlElement DoNewElement()
		{
			return CreateString();
		}

		protected override void DoCloneData( OqlElement newElement )
		{
			base.DoCloneData( newElement );
			(newElement as StringElement)._property = this._property;
		}
	}

	// 字符串量元素
	internal partial class StringValueElement : StringElement
	{
		protected StringValueElement( string name ) : base(name)
		{
		}

		internal StringValueElement() : this("StringValueElement")
		{
		}

		protected override OqlElement DoNewElement()
		{
			return CreateStringValue();
		}
	}

	// 域信息量元素
	internal partial class FieldInfoElement : ElementBase
	{
		private FieldInfoProperty _property=null;

		protected FieldInfoElement( string name) : base(name)
		{
		}

		internal FieldInfoElement() : this("FieldInfoElement")
		{
		}

		protected override OqlElement DoNewElement()
		{
			return CreateFieldInfo();
		}

		protected override void DoCloneData( OqlElement newElement )
		{
			base.DoCloneData( newElement );
			(newElement as FieldInfoElement)._property = this._property;
		}
	}

	// 标量计算元素
	internal partial class ScalarElement : ElementBase
	{
		protected ScalarElement( string name ) : base(name)
		{
		}

		private ScalarElement() : this("ScalarElement")
		{
		}


		protected override OqlElement DoNewElement()
		{
			return CreateScalar();
		}
	}

	// 数据域元素
	internal partial class DataFieldElement : ElementBase
	{
		private DataFieldProperty _property=null;

		protected DataFieldElement( string name) : base(name)
		{
		}

		internal DataFieldElement() : this("DataFieldElement")
		{
		}

		protected override OqlElement DoNewElement()
		{
			return CreateDataField();
		}

		protected override void DoCloneData( OqlElement newElement )
		{
			base.DoCloneData( newElement );
			(newElement as DataFieldElement)._property = this._property;
		}
	}

	// 表信息元素
	internal partial class TableInfoElement : ElementBase
	{
		private TableInfoProperty _property=null;

		protected TableInfoElement( string name) : base(name)
		{
		}

		internal TableInfoElement() : this("TableInfoElement")
		{
		}

		protected override OqlElement DoNewElement()
		{
			return CreateTableInfo();
		}

		protected override void DoCloneData( OqlElement newElement )
		{
			base.DoCloneData( newElement );
			(newElement as TableInfoElement)._property = this._property;
		}
	}

	// 向量元素
	internal partial class VectorElement : ElementBase
	{
		protected VectorElement( string name) : base(name)
		{
		}

		private VectorElement() : this("VectorElement")
		{
		}

		protected override OqlElement DoNewElement()
		{
			return CreateVector();
		}
	}

	// 条件元素
	internal partial class ConditionElement : ElementBase
	{
		protected ConditionElement( string name ) : base(name)
		{
		}

		private ConditionElement() : this("ConditionElement")
		{
		}

		protected override OqlElement DoNewElement()
		{
			return CreateCondition();
		}
	}

	// 域值元素
	internal partial class FieldValueElement : ElementBase
	{
		protected FieldValueElement( string name) : base(name)
		{
		}

		private FieldValueElement() : this("FieldValueElement")
		{
		}


		protected override OqlElement DoNewElement()
		{
			return CreateFieldValue();
		}
	}

	// 测试元素
	internal partial class TesterElement : ElementBase
	{
		protected TesterElement( string name) : base(name)
		{
		}

		private TesterElement() : this("TesterElement")
		{
		}


		protected override OqlElement DoNewElement()
		{
			return CreateTester();
		}
	}

	// 字符串属性
	internal partial class StringProperty : PropertyBase
	{
		internal static readonly string StringPropertyName = "StringProperty";
		private string _value = null;

		protected StringProperty( string name) : base(name)
		{
		}

		internal StringProperty() : this(StringProperty.StringPropertyName)
		{
		}

		protected override void DoAttributesToXml( System.Xml.XmlElement xmlProperty )
		{
			base.DoAttributesToXml (xmlProperty);
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "Value", this.Value ) );			
		}
		
		protected override void DoXmlToAttributes( System.Xml.XmlElement xmlProperty )
		{
			base.DoXmlToAttributes( xmlProperty );
			this._value = xmlProperty.GetAttribute( "Value" );
		}

		protected override string DoToSqlString( ISqlBuilder sqlBuilder )
		{
			return Value;
		}
	}

	// 字符串量属性
	internal partial class StringValueProperty : StringProperty
	{
		internal static readonly string StringValuePropertyName = "StringValueProperty";
		private bool _isString = false;

		protected StringValueProperty( string name) : base(name)
		{
		}

		internal StringValueProperty() : this(StringValueProperty.StringValuePropertyName)
		{
		}


		protected override void DoAttributesToXml( System.Xml.XmlElement xmlProperty )
		{
			base.DoAttributesToXml (xmlProperty);
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "IsString", this.IsString.ToString() ) );			
		}

		protected override void DoXmlToAttributes( System.Xml.XmlElement xmlProperty )
		{
			base.DoXmlToAttributes( xmlProperty );
			this._isString = bool.Parse( xmlProperty.GetAttribute( "IsString" ) );
		}


		protected override string DoToSqlString( ISqlBuilder sqlBuilder )
		{
			return IsString ? SqlHelper.SingleQuotes( Value ) : Value;
		}
	}

	// 域信息属性类
	internal partial class FieldInfoProperty : PropertyBase
	{
		internal static readonly string FieldInfoPropertyName = "FieldInfoProperty";
		private FieldInfoBase _field = null;
		private bool _onlyField = false;

		protected FieldInfoProperty( string name) : base(name)
		{
		}

		internal FieldInfoProperty() : this(FieldInfoProperty.FieldInfoPropertyName)
		{
		}

		protected override void DoAttributesToXml( System.Xml.XmlElement xmlProperty )
		{
			base.DoAttributesToXml ( xmlProperty );
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "SchemaName", this.Value.GetOwner().GetOwner().GetName() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "TableName", this.Value.GetOwner().GetAlias() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "FieldName", this.Value.GetAlias() ) );			
		}
		
		protected override void DoXmlToAttributes( System.Xml.XmlElement xmlProperty )
		{
			base.DoXmlToAttributes( xmlProperty );
			this._field = FindField( xmlProperty.GetAttribute( "SchemaName" ), 
						  xmlProperty.GetAttribute( "TableName" ), 
						  xmlProperty.GetAttribute( "FieldName" ) );
		}

		protected override string DoToSqlString( ISqlBuilder sqlBuilder )
		{
			return OnlyField ? sqlBuilder.ToSqlString( Value ) : sqlBuilder.ToSqlString( Value.Owner ) + "." + sqlBuilder.ToSqlString( Value );
		}
	}

	// 数据域属性类
	internal partial class DataFieldProperty : PropertyBase
	{
		internal static readonly string DataFieldPropertyName = "DataFieldProperty";
		private DataField _dataField = null;

		protected DataFieldProperty( string name) : base(name)
		{
		}

		internal DataFieldProperty() : this(DataFieldProperty.DataFieldPropertyName)
		{
		}

		protected override void DoAttributesToXml( System.Xml.XmlElement xmlProperty )
		{
			base.DoAttributesToXml( xmlProperty );
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "SchemaName", this.Value.GetField().GetOwner().GetOwner().GetName() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "TableName", this.Value.GetField().GetOwner().GetAlias() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "FieldName", this.Value.GetField().GetAlias() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "Value", this.Value.GetValueText() ) );			
		}
		
		protected override void DoXmlToAttributes( System.Xml.XmlElement xmlProperty )
		{
			base.DoXmlToAttributes( xmlProperty );
			this._dataField = FindDataField( xmlProperty.GetAttribute( "SchemaName" ), 
						  xmlProperty.GetAttribute( "TableName" ), 
						  xmlProperty.GetAttribute( "FieldName" ),
						  xmlProperty.GetAttribute( "Value" ) );
		}
		
		protected override string DoToSqlString( ISqlBuilder sqlBuilder )
		{
			return sqlBuilder.ToSqlString( Value );
		}
	}

	// 表信息属性
	internal partial class TableInfoProperty : PropertyBase
	{
		internal static readonly string TableInfoPropertyName = "TableInfoProperty";
		private TableInfo _table = null;

		protected TableInfoProperty( string name) : base(name)
		{
		}

		internal TableInfoProperty() : this(TableInfoProperty.TableInfoPropertyName)
		{
		}


		protected override void DoAttributesToXml( System.Xml.XmlElement xmlProperty )
		{
			base.DoAttributesToXml ( xmlProperty );
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "SchemaName", this.Value.GetOwner().GetName() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "TableName", this.Value.GetAlias() ) );			
		}
		
		protected override void DoXmlToAttributes( System.Xml.XmlElement xmlProperty )
		{
			base.DoXmlToAttributes( xmlProperty );
			this._table = FindTable( xmlProperty.GetAttribute( "SchemaName" ), xmlProperty.GetAttribute( "TableName" ) );
		}

		protected override string DoToSqlString( ISqlBuilder sqlBuilder )
		{
			return sqlBuilder.ToSqlString( Value );
		}
	}



	// 向量函数
	public class VectorFunction : Function , IOqlVectorExpr, IVectorExpr
	{
		protected VectorFunction( string alias, string name, params object[] paramsList ) : base( alias, name, paramsList )
		{
		}

		private IVectorExpr VectorExpr
		{
			get{ return this; }
		}

		internal OqlElement BuildVectorElement()
		{
			return VectorExpr.GetVectorElement();
		}

		#region IVectorExpr 成员

		OqlElement IVectorExpr.GetVectorElement()
		{
			return base.GetOqlElement();
		}

		#endregion

		#region IOqlVectorExpr 成员

		OqlElement IOqlVectorExpr.GetVectorElement( OqlOperator oqlOperator )
		{
			return base.GetOqlElement();
		}

		#endregion
	}
}
