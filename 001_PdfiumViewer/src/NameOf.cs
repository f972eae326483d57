/*
 * Returns the name of the field or property that a lambda like () => Count reads.
 */
using System;
using System.Linq.Expressions;

namespace PdfiumViewer
{
    public class NameOf
    {
        public static string nameof<T>(Expression<Func<T>> name)
        {
            // The cast throws InvalidCastException when the body is not a member access, e.g. ()
            // => a + b.
            MemberExpression body = (MemberExpression)name.Body;
            return body.Member.Name;
        }
    }
}
