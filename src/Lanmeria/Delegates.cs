/*
 * Defines a callback that maps an expression and a member name to a Type, stored in a settable
 * property.
 */
using System;
using System.Linq.Expressions;

namespace DynamicExpresso.Lanmeria
{
    public delegate Type GetExceptionTypeDelegate(Expression exception,string propertyOrFieldName);
    public class Delegates
    {
        public GetExceptionTypeDelegate GetExpTypeDelegate { get; set; }
    }
}
