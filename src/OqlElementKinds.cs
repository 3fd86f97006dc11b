/*
 * Defines the leaf and group elements that make up an OQL expression tree, and the properties that
 * render leaves as SQL and as XML attributes. Each element kind has factory Create methods that
 * build a node and set its property; DoNewElement and DoCloneData let a node be cloned into one of
 * the same kind that points at the same property object. ScalarElement and VectorElement turn the
 * many arguments a builder accepts (expressions, fields, tables, subqueries, raw text, plain
 * values) into the right element by runtime type. Properties write their SQL through an
 * ISqlBuilder. VectorFunction exposes a function as a vector source.
 */
using System;
using System.Globalization;

namespace Galdezo.NObject
{
	// 元素基类
	internal class ElementBase : OqlElement
	{
		/// <summary>
		/// Every element kind derives from this; the name passed up identifies the kind, e.g.
		/// "StringElement", and each kind keeps a protected constructor taking it so subclasses can
		/// pass their own.
		/// </summary>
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

		/// <summary>
		/// Returns a blank node of the same kind; an EmptyElement holds no property, so it needs no
		/// DoCloneData override.
		/// </summary>
		protected override OqlElement DoNewElement()
		{
			return Create();
		}
	}

	internal partial class EmptyElement
	{
		/// <summary>
		/// Creates a blank element: a clause or keyword node, or a node that groups other elements.
		/// </summary>
		internal static OqlElement Create()
		{
			// OQL's entry points create one of these and set a clause operator such as Select or
			// Case on it, so the keyword comes from the operator, not from any data.
			return new EmptyElement();
		}
	}

	// 字符串元素
	internal partial class StringElement : ElementBase
	{
		/// <summary>
		/// Null until Create or SetProperty fills it; GetValue and GetProperty then report null.
		/// </summary>
		private StringProperty _property=null;

		protected StringElement( string name) : base(name)
		{
		}

		internal StringElement() : this("StringElement")
		{
		}


		protected override OqlElement DoNewElement()
		{
			// A blank StringElement; DoCloneData then gives it the property.
			return CreateString();
		}

		/// <summary>
		/// The clone receives the same property object, not a new one, so original and clone report
		/// the same text.
		/// </summary>
		protected override void DoCloneData( OqlElement newElement )
		{
			base.DoCloneData( newElement );
			(newElement as StringElement)._property = this._property;
		}
	}

	internal partial class StringElement
	{
		/// <summary>
		/// Creates an element holding raw SQL text.
		/// </summary>
		internal static OqlElement Create( string text )
		{
			StringElement element = new StringElement();
			// The text is kept as given; StringProperty writes it into SQL without quoting or
			// escaping, so it must already be valid SQL.
			element._property = new StringProperty( StringProperty.StringPropertyName, text );
			return element;
		}

		private static OqlElement CreateString()
		{
			return new StringElement();
		}

		/// <summary>
		/// Lets StringValueElement put a StringValueProperty into this class's field, so
		/// GetProperty, GetValue and cloning serve both kinds without a second field.
		/// </summary>
		protected void SetProperty( StringProperty property )
		{
			_property = property;
		}

		internal override PropertyBase GetProperty()
		{
			return _property;
		}

		/// <summary>
		/// The raw text, or the text of the literal for a StringValueElement.
		/// </summary>
		internal string GetValue()
		{
			return _property == null ? null : _property.Value;
		}

		internal string Value
		{
			get{ return GetValue(); }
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
			// Overrides the base so a cloned literal stays a StringValueElement; the inherited
			// DoCloneData shares the property, keeping IsString.
			return CreateStringValue();
		}
	}

	internal partial class StringValueElement
	{
		/// <summary>
		/// Creates a literal: the text of the value, quoted when it is a string.
		/// </summary>
		internal static OqlElement Create( string text, bool isString )
		{
			StringValueElement element = new StringValueElement();
			// With isString true the text is passed through SqlHelper.SingleQuotes when written;
			// with false it is written as is.
			element.SetProperty( new StringValueProperty( text, isString ) );
			return element;
		}

		private static OqlElement CreateStringValue()
		{
			return new StringValueElement();
		}

		internal bool GetIsString()
		{
			// False when no property is set or it is a plain StringProperty.
			StringValueProperty property = GetProperty() as StringValueProperty;
			return property != null && property.IsString;
		}

		internal bool IsString
		{
			get{ return GetIsString(); }
		}
	}

