/*
 * Builds and walks trees of query elements. Each element creates its child list lazily, and that
 * list's insert, remove and set hooks keep every element's Owner current; parent, index, depth and
 * root are all derived from Owner rather than stored. OqlOperator holds an operator's priority,
 * symbol and flags and registers itself in a hashtable supplied by the caller, while PropertyBase
 * supplies template hooks for XML and SQL text. Visitors walk the tree through Accept, which
 * visits the element and then brackets the visit of its operator between BeginVisit and EndVisit.
 * TraversalVisitor recurses inside EndVisit to print the whole tree.
 */
using System; 
using System.Xml; 
using System.Data.OleDb; 
using System.Collections; 

namespace Galdezo.NObject
{
	/// <summary>
	/// OQL ID 를 표현한다. 
	/// </summary>
	public class OqlElement
	{
		//= 생성자 =//
		protected OqlElement(string name)
		{
			_strName = name;
		}

		/// <summary>
		/// needChildren is set only through this constructor; Clone does not carry it, so a copy
		/// reports false.
		/// </summary>
		protected OqlElement(string name, bool needChildren) : this(name)
		{
			_bNeedChildren = needChildren;
		}

		/// <summary>
		/// The parameterless constructor names the element Element; it is private, so only
		/// DoNewElement in this class calls it.
		/// </summary>
		private OqlElement() : this("Element"){} 

		#region - protected virtual void DoCloneData(OqlElement newElement) -
		/// <summary>
		/// Copies only the name and the operator reference, so the copy shares the same OqlOperator
		/// instance; children are copied by Clone instead. An override that adds fields must call
		/// base to keep the name and the operator.
		/// </summary>
		protected virtual void DoCloneData(OqlElement newElement)
		{
			newElement._strName = _strName; 
			newElement._oqlOperator = _oqlOperator; 
		}
		#endregion

		#region - protected virtual OqlElement DoNewElement() -
		/// <summary>
		/// Clone and CreateElement build new elements through this factory, so a subclass overrides
		/// it to get copies of its own type instead of a plain OqlElement.
		/// </summary>
		protected virtual OqlElement DoNewElement()
		{
			return new OqlElement();
		}
		#endregion


		//= 유틸리티 =//

		#region - internal OqlElement Clone() -
		internal OqlElement Clone()
		{
			OqlElement newOql = DoNewElement();
			DoCloneData(newOql);

			// Append clones each child of this element into the copy, and each of those calls
			// Clone in turn, so the whole subtree is copied. The copy has no owner until it is
			// added somewhere. Reading Children also creates an empty child list on this element
			// if it had none.
			this.Children.Append( newOql );
			
			return newOql;
		}
		#endregion

		//= 내부함수 =//

		#region - internal virtual OqlElementList CreateChildList() -
		internal virtual OqlElementList CreateChildList()
		{
			// GetChildList calls this once per element, the first time the children are needed; a
			// subclass can return another list type.
			return new OqlElementList( this );
		}
		#endregion

		#region - internal OqlElement CreateElement() -
		internal OqlElement CreateElement()
		{
			return DoNewElement();
		}
		#endregion

		#region - internal string GetName() -
		internal string GetName()
		{
			return _strName;
		}
		#endregion

		#region - internal OqlOperator GetOperator() -
		internal OqlOperator GetOperator()
		{
			return _oqlOperator;
		}
		#endregion

		#region - internal virtual string GetSqlName() -
		internal virtual string GetSqlName()
		{
			return string.Empty;
		}
		#endregion

		#region - internal virtual PropertyBase GetProperty() -
		/// <summary>
		/// The property that holds the element's own value (a leaf's text, field, table or data field); null for other elements.
		/// </summary>
		internal virtual PropertyBase GetProperty()
		{
			return null;
		}
		#endregion

		#region - internal void SetOperator(OqlOperator value) -
		internal void SetOperator(OqlOperator value)
		{
			_oqlOperator = value;
		}
		#endregion

