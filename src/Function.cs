/*
 * Turns a named function and its argument list into an expression tree. The constructor keeps the
 * alias, the name and a copy of the arguments, and GetOqlElement wraps each argument by its
 * runtime type under a node that carries the function name. ScalarFunction hands that same tree
 * out through IScalarExpr.
 */
using System; 
using System.Collections; 
using System.Data.OleDb; 

namespace Galdezo.NObject
{ 	
	public class Function
	{
		#region  - methods - 

		#region * constructors * 

		/// <summary>
		/// The arguments are copied one by one into this instance's own list, so later changes to
		/// the caller's array do not reach it.
		/// </summary>
		protected Function(string alias, string name, params object[] paramsList)
		{ 
			_strAlias					= alias; 
			_strName					= name;
			foreach(object item in paramsList)
			{ 
				_alParams.Add(item); 
			} 
		} 

		#endregion 

		#region * internals * 

		internal string Alias
		{ 
			get{ return _strAlias; } 

		} 

		internal string Name
		{ 
			get{ return _strName; } 

		} 

		internal ArrayList ParamsList
		{ 
			get{ return _alParams; } 

		} 

		/// <summary>
		/// The tree has three levels: an unnamed root, one child with the function name and the
		/// Function operator, and under that child one node per argument in list order. With no
		/// arguments the name node has no children.
		/// </summary>
		protected virtual OqlElement GetOqlElement()
		{ 

			#region < Loop-invariant > 

			//? Funtion Expression(ID, (, 변수...아래의 계산식, )
			//  이하 계산식/파라미터의 wrapping..
			OqlElement exprRoot				= ScalarElement.Id(""); 
			OqlElement exprName				= ScalarElement.Id(Name);
			exprName.Operator				= Operators.Function;
			exprRoot.Children.Add(exprName);

			OqlElement exprParam; 
			// True only until the first argument is handled, so the first argument gets no
			// operator and every later one gets Comma. Arguments a, b, c therefore come out as a,
			// then ,b and ,c.
			bool continued = true;

			#endregion
			
			foreach(object param in ParamsList)
			{
				#region <wrapping>
				// The type tests run in this order, so an argument that is both a scalar and a
				// vector expression is wrapped as a scalar.
				if(param is IScalarExpr)  
				{ 
					exprParam = ScalarElement.Create(param as IScalarExpr); 
				} 
				else if(param is IVectorExpr) 
				{ 
					exprParam = (param as IVectorExpr).GetVectorElement(); 
				} 
				else if(param is string) 
				{ 
					// Every string becomes a quoted literal with its single quotes doubled, so
					// it's is written as 'it''s' and the string "12" stays text as '12'.
					exprParam = ScalarElement.Id("'" + param.ToString().Replace("'", "''") + "'"); //! 숫자든 문자든 '로 감싼다. 넌 문자라구~~ 
				} 
				else if(param is OqlElement) 
				{ 
					// A clone is added rather than the element itself, because adding an element
					// to a list moves it out of the list that owns it.
					exprParam = (param as OqlElement).Clone(); 
				} 
				else
				{ 
					exprParam = ScalarElement.Id(param); 
				}
				#endregion
						
				#region <sibling>
				//파라미터 사이에 ,
				if(continued)  
				{  
					exprParam.Operator		= Operators.None ; 
				} 
				else
				{ 
					exprParam.Operator		= Operators.Comma ; 
				} 

				continued					= false; 
				exprName.Children.Add(exprParam);
				#endregion
				 
			}
			return exprRoot; 
		}

		internal virtual string GetAliasPrefix()
		{ 
			return string.Empty; 
		} 

		#endregion 

		#region - fields - 

		private string            _strAlias; 
		private string            _strName; 
		private ArrayList         _alParams                    = new ArrayList(); 

		#endregion 

		#endregion 
	}	

	public class ScalarFunction : Function, IScalarExpr
	{ 
		#region * constructors * 

		protected ScalarFunction(string alias, string name, params object[] paramsList)
			: base(alias, name, paramsList)
		{ 

		} 
		#endregion 

		#region * internals * 

		#region * interfaces * 

		private IScalarExpr ScalarExpr 
		{ 
			get{ return this; } 
		} 

		/// <summary>
		/// ScalarExpr is this object cast to the interface, which is how the explicitly implemented
		/// GetScalarElement is reached from inside the class.
		/// </summary>
		internal OqlElement ToScalarElement()
		{ 
			return ScalarExpr.GetScalarElement(); 
		} 
		#endregion 
		#endregion 

		#region * interface implementation * 

		#region - IScalarExpr Members - 
		/// <summary>
		/// Calls Function.GetOqlElement through base, so an override of GetOqlElement in a subclass
		/// does not change what this returns.
		/// </summary>
		OqlElement IScalarExpr.GetScalarElement()
		{ 
			//! 공통의 내용을 공통의 루틴으로... 
            return base.GetOqlElement(); 
		} 


		#endregion 

		#endregion 
	}	
}