	// 域信息量元素
	internal partial class FieldInfoElement : ElementBase
	{
		/// <summary>
		/// Holds the field and the onlyField flag; DoCloneData shares it with clones.
		/// </summary>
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

	internal partial class FieldInfoElement
	{
		/// <summary>
		/// Creates a field element: table.field, or the field alone when onlyField is true.
		/// </summary>
		internal static OqlElement Create( FieldInfoBase fieldInfo, bool onlyField )
		{
			FieldInfoElement element = new FieldInfoElement();
			// onlyField picks the form FieldInfoProperty writes: the field alone, or the owner
			// table, a dot and the field.
			element._property = new FieldInfoProperty( fieldInfo, onlyField );
			return element;
		}

		private static OqlElement CreateFieldInfo()
		{
			return new FieldInfoElement();
		}

		internal override PropertyBase GetProperty()
		{
			return _property;
		}

		internal FieldInfoBase GetFieldInfo()
		{
			return _property == null ? null : _property.Value;
		}

		internal FieldInfoBase FieldInfo
		{
			get{ return GetFieldInfo(); }
		}
	}

	// 标量计算元素
	internal partial class ScalarElement : ElementBase
	{
		protected ScalarElement( string name ) : base(name)
		{
		}

		/// <summary>
		/// Only the factories here and subclasses can create one.
		/// </summary>
		private ScalarElement() : this("ScalarElement")
		{
		}


		protected override OqlElement DoNewElement()
		{
			return CreateScalar();
		}
	}

	internal partial class ScalarElement
	{
		/// <summary>
		/// A field: table.field.
		/// </summary>
		internal static OqlElement Create( FieldInfoBase fieldInfo )
		{
			// The default form includes the owner table; FieldValueElement uses the other overload
			// for the field alone.
			return FieldInfoElement.Create( fieldInfo, false );
		}

		/// <summary>
		/// A field; the field alone (without the table) when onlyField is true.
		/// </summary>
		internal static OqlElement Create( FieldInfoBase fieldInfo, bool onlyField )
		{
			return FieldInfoElement.Create( fieldInfo, onlyField );
		}

		/// <summary>
		/// The element of a scalar expression. An expression that is itself an element (a ValueElement)
		/// is copied into a new ScalarElement, so that the caller's expression is left as it is.
		/// </summary>
		internal static OqlElement Create( IScalarExpr expression )
		{
			OqlElement element = expression.GetScalarElement();
			// An element that implements IScalarExpr returns itself here; the reference test, cast
			// to object so any == overload is bypassed, finds that case.
			if ( (object) element == (object) expression )
			{
				OqlElement copy = element.Clone();
				// The copy's operator is cleared and the wrapper returned, so the caller can set
				// an operator on the wrapper while the passed-in element keeps its own.
				copy.Operator = Operators.None;
				return Wrap( copy );
			}
			// Any other expression's element is returned without copying or wrapping.
			return element;
		}

		/// <summary>
		/// A vector in a scalar place: a table gives table.*, a subquery its bracketed query.
		/// </summary>
		internal static OqlElement Create( IVectorExpr expression )
		{
			OqlElement element = expression.GetVectorElement();
			if ( element is TableInfoElement )
			{
				// The table gets None and the star Dot, so children [table(None), *(Dot)] are
				// written as the table followed by .*.
				element.Operator = Operators.None;
				OqlElement all = StringElement.Create( "*" );
				all.Operator = Operators.Dot;

				ScalarElement scalar = new ScalarElement();
				scalar.Children.Add( element );
				scalar.Children.Add( all );
				return scalar;
			}
			// Any other vector, such as a subquery element, is returned unchanged.
			return element;
		}

		/// <summary>
		/// A copy of the whole tree of the node (a SelectQuery or CaseExpression passes its last node).
		/// </summary>
		internal static OqlElement Create( OqlElement node )
		{
			// Root is taken first because a builder's Node is its last step; cloning from the root
			// yields the whole statement, wrapped so it has its own operator slot.
			return Wrap( node.Root.Clone() );
		}

		/// <summary>
		/// Raw SQL text.
		/// </summary>
		internal static OqlElement Create( string expression )
		{
			return StringElement.Create( expression );
		}