		#region - internal string Name { get; } -
		internal string Name
		{
			get{ return GetName(); }
		}
		#endregion

		#region - internal OqlOperator Operator -
		internal OqlOperator Operator
		{
			get{ return GetOperator(); }
			set{ SetOperator(value); }
		}
		#endregion

		#region - internal string SqlName {  get;  } -
		internal string SqlName {get{return this.GetSqlName();}}
		#endregion

		#region - internal virtual void AcceptOperator(Visitor visitor) -
		internal virtual void AcceptOperator(Visitor visitor)
		{		
			// Whatever the visitor returns becomes this element's operator. Because the cast uses
			// as, a result that is not an OqlOperator sets the operator to null.
			this.Operator = visitor.Visit(this.Operator) as OqlOperator;
		}
		#endregion

		#region - internal void AcceptVisitor(Visitor visitor) -
		internal void AcceptVisitor(Visitor visitor)
		{
			visitor.Visit(this);
		}
		#endregion

		#region - internal void AcceptDetailed(Visitor visitor) -
		internal void AcceptDetailed(Visitor visitor)
		{
			visitor.BeginVisit(this);
			this.AcceptOperator(visitor);
			visitor.EndVisit(this);
		}
		#endregion

		#region - internal void Accept(Visitor visitor) -
		/// <summary>
		/// For one element the order is Visit(element), BeginVisit, Visit(operator), EndVisit.
		/// Accept does not go into the children, so a visitor that needs them must recurse itself,
		/// as TraversalVisitor does in EndVisit.
		/// </summary>
		internal void Accept(Visitor visitor)
		{
			this.AcceptVisitor(visitor);
			this.AcceptDetailed(visitor);
		}
		#endregion

		#region - internal OqlElementList GetChildList() -
		internal OqlElementList GetChildList()
		{
			// The list is created on first read and then kept, so ChildrenExist and HasChildren
			// also create one on a leaf.
			if( children == null )
			{	
				children = this.CreateChildList(); 
			}
			return children;
		}
		#endregion

		#region - internal bool ChildrenExist() -
		internal bool ChildrenExist()
		{
			return Children.Count > 0;
		}
		#endregion

		#region - internal int GetIndex() -
		/// <summary>
		/// An element that is in no list has index -1; otherwise the index comes from a linear
		/// search of its list.
		/// </summary>
		internal int GetIndex()
		{
			if(this.Owner != null)
			{
				return this.Owner.IndexOf(this);
			}
			else
			{
				return -1;
			}		
		}
		#endregion

		#region - internal bool CheckIsRoot() -
		/// <summary>
		/// An element is a root when it has no parent: it is in no list, or it is in a list whose
		/// owner is null.
		/// </summary>
		internal bool CheckIsRoot()
		{
			return this.Parent == null;
		}
		#endregion

		#region - internal bool CheckIsSplit() -
		internal bool CheckIsSplit()
		{
			// An element is split when it has no operator, or when its operator's symbol is empty
			// once every CR LF pair is removed. A symbol of "\r\n" is split; a symbol of " " is
			// not.
			return Operator == null || Operator.Symbol.Replace("\r\n","") == String.Empty;
		}
		#endregion

		#region - internal int ComputeLevel() -
		/// <summary>
		/// Level is recomputed on each read by walking up the tree: a root is 0, its children 1,
		/// their children 2.
		/// </summary>
		internal int ComputeLevel()
		{
			if(this.IsRoot )
			{
				return 0;
			}
			return this.Parent.Level + 1;					
		}
		#endregion		

