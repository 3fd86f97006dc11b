/*
 * A chainable list of keys, as passed to the GroupBy and OrderBy builders: IScalarExpr items and
 * raw strings share one untyped ArrayList in the order added, and GetScalarExpressions returns
 * that same live list.
 */
using System.Collections;

namespace Galdezo.NObject
{
    public class ScalarList
    {
        ArrayList m_scalarExpressions = new ArrayList();

        #region internal methods
        internal ArrayList GetScalarExpressions()
        {
            return m_scalarExpressions;
        }
        #endregion

        public ScalarList Add(IScalarExpr expression)
        {
            m_scalarExpressions.Add(expression);
            return this;
        }

        public ScalarList Add(string expression)
        {
            m_scalarExpressions.Add(expression);
            return this;
        }
    }
}