		/// <summary>
		/// A value: expressions, elements and data fields by their runtime type, anything else as a literal.
		/// </summary>
		internal static OqlElement Create( object value )
		{
			// Order matters: IScalarExpr is tested before OqlElement, so elements that implement
			// it take the copying path above.
			if ( value is IScalarExpr )
			{
				return Create( (IScalarExpr) value );
			}
			if ( value is OqlElement )
			{
				return Create( (OqlElement) value );
			}
			if ( value is DataField )
			{
				// A DataField gets its own element so the ISqlBuilder decides how its value is
				// written.
				return DataFieldElement.Create( (DataField) value );
			}
			// Everything else, null and DBNull included, becomes a literal.
			return CreateLiteral( value );
		}

		/// <summary>
		/// A token: a string as raw text, another value as Create( object ) makes it.
		/// </summary>
		internal static OqlElement Id( object id )
		{
			// Unlike Create( object ), a string here is raw text and is not quoted: "Count" stays
			// Count, while passing it as an object would give a quoted literal.
			if ( id is string )
			{
				return StringElement.Create( (string) id );
			}
			return Create( id );
		}

		private static OqlElement CreateScalar()
		{
			return new ScalarElement();
		}

		/// <summary>
		/// Puts the element under a fresh ScalarElement, giving the caller a node whose operator it
		/// can set.
		/// </summary>
		private static OqlElement Wrap( OqlElement element )
		{
			ScalarElement scalar = new ScalarElement();
			scalar.Children.Add( element );
			return scalar;
		}

