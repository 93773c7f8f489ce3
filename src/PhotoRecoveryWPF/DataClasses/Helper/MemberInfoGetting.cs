/*
 * Returns the name of the member a lambda reads, so () => Count yields "Count" without a string
 * literal.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System;

namespace PhotoRecoveryWPF.DataClasses.Helper
{
    public static class MemberInfoGetting
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            // The cast throws if the body is anything other than a plain member access, such as a
            // method call.
            return ((MemberExpression)memberExpression.Body).Member.Name;
        }
    }
}
