/*
 * Binds dynamic member get and set operations on a wrapper to calls to its reflection helpers.
 * Both bindings cast the target to its runtime type and restrict the rule to that type, so a
 * cached binding is reused only for targets of the same type.
 */
using System.Dynamic;
using System.Linq.Expressions;

namespace DynamicExpresso.ExpressionVar
{
    internal class ExpressionDynVarMetaObject : DynamicMetaObject
    {
        internal ExpressionDynVarMetaObject(Expression parameter, ExpressionDynVar dynamicVar)
            : base(parameter, BindingRestrictions.Empty, dynamicVar)
        {

        }
        public override DynamicMetaObject BindSetMember(SetMemberBinder binder, DynamicMetaObject value)
        {
            var restrictions = BindingRestrictions.GetTypeRestriction(this.Expression, this.LimitType);
            // The member name becomes a constant, and the value is converted to object to match
            // SetMemberValue's parameter.
            Expression[] args = new Expression[2] {
               Expression.Constant(binder.Name),
               Expression.Convert(value.Expression, typeof(object))
            };
            var call = Expression.Call(
                     Expression.Convert(this.Expression, this.LimitType),
                     typeof(ExpressionDynVar).GetMethod(nameof(ExpressionDynVar.SetMemberValue)),
                     args
                     );
            return new DynamicMetaObject(call, restrictions);
        }
        public override DynamicMetaObject BindGetMember(GetMemberBinder binder)
        {
            Expression[] args = new Expression[1] {
                Expression.Constant(binder.Name)
                };
            // Binding to GetMemberValueToDynVar makes the read yield another wrapper, so a
            // following member access dispatches here again.
            Expression call = Expression.Call(
                Expression.Convert(this.Expression, this.LimitType),
                typeof(ExpressionDynVar).GetMethod(nameof(ExpressionDynVar.GetMemberValueToDynVar)),
                args);
            return new DynamicMetaObject(call, BindingRestrictions.GetTypeRestriction(this.Expression, this.LimitType));
        }
    }
}