		#region - internal int ComputePriorityLevel() -
		/// <summary>
		/// An element takes its parent's level when the parent is split or when both operators have
		/// the same PriorityNo; otherwise it takes one more. Example with non-empty symbols: a root
		/// with no operator, child A with priority 3, A's child B with priority 3 and B's child C
		/// with priority 5 give 0, 0, 0 and 1.
		/// </summary>
		internal int ComputePriorityLevel()
		{
			if(this.IsRoot)
			{
				return 0 ;
			}

			if(this.Parent.IsSplit == true)
			{
				return this.Parent.PriorityLevel ;
			}
			
			// Reaching this line means the parent is not split, so the parent's operator is not
			// null and is read here without a check.
			if(this.Parent != null 
				&& this.Operator != null
				&& this.Operator.PriorityNo == this.Parent.Operator.PriorityNo
				)
			{
				return this.Parent.PriorityLevel ;
			}
			
			return this.Parent.PriorityLevel + 1;
		}
		#endregion

		#region - internal bool GetNeedChildren() -
		internal bool GetNeedChildren()
		{
			return _bNeedChildren;
		}
		#endregion

		#region - internal OqlElementList GetOwner() -
		internal OqlElementList GetOwner()
		{
			return _oqlOwner;
		}
		#endregion

		#region - internal OqlElement GetParent() -
		/// <summary>
		/// The parent is the element that owns the list holding this one.
		/// </summary>
		internal OqlElement GetParent()
		{
			if(this.Owner != null)
			{
				return this.Owner.Parent;
			}
			return null;
		}
		#endregion

		#region - internal OqlElement GetRoot() -
		/// <summary>
		/// Walks up one parent at a time; an element with no parent is its own root.
		/// </summary>
		internal OqlElement GetRoot()
		{
			OqlElement instance = this ; 

			while(instance.Parent != null)
			{
				instance = instance.Parent;
			}
			
			return instance ;
		}
		#endregion 

		#region - internal OqlElement GetNextSibling() -
		internal OqlElement GetNextSibling()
		{
			// Returns null for the last child or for an element with no parent. Each GetIndex call
			// is a linear search of the parent's list.
			if(GetParent() != null && GetIndex() != GetParent().GetChildList().Count - 1)
			{
				return GetParent().Children[GetIndex() + 1];
			}
			return null;
		}
		#endregion
            
		#region - internal OqlElement FindDescendant(Type type) -
		/// <summary>
		/// Depth-first, pre-order search for the first descendant whose runtime type is exactly the
		/// given type. Subclasses of that type do not match, and the element itself is not tested.
		/// </summary>
		internal OqlElement FindDescendant(Type type)
		{
			foreach(OqlElement oql in Children)
			{ 
				if(oql.GetType() == type) 
				{
					return oql;
				} 

				OqlElement result = oql.FindDescendant(type); 
				if(result != null)
				{ 
					return result;
				} 
			} 

			return null;
		}
		#endregion

		#region - internal void SetOwner(OqlElementList value) -
		/// <summary>
		/// When an owned element is given a new list, it is first removed from its old one. That
		/// removal fires OnRemoveComplete, which calls back here with null, and a null value only
		/// clears the field. So setting Owner to null never removes the element from a list. Adding
		/// an element to the list it is already in leaves it there once, at the end: the list
		/// briefly holds it twice and the first occurrence is removed.
		/// </summary>
		internal void SetOwner(OqlElementList value)
		{
			if(_oqlOwner != null && value != null)
			{
				_oqlOwner.Remove(this);
			}
			_oqlOwner = value;
		}
		#endregion

		#region - internal OqlElementList Children { get; } -
		internal OqlElementList Children
		{
			get { return GetChildList(); }
		}
		#endregion

		#region - internal bool HasChildren {get;}  -
		internal bool HasChildren
		{
			get { return ChildrenExist(); }
		}
		#endregion

		#region - internal int Index { get; } -
		internal int Index 
		{
			get { return GetIndex(); }
		}
		#endregion

		#region - internal bool IsRoot { get; } -
		internal bool IsRoot
		{
			get{ return CheckIsRoot(); }
		}
		#endregion

		#region - internal bool IsSplit {get;} -
		internal bool IsSplit
		{
			get{ return CheckIsSplit(); }
		}
		#endregion

