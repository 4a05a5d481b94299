/*
 * Wraps an arbitrary object so that dynamic member access on it is resolved by reflection. The DLR
 * gets a meta-object from GetMetaObject, which turns member reads into GetMemberValueToDynVar
 * calls and member writes into SetMemberValue calls. Each read returns a new wrapper whose
 * FullVarName extends the parent's dotted path, so nested access stays dynamic and error messages
 * name the whole chain. VarVal must be non-null before any member access.
 */
using System;
using System.Dynamic;
using System.Linq.Expressions;

namespace DynamicExpresso.ExpressionVar
{
    public class ExpressionDynVar : IDynamicMetaObjectProvider
    {
        public ExpressionDynVar()
        {

        }
        public ExpressionDynVar(string varName, object varValue)
        {
            this.VarName = varName;
            this.VarVal = varValue;
            this.FullVarName = varName;
        }
        /// <summary>
        /// A null or empty parent gives the bare name; parent "order" and member "Id" give
        /// "order.Id".
        /// </summary>
        public ExpressionDynVar(string parentVarName, string varName, object varValue)
        {
            this.VarName = varName;
            this.VarVal = varValue;
            if (!string.IsNullOrEmpty(parentVarName))
            {
                this.FullVarName = parentVarName + "." + varName;
            }
            else
            {
                this.FullVarName = varName;
            }
        }
        public virtual string VarName { get; set;} 
        public virtual string FullVarName { get; set; }
        public virtual object VarVal { get; set; }
        
        DynamicMetaObject IDynamicMetaObjectProvider.GetMetaObject(Expression parameter)
        {
            return new ExpressionDynVarMetaObject(parameter, this);
        }

        public object SetMemberValue(string memberName, object memberValue)
        {
            object memberinstanceVal = null;
            // A value that is itself a wrapper of this runtime type is unwrapped, so the
            // underlying object is stored rather than the wrapper.
            if (memberValue != null && this.GetType().IsInstanceOfType(memberValue))
            {
                memberinstanceVal = ((ExpressionDynVar)memberValue).VarVal;
            }
            else
            {
                memberinstanceVal = memberValue;
            }
            // Public properties are tried before public fields; if neither matches, nothing is
            // written and no error is raised.
            var type = this.VarVal.GetType();
            var propertyInfo = type.GetProperty(memberName);
            if (propertyInfo != null)
            {
                propertyInfo.SetValue(this.VarVal, memberinstanceVal);
            }
            else
            {
                var fieldInfo = type.GetField(memberName);
                if (fieldInfo != null)
                {
                    fieldInfo.SetValue(this.VarVal, memberinstanceVal);
                }
            }
            // Returns the argument as passed, wrapper included, not the unwrapped value.
            return memberValue;
        }
        public virtual object GetMemberValue(string memberName)
        {
            object resultVal = null;
            var type = this.VarVal.GetType();
            var propertyInfo = type.GetProperty(memberName);
            if (propertyInfo != null)
            {
                resultVal = propertyInfo.GetValue(this.VarVal);
            }
            else
            {
                var fieldInfo = type.GetField(memberName);
                if (fieldInfo != null)
                {
                    resultVal = fieldInfo.GetValue(this.VarVal);
                }
                else
                {
                    // Unlike SetMemberValue, an unknown member throws here, and the message names
                    // FullVarName and the member.
                    throw new Exception("“" + FullVarName + "”中不存在的属性：“" + memberName + "”");
                }
            }
            return resultVal;
        }

        /// <summary>
        /// Paths chain: FullVarName "a" and member "b" give "a.b", and a further read of "c" gives
        /// "a.b.c".
        /// </summary>
        public virtual ExpressionDynVar GetMemberValueToDynVar(string memberName)
        {
            return new ExpressionDynVar(FullVarName, memberName, GetMemberValue(memberName));
        }

    }
}