		/// <summary>
		/// A literal: strings, dates and guids quoted, numbers in the invariant culture, booleans as '1'/'0' (which SQL Server, PostgreSQL and MySQL all take), null as Null.
		/// </summary>
		private static OqlElement CreateLiteral( object value )
		{
			// Both null forms become the unquoted word Null.
			if ( value == null || value is DBNull )
			{
				return StringValueElement.Create( "Null", false );
			}
			if ( value is string || value is char || value is Guid || value is TimeSpan )
			{
				// Text-like values are quoted, using their ToString text.
				return StringValueElement.Create( value.ToString(), true );
			}
			if ( value is DateTime )
			{
				DateTime date = (DateTime) value;
				// Milliseconds appear only when non-zero: a time of 10:15:30.250 is written with
				// .250, a time of exactly 10:15:30 without a fraction; the invariant culture keeps
				// the separators fixed.
				string format = date.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff";
				return StringValueElement.Create( date.ToString( format, CultureInfo.InvariantCulture ), true );
			}
			if ( value is bool )
			{
				return StringValueElement.Create( (bool) value ? "1" : "0", true );
			}
			if ( value is byte[] )
			{
				// Byte arrays become an unquoted hex literal: bytes 0x0A and 0xFF give
				// BitConverter text 0A-FF, then 0x0AFF once the dashes are removed.
				return StringValueElement.Create( "0x" + BitConverter.ToString( (byte[]) value ).Replace( "-", "" ), false );
			}
			if ( value is Enum )
			{
				// Enums are written as their numeric value, not their name.
				return StringValueElement.Create( Convert.ToInt64( value, CultureInfo.InvariantCulture ).ToString( CultureInfo.InvariantCulture ), false );
			}
			if ( value is IConvertible )
			{
				// This test comes after bool and Enum, which are IConvertible too. Numbers use
				// invariant text, so 1.5 stays 1.5 even where the current culture writes 1,5, and
				// they stay unquoted.
				return StringValueElement.Create( Convert.ToString( value, CultureInfo.InvariantCulture ), false );
			}
			// Values with no conversion fall back to their quoted ToString text.
			return StringValueElement.Create( value.ToString(), true );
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

	internal partial class DataFieldElement
	{
		/// <summary>
		/// A data field: a parameter with a SqlBuilder, a literal with a CustomSqlBuilder.
		/// </summary>
		internal static OqlElement Create( DataField dataField )
		{
			DataFieldElement element = new DataFieldElement();
			// How the value is written is up to the ISqlBuilder handed to
			// DataFieldProperty.DoToSqlString.
			element._property = new DataFieldProperty( dataField );
			return element;
		}

		private static OqlElement CreateDataField()
		{
			return new DataFieldElement();
		}

		internal override PropertyBase GetProperty()
		{
			return _property;
		}

		internal DataField GetDataField()
		{
			return _property == null ? null : _property.Value;
		}

		internal DataField DataField
		{
			get{ return GetDataField(); }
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

	internal partial class TableInfoElement
	{
		/// <summary>
		/// A table element; VectorElement.Create( TableInfo ) comes here.
		/// </summary>
		internal static OqlElement Create( TableInfo tableInfo )
		{
			TableInfoElement element = new TableInfoElement();
			element._property = new TableInfoProperty( tableInfo );
			return element;
		}

		private static OqlElement CreateTableInfo()
		{
			return new TableInfoElement();
		}

		internal override PropertyBase GetProperty()
		{
			return _property;
		}

		internal TableInfo GetTableInfo()
		{
			return _property == null ? null : _property.Value;
		}

		internal TableInfo TableInfo
		{
			get{ return GetTableInfo(); }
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

	internal partial class VectorElement
	{
		/// <summary>
		/// A table.
		/// </summary>
		internal static OqlElement Create( TableInfo tableInfo )
		{
			// Tables come straight from TableInfoElement, with no VectorElement around them.
			return TableInfoElement.Create( tableInfo );
		}

		/// <summary>
		/// A table (a table is never bracketed, so the operator of the next source changes nothing).
		/// </summary>
		internal static OqlElement Create( TableInfo tableInfo, OqlOperator nextVectorSource )
		{
			return TableInfoElement.Create( tableInfo );
		}

		internal static OqlElement Create( IVectorExpr expression )
		{
			return expression.GetVectorElement();
		}

		internal static OqlElement Create( IVectorExpr expression, OqlOperator oqlOperator )
		{
			// Only sources implementing IOqlVectorExpr are told which operator they will stand
			// under; any other gives its usual element.
			if ( expression is IOqlVectorExpr )
			{
				return ( (IOqlVectorExpr) expression ).GetVectorElement( oqlOperator );
			}
			return expression.GetVectorElement();
		}

		internal static OqlElement Create( IVectorExpr expression, JoinType type )
		{
			// The join type is looked up by its enum name, so a value named LeftJoin finds the
			// operator registered as LeftJoin; a name with no registered operator yields null.
			return Create( expression, Operators.Instance[ type.ToString() ] );
		}

		/// <summary>
		/// A subquery: a copy of the whole tree of the node, written in brackets.
		/// </summary>
		internal static OqlElement Create( OqlElement node )
		{
			VectorElement vector = new VectorElement();
			// The vector holds a clone taken from the root rather than the node itself, so the
			// whole subquery is included.
			vector.Children.Add( node.Root.Clone() );
			return vector;
		}

		/// <summary>
		/// A subquery; with Operators.NoneBracket it is written without brackets (INSERT ... SELECT).
		/// </summary>
		internal static OqlElement Create( OqlElement node, OqlOperator oqlOperator )
		{
			OqlElement vector = Create( node );
			// The operator goes on the new vector, not on the cloned query inside it.
			vector.Operator = oqlOperator;
			return vector;
		}

		/// <summary>
		/// Raw SQL text.
		/// </summary>
		internal static OqlElement Create( string expression )
		{
			return StringElement.Create( expression );
		}

		internal static OqlElement Create( string expression, JoinType type )
		{
			// Raw text carries no join information, so the type is not used.
			return StringElement.Create( expression );
		}

		/// <summary>
		/// A list of values, written as (v1, v2, ...).
		/// </summary>
		internal static OqlElement Create( object value, params object[] values )
		{
			VectorElement vector = new VectorElement();
			OqlElement item = ScalarElement.Create( value );
			// The first item gets None and each later one Comma: values 1 and "a" give children
			// [1(None), 'a'(Comma)].
			item.Operator = Operators.None;
			vector.Children.Add( item );
			// With no extra values the list holds just the first item.
			foreach ( object other in values )
			{
				item = ScalarElement.Create( other );
				item.Operator = Operators.Comma;
				vector.Children.Add( item );
			}
			return vector;
		}

		private static OqlElement CreateVector()
		{
			return new VectorElement();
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
			return Create();
		}
	}

	internal partial class ConditionElement
	{
		/// <summary>
		/// An empty condition (the left side of Exists).
		/// </summary>
		internal static OqlElement Create()
		{
			return new ConditionElement();
		}

		/// <summary>
		/// The left side of a test: holds the element of the expression.
		/// </summary>
		internal static OqlElement Create( IScalarExpr expression )
		{
			OqlElement element = ScalarElement.Create( expression );
			// The operand's operator is cleared before wrapping, so whatever it carried is not
			// written.
			element.Operator = Operators.None;
			return Wrap( element );
		}

		/// <summary>
		/// A condition: holds a copy of the whole tree of the condition.
		/// </summary>
		internal static OqlElement Create( QueryCondition condition )
		{
			// The clone is taken from the condition's root, so all of it is included, not just its
			// last step.
			return Wrap( condition.Node.Root.Clone() );
		}

		/// <summary>
		/// A condition in raw SQL text.
		/// </summary>
		internal static OqlElement Create( string condition )
		{
			OqlElement element = StringElement.Create( condition );
			element.Operator = Operators.None;
			return Wrap( element );
		}

		private static OqlElement Wrap( OqlElement element )
		{
			ConditionElement condition = new ConditionElement();
			condition.Children.Add( element );
			return condition;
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

	internal partial class FieldValueElement
	{
		/// <summary>
		/// field = value (UPDATE ... SET), with the field alone.
		/// </summary>
		internal static OqlElement Create( FieldInfoBase field, object value )
		{
			// onlyField is true, so a SET item names the column without its table.
			return Create( ScalarElement.Create( field, true ), value );
		}

		/// <summary>
		/// field = value (UPDATE ... SET), with the field in raw SQL text.
		/// </summary>
		internal static OqlElement Create( string field, object value )
		{
			return Create( StringElement.Create( field ), value );
		}

		private static OqlElement Create( OqlElement field, object value )
		{
			FieldValueElement element = new FieldValueElement();
			// The field gets None and the value Equal, giving [field(None), value(Equal)], written
			// field = value; any operator the field element had is overwritten.
			field.Operator = Operators.None;
			element.Children.Add( field );
			// The value goes through ScalarElement.Create( object ), so strings become quoted
			// literals and DataFields are left to the builder.
			OqlElement valueElement = ScalarElement.Create( value );
			valueElement.Operator = Operators.Equal;
			element.Children.Add( valueElement );
			return element;
		}

		private static OqlElement CreateFieldValue()
		{
			return new FieldValueElement();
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

	internal partial class TesterElement
	{
		/// <summary>
		/// Raw SQL text written in brackets (In (...), Exists (...)).
		/// </summary>
		internal static OqlElement Create( string expression )
		{
			TesterElement element = new TesterElement();
			OqlElement text = StringElement.Create( expression );
			// The text gets None so only the tester element around it carries an operator.
			text.Operator = Operators.None;
			element.Children.Add( text );
			return element;
		}

		private static OqlElement CreateTester()
		{
			return new TesterElement();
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
			// Writes the text as the Value attribute; DoXmlToAttributes reads it back.
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "Value", this.Value ) );			
		}
		
		protected override void DoXmlToAttributes( System.Xml.XmlElement xmlProperty )
		{
			base.DoXmlToAttributes( xmlProperty );
			this._value = xmlProperty.GetAttribute( "Value" );
		}

		protected override string DoToSqlString( ISqlBuilder sqlBuilder )
		{
			// Raw text: no quoting, no escaping.
			return Value;
		}
	}

	internal partial class StringProperty
	{
		internal StringProperty( string name, string value ) : this(name)
		{
			_value = value;
		}

		internal string GetValue()
		{
			return _value;
		}

		internal string Value
		{
			get{ return GetValue(); }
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
			// IsString is written as bool text (True or False), which bool.Parse in
			// DoXmlToAttributes accepts.
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "IsString", this.IsString.ToString() ) );			
		}

		protected override void DoXmlToAttributes( System.Xml.XmlElement xmlProperty )
		{
			base.DoXmlToAttributes( xmlProperty );
			// bool.Parse throws FormatException when the attribute is absent or is not True or
			// False text.
			this._isString = bool.Parse( xmlProperty.GetAttribute( "IsString" ) );
		}


		protected override string DoToSqlString( ISqlBuilder sqlBuilder )
		{
			// Only string literals are quoted; numbers, hex and Null pass through unchanged.
			return IsString ? SqlHelper.SingleQuotes( Value ) : Value;
		}
	}

	internal partial class StringValueProperty
	{
		internal StringValueProperty( string value, bool isString ) : base(StringValueProperty.StringValuePropertyName, value)
		{
			_isString = isString;
		}

		internal bool GetIsString()
		{
			return _isString;
		}

		internal bool IsString
		{
			get{ return GetIsString(); }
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
			// Schema name, table alias and field alias are written so the field can be named again
			// when reading.
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "SchemaName", this.Value.GetOwner().GetOwner().GetSchemaName() ) );			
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
			// For a field Id of table Orders, OnlyField writes the builder's form of Id; otherwise
			// the builder's form of Orders, a dot, then that of Id.
			return OnlyField ? sqlBuilder.ToSqlString( Value ) : sqlBuilder.ToSqlString( Value.Owner ) + "." + sqlBuilder.ToSqlString( Value );
		}
	}

	internal partial class FieldInfoProperty
	{
		internal FieldInfoProperty( FieldInfoBase field, bool onlyField ) : this(FieldInfoProperty.FieldInfoPropertyName)
		{
			_field = field;
			_onlyField = onlyField;
		}

		internal FieldInfoBase GetValue()
		{
			return _field;
		}

		internal bool GetOnlyField()
		{
			return _onlyField;
		}

		internal FieldInfoBase Value
		{
			get{ return GetValue(); }
		}

		internal bool OnlyField
		{
			get{ return GetOnlyField(); }
		}

		// Only the OQL-XML reader uses it, and no registry of schemas by name exists.
		private static FieldInfoBase FindField( string schemaName, string tableName, string fieldName )
		{
			return null;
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
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "SchemaName", this.Value.GetFieldInfo().GetOwner().GetOwner().GetSchemaName() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "TableName", this.Value.GetFieldInfo().GetOwner().GetAlias() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "FieldName", this.Value.GetFieldInfo().GetAlias() ) );			
			// Besides the names, the field's value is written as its ValueString text.
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "Value", this.Value.ValueString ) );			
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
			// The DataField is passed whole, leaving the parameter or literal form to the builder.
			return sqlBuilder.ToSqlString( Value );
		}
	}