		#region - internal int Level { get; } -
		internal int Level
		{
			get { return ComputeLevel(); }
		}
		#endregion		

		#region - internal int PriorityLevel {get;} -
		internal int PriorityLevel
		{
			get { return ComputePriorityLevel(); }
		}
		#endregion

		#region - internal bool NeedChildren { get; } -
		internal bool NeedChildren
		{			
			get{ return GetNeedChildren(); }
		}
		#endregion

		#region - internal OqlElementList Owner -
		internal OqlElementList Owner
		{
			get{ return GetOwner(); }
			set{ SetOwner(value); }
		}
		#endregion

		#region - internal OqlElement Parent -
		internal OqlElement Parent
	    {
		    get { return GetParent(); }
	    }
		#endregion

		#region - internal  OqlElement Root -
		internal  OqlElement Root 
		{
			get { return GetRoot(); }
		}
		#endregion 

		private OqlElementList children 		= null; 
		private string     _strName			= String.Empty;
		private bool       _bNeedChildren	= false;
		private OqlOperator _oqlOperator		= null;
		/// <summary>
		/// The list that holds this element, kept in step by the OqlElementList hooks.
		/// </summary>
		private OqlElementList _oqlOwner		= null; 
	}
	
	internal partial class OqlElementList : CollectionBase
	{
		#region - internal OqlElementList(OqlElement owner) -
		/// <summary>
		/// The owner is the element whose children this list holds, and it is what Parent returns
		/// for each member.
		/// </summary>
		internal OqlElementList(OqlElement owner) 
		{
			oqlOwner = owner;			
		}
		#endregion
		private OqlElement oqlOwner = null; 

		/// <summary>
		/// After an insert the element's Owner becomes this list, which also removes the element
		/// from any list it was in before.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete (index, value);

			(value as OqlElement).Owner = this;
		}

		/// <summary>
		/// Clearing Owner here does not call Remove again, because SetOwner removes only when the
		/// new value is not null.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete (index, value);

