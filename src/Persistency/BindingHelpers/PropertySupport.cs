using System;
using System.Linq.Expressions;

namespace UltraWave_Suite.Persistency.BindingHelpers
{
    /// <summary>
    /// Gives the name of the property that a lambda such as () => Name reads.
    /// </summary>
    public static class PropertySupport
    {
        public static string GetPropertyName<T>(Expression<Func<T>> PropertyExpression)
        {
            if (PropertyExpression == null)
                throw new ArgumentNullException("PropertyExpression");

            MemberExpression member = PropertyExpression.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The expression is not a member access expression.", "PropertyExpression");

            return member.Member.Name;
        }
    }
}