	internal partial class DataFieldProperty
	{
		internal DataFieldProperty( DataField dataField ) : this(DataFieldProperty.DataFieldPropertyName)
		{
			_dataField = dataField;
		}

		internal DataField GetValue()
		{
			return _dataField;
		}

		internal DataField Value
		{
			get{ return GetValue(); }
		}

		// Only the OQL-XML reader uses it, and no registry of schemas by name exists.
		private static DataField FindDataField( string schemaName, string tableName, string fieldName, string value )
		{
			return null;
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
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "SchemaName", this.Value.GetOwner().GetSchemaName() ) );			
			xmlProperty.Attributes.Append( OqlXmlNames.CreateAttribute( xmlProperty.OwnerDocument, "TableName", this.Value.GetAlias() ) );			
		}
		
		protected override void DoXmlToAttributes( System.Xml.XmlElement xmlProperty )
		{
			base.DoXmlToAttributes( xmlProperty );
			this._table = FindTable( xmlProperty.GetAttribute( "SchemaName" ), xmlProperty.GetAttribute( "TableName" ) );
		}

		protected override string DoToSqlString( ISqlBuilder sqlBuilder )
		{
			// The builder decides how the table name is written.
			return sqlBuilder.ToSqlString( Value );
		}
	}

	internal partial class TableInfoProperty
	{
		internal TableInfoProperty( TableInfo table ) : this(TableInfoProperty.TableInfoPropertyName)
		{
			_table = table;
		}

		internal TableInfo GetValue()
		{
			return _table;
		}

		internal TableInfo Value
		{
			get{ return GetValue(); }
		}

		// Only the OQL-XML reader uses it, and no registry of schemas by name exists.
		private static TableInfo FindTable( string schemaName, string tableName )
		{
			return null;
		}
	}



	// 向量函数
	public class VectorFunction : Function , IOqlVectorExpr, IVectorExpr
	{
		/// <summary>
		/// Alias, name and arguments all go to Function, which builds the element.
		/// </summary>
		protected VectorFunction( string alias, string name, params object[] paramsList ) : base( alias, name, paramsList )
		{
		}

		private IVectorExpr VectorExpr
		{
			get{ return this; }
		}

		/// <summary>
		/// Goes through the explicit interface implementation, reachable only via the VectorExpr
		/// cast.
		/// </summary>
		internal OqlElement BuildVectorElement()
		{
			return VectorExpr.GetVectorElement();
		}

		#region IVectorExpr 成员

		OqlElement IVectorExpr.GetVectorElement()
		{
			// Both interface methods return the element Function builds; the operator argument of
			// the second is not used.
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