			(value as OqlElement).Owner = null; 
		}

		/// <summary>
		/// Replacing the item at an index detaches the old element and takes ownership of the new
		/// one.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete (index, oldValue, newValue);

			(oldValue as OqlElement).Owner = null; 
			(newValue as OqlElement).Owner = this; 
		}
	}

	internal partial class OqlElementList
	{
		#region - internal OqlElement this[int index] { get; } -
		internal OqlElement this[int index]
		{
			get{ return GetAt(index); }
		}
		#endregion

		#region - internal OqlElement GetAt(int index) -
		internal OqlElement GetAt(int index)
		{
			return (OqlElement) List[index];
		}
		#endregion

		#region - internal int Add(OqlElement element) -
		/// <summary>
		/// Appends the element; an element that belongs to another list is moved out of it.
		/// </summary>
		internal int Add(OqlElement element)
		{
			// CollectionBase validation rejects null with an ArgumentNullException before the
			// insert hooks run.
			return List.Add(element);
		}
		#endregion

		#region - internal void Insert(int index, OqlElement element) -
		internal void Insert(int index, OqlElement element)
		{
			List.Insert(index, element);
		}
		#endregion

		#region - internal void Remove(OqlElement element) -
		internal void Remove(OqlElement element)
		{
			// CollectionBase throws ArgumentException when the element is not in the list.
			List.Remove(element);
		}
		#endregion

		#region - internal int IndexOf(OqlElement element) -
		internal int IndexOf(OqlElement element)
		{
			return List.IndexOf(element);
		}
		#endregion

		#region - internal int Append(OqlElement element) -
		/// <summary>
		/// Appends deep clones of the elements of this list to the children of the given element.
		/// </summary>
		internal int Append(OqlElement element)
		{
			// Clones are added, never the children themselves, so this list stays unchanged. The
			// return value counts all of the target's children, including any it had before.
			foreach(OqlElement child in this)
			{
				element.Children.Add(child.Clone());
			}
			return element.Children.Count;
		}
		#endregion

		#region - internal OqlElement GetFirstNode() -
		internal OqlElement GetFirstNode()
		{
			// An empty list gives null rather than throwing.
			if(Count == 0)
			{
				return null;
			}
			return GetAt(0);
		}
		#endregion

		#region - internal OqlElement GetParent() -
		internal OqlElement GetParent()
		{
			return oqlOwner;
		}
		#endregion

		#region - internal int GetPriorityNo() -
		/// <summary>
		/// The binding priority of the list: the loosest operator that joins the elements after the first
		/// (the operator of a single element when there is only one).
		/// </summary>
		internal int GetPriorityNo()
		{
			// Starts at 0, so an empty list, or one whose operators are null, gives 0. The first
			// element's operator counts only when it is alone: a single element with priority 2
			// gives 2, while x, y with priority 4 and z with priority 3 give 4, whatever x's
			// operator is.
			int priorityNo = 0;
			if(Count == 1 && GetAt(0).Operator != null)
			{
				priorityNo = GetAt(0).Operator.PriorityNo;
			}
			for(int index = 1; index < Count; index++)
			{
				OqlOperator oqlOperator = GetAt(index).Operator;
				if(oqlOperator != null && oqlOperator.PriorityNo > priorityNo)
				{
					priorityNo = oqlOperator.PriorityNo;
				}
			}
			return priorityNo;
		}
		#endregion

		#region - internal OqlElement FirstNode { get; } -
		internal OqlElement FirstNode
		{
			get{ return GetFirstNode(); }
		}
		#endregion

		#region - internal OqlElement Parent { get; } -
		internal OqlElement Parent
		{
			get{ return GetParent(); }
		}
		#endregion

		#region - internal int PriorityNo { get; } -
		internal int PriorityNo
		{
			get{ return GetPriorityNo(); }
		}
		#endregion
	}

	/// <summary>
	/// 속성의 요소들이 되는 엘리먼트들. 
	/// </summary>
	internal class PropertyBase : ISchemaItem
	{
		private string _strName = string.Empty;

		protected PropertyBase(string name)
		{
			_strName = name;
		}

		#region - public string Name { get; } -
		public string Name
		{
			get{ return _strName; }
		}
		#endregion

		#region - public XmlElement ToXmlProperty(XmlDocument document) -
		/// <summary>
		/// Writes an OQL_Property element with the name in __NAME__, and subclasses add their
		/// attributes through DoAttributesToXml. The element is created by the document but not
		/// appended to it.
		/// </summary>
		public XmlElement ToXmlProperty(XmlDocument document)
		{
			XmlElement  xmlProperty = OqlXmlNames.CreatePropertyElement(document, Name); 
			DoAttributesToXml(xmlProperty);

			return xmlProperty;
		}
		#endregion
		#region - protected virtual void DoAttributesToXml(XmlElement xmlProperty) -
		protected virtual void DoAttributesToXml(XmlElement xmlProperty)
		{
		}
		#endregion

		#region - public ISchemaItem FromXmlProperty (XmlElement xmlProperty)
		/// <summary>
		/// Reads attributes into this same instance through DoXmlToAttributes and returns it rather
		/// than a new object; the base hook reads nothing.
		/// </summary>
		public ISchemaItem FromXmlProperty(XmlElement xmlProperty)
		{
			DoXmlToAttributes(xmlProperty);
			return this;
		}
		#endregion
		#region - protected virtual void DoXmlToAttributes(XmlElement xmlProperty) -
		protected virtual void DoXmlToAttributes(XmlElement xmlProperty)
		{
		}
		#endregion

		#region - public string ToSqlString() -
		/// <summary>
		/// Both ToSqlString overloads forward to virtual hooks that return an empty string unless a
		/// subclass overrides them.
		/// </summary>
		public string ToSqlString()
		{
			return DoToSqlString();
		}
		#endregion

		#region - public string ToSqlString(ISqlBuilder sqlBuilder) -
		public string ToSqlString(ISqlBuilder sqlBuilder)
		{
			return DoToSqlString(sqlBuilder);
		}
		#endregion

		#region - protected virtual string DoToSqlString() -
		protected virtual string DoToSqlString()
		{
			return string.Empty;
		}
		#endregion

		#region - protected virtual string DoToSqlString(ISqlBuilder sqlBuilder) -
		protected virtual string DoToSqlString(ISqlBuilder sqlBuilder)
		{
			return string.Empty;
		}
		#endregion
	}

	/// <summary>
	/// 추적 가능한 이름을 가진 Expression 개체 
	/// </summary>
	internal partial class OqlOperator : PropertyBase
	{	
		#region - internal static readonly string OperatorPrefix -
		/// <summary>
		/// This prefix is added to every operator's property Name, so sqlOperator AND is named
		/// Operator:AND.
		/// </summary>
		internal static readonly string OperatorPrefix		 = "Operator:";
		#endregion			

		/// <summary>
		/// The priority stays 0 and the symbol stays empty when only the shorter constructors run,
		/// which makes IsSplit true for any element that uses such an operator.
		/// </summary>
		private int    _nPriority;
		private bool   _isBracketed		= false;
		private bool   _bNeedParentheses	= false;
		private bool   _bNeedChildren		= false;
		private string _strSymbol			= string.Empty;
		
		#region - internal OqlOperator(Hashtable hashtable, string sqlOperator) -
		/// <summary>
		/// Registers the operator in the given table under its SQL text. Hashtable.Add throws
		/// ArgumentException if that text is already present, so each text can be registered only
		/// once per table. Every longer constructor chains down to this one, so each instance
		/// registers exactly once; the one-argument constructor registers nothing.
		/// </summary>
		internal OqlOperator(Hashtable hashtable, string sqlOperator)
			: this(sqlOperator)
		{
			hashtable.Add(sqlOperator, this);
		}
		#endregion			
		#region - internal OqlOperator(Hashtable hashtable, string sqlOperator, int priority, string symbol) -
		internal OqlOperator(Hashtable hashtable, string sqlOperator, int priority, string symbol)
			: this(hashtable, sqlOperator)
		{
			_nPriority = priority;
			_strSymbol = symbol;
		}
		#endregion

		#region - internal OqlOperator(Hashtable hashtable, string sqlOperator, int priority, string symbol, bool needChildren) -
		internal OqlOperator(Hashtable hashtable, string sqlOperator, int priority, string symbol, bool needChildren ) 
			:this(hashtable, sqlOperator, priority,symbol) 
		{
			_bNeedChildren	= needChildren;
		}
		#endregion	
		#region - internal OqlOperator(Hashtable hashtable, string sqlOperator, int priority, string symbol, bool needChildren, bool needParentheses) -
		internal OqlOperator(Hashtable hashtable, string sqlOperator, int priority, string symbol, bool needChildren, bool needParentheses) 
			: this(hashtable, sqlOperator, priority, symbol, needChildren) 
		{
			_bNeedParentheses = needParentheses;
		}
		#endregion
		#region - internal OqlOperator(Hashtable hashtable, string sqlOperator, int priority, string symbol, bool needChildren, bool needParentheses, bool isBracketed) -
		internal OqlOperator(Hashtable hashtable, string sqlOperator, int priority, string symbol, bool needChildren, bool needParentheses, bool isBracketed) 
			: this(hashtable, sqlOperator, priority, symbol, needChildren, needParentheses) 
		{
			_isBracketed = isBracketed;
		}
		#endregion
		
		#region - internal OqlOperator(string sqlOperator) -
		internal  OqlOperator(string sqlOperator)
			: base(OperatorPrefix + sqlOperator)
		{
		}
		#endregion

		#region - protected override void DoAttributesToXml(XmlElement xmlElement) -
		protected override void DoAttributesToXml(XmlElement xmlElement)
		{
			base.DoAttributesToXml (xmlElement);
		}
		#endregion

		#region - protected override void DoXmlToAttributes(XmlElement xmlElement) -
		protected override void DoXmlToAttributes(XmlElement xmlElement)
		{
			base.DoXmlToAttributes (xmlElement);
		}
		#endregion
	}

	internal partial class OqlOperator
	{
		#region - internal int GetPriorityNo() -
		/// <summary>
		/// The binding priority: a smaller number binds tighter.
		/// </summary>
		internal int GetPriorityNo()
		{
			return _nPriority;
		}
		#endregion

		#region - internal string GetSymbol() -
		internal string GetSymbol()
		{
			return _strSymbol;
		}
		#endregion

		#region - internal bool GetNeedChildren() -
		/// <summary>
		/// True for a prefix keyword: its symbol is written before the first element too.
		/// </summary>
		internal bool GetNeedChildren()
		{
			return _bNeedChildren;
		}
		#endregion

		#region - internal bool GetNeedParentheses() -
		/// <summary>
		/// True when a right operand of the same priority needs brackets (a-(b-c), a/(b*c)).
		/// </summary>
		internal bool GetNeedParentheses()
		{
			return _bNeedParentheses;
		}
		#endregion

		#region - internal bool GetIsBracketed() -
		/// <summary>
		/// True when the children of the element are written in brackets (Function, Fields, Values).
		/// </summary>
		internal bool GetIsBracketed()
		{
			return _isBracketed;
		}
		#endregion

		#region - internal int PriorityNo { get; } -
		internal int PriorityNo
		{
			get{ return GetPriorityNo(); }
		}
		#endregion

		#region - internal string Symbol { get; } -
		internal string Symbol
		{
			get{ return GetSymbol(); }
		}
		#endregion

		#region - internal bool NeedChildren { get; } -
		internal bool NeedChildren
		{
			get{ return GetNeedChildren(); }
		}
		#endregion

		#region - internal bool NeedParentheses { get; } -
		internal bool NeedParentheses
		{
			get{ return GetNeedParentheses(); }
		}
		#endregion

		#region - internal bool IsBracketed { get; } -
		internal bool IsBracketed
		{
			get{ return GetIsBracketed(); }
		}
		#endregion
	}

	#region - internal class Visitor -
	internal partial class Visitor
	{
		/// <summary>
		/// The constructor is protected, so only subclasses create visitors; every base method does
		/// nothing or returns its input.
		/// </summary>
		protected Visitor()
		{
		}
	}
	#endregion
	internal partial class Visitor
	{
		#region - internal virtual void Visit(OqlElement element) -
		internal virtual void Visit(OqlElement element)
		{
		}
		#endregion

		#region - internal virtual object Visit(OqlOperator oqlOperator) -
		/// <summary>
		/// Visits the operator of the current element; the result replaces it (the base returns it unchanged).
		/// </summary>
		internal virtual object Visit(OqlOperator oqlOperator)
		{
			return oqlOperator;
		}
		#endregion

		#region - internal virtual void BeginVisit(OqlElement element) -
		internal virtual void BeginVisit(OqlElement element)
		{
		}
		#endregion

		#region - internal virtual void EndVisit(OqlElement element) -
		internal virtual void EndVisit(OqlElement element)
		{
		}
		#endregion
	}


	#region - internal class OqlXmlNames -
	internal partial class OqlXmlNames
	{

		#region - private OqlXmlNames() -
		/// <summary>
		/// The private constructor means the class is never instantiated; it only carries names and
		/// static helpers.
		/// </summary>
		private OqlXmlNames(){}
		#endregion

		internal static readonly string ElementTagName		= "OQL_Element"; 
		internal static readonly string ElementsTagName		= "OQL_Elements"; 
		internal static readonly string PropertyTagName		= "OQL_Property"; 
		internal static readonly string PropertiesTagName	= "OQL_Properties"; 
		internal static readonly string NameAttribute		= "__NAME__"; 
		internal static readonly string VersionAttribute	= "__Version__"; 
		internal static readonly string FormatVersion		= "1.0"; 
	}
	#endregion
	internal partial class OqlXmlNames
	{
		#region - internal static XmlAttribute CreateAttribute(XmlDocument document, string name, string value) -
		/// <summary>
		/// The returned attribute belongs to the document but is not attached to any element, so
		/// the caller must add it.
		/// </summary>
		internal static XmlAttribute CreateAttribute(XmlDocument document, string name, string value)
		{
			XmlAttribute xmlAttribute = document.CreateAttribute(name);
			xmlAttribute.Value = value;
			return xmlAttribute;
		}
		#endregion

		#region - internal static XmlElement CreatePropertyElement(XmlDocument document, string name) -
		internal static XmlElement CreatePropertyElement(XmlDocument document, string name)
		{
			XmlElement xmlProperty = document.CreateElement(PropertyTagName);
			xmlProperty.SetAttribute(NameAttribute, name);
			return xmlProperty;
		}
		#endregion
	}


	#region - internal class PathVisitor -
	internal class PathVisitor : Visitor
	{
		private ElementStack _stack = new ElementStack();

		internal PathVisitor()
		{
		}
	}
	#endregion
	#region - internal class ElementStack -
	internal class ElementStack : System.Collections.Stack
	{
		internal ElementStack()
		{
		}
	}
	#endregion
	#region - internal class TraversalVisitor -
	internal class TraversalVisitor : Visitor
	{
		private ElementStack _stack = new ElementStack();

		internal TraversalVisitor()
		{
		}

		private System.Text.StringBuilder _buffer = new System.Text.StringBuilder();

		#region - internal string ToText(OqlElement root) -
		/// <summary>
		/// A readable dump of the tree: one line per element, indented by depth, with the element's name, its operator and its text.
		/// </summary>
		internal string ToText(OqlElement root)
		{
			// The buffer and stack are reset on every call, so one visitor can print several trees
			// in turn.
			_buffer = new System.Text.StringBuilder();
			_stack.Clear();
			root.Accept(this);
			return _buffer.ToString();
		}
		#endregion

		#region - internal override void BeginVisit(OqlElement element) -
		internal override void BeginVisit(OqlElement element)
		{
			// Pushing here means that when the operator is visited next, Peek returns this element
			// and the stack count equals its depth plus one.
			_stack.Push(element);
		}
		#endregion

		#region - internal override object Visit(OqlOperator oqlOperator) -
		internal override object Visit(OqlOperator oqlOperator)
		{
			OqlElement element = _stack.Peek() as OqlElement;
			// One tab per level: the root gets none and a grandchild gets two.
			_buffer.Append(new string('\t', _stack.Count - 1));
			_buffer.Append(element.Name);
			if(oqlOperator != null)
			{
				_buffer.Append(" [" + oqlOperator.Name + "]");
			}
			PropertyBase property = element.GetProperty();
			if(property != null)
			{
				// The property text is rendered with OQL.DefaultSqlBuilder.
				_buffer.Append(" " + property.ToSqlString(OQL.DefaultSqlBuilder));
			}
			_buffer.Append("\r\n");
			// Returning the same operator leaves the tree unchanged, because AcceptOperator stores
			// the result back.
			return oqlOperator;
		}
		#endregion

		#region - internal override void EndVisit(OqlElement element) -
		internal override void EndVisit(OqlElement element)
		{
			// Children are printed after their parent's line and before the pop, so each child's
			// line follows its parent, indented one tab more.
			foreach(OqlElement child in element.Children)
			{
				child.Accept(this);
			}
			_stack.Pop();
		}
		#endregion
	}
	#endregion
}
