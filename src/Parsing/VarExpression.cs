/*
 * Defines a custom expression tree node that carries a settable parameter expression.
 */
using System.Linq.Expressions;

namespace DynamicExpresso.Parsing
{
    public class VarExpression : Expression
    {
        public ParameterExpression ParameterExpression { get; set; }

        public VarExpression()
        {
        }
    }
}
