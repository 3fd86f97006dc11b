/*
 * A chainable list of IVectorExpr items and raw strings kept together in one untyped ArrayList in
 * the order added; each Add returns the list itself and GetVectorExpressions hands out that same
 * live list.
 */
using System.Collections;

namespace Galdezo.NObject
{
    public class VectorList
    {
        ArrayList m_vectorExpressions = new ArrayList();

        #region internal methods
        internal ArrayList GetVectorExpressions()
        {
            return m_vectorExpressions;
        }
        #endregion

        public VectorList Add(IVectorExpr expression)
        {
            m_vectorExpressions.Add(expression);
            return this;
        }

        public VectorList Add(string expression)
        {
            m_vectorExpressions.Add(expression);
            return this;
        }
    }
}
