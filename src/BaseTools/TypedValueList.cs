/*
 * Wraps the values of a ResultBuffer as a list so callers can use List operations on them. A null
 * buffer converts to a null list rather than an empty one.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace BaseTools
{
    /// <summary>
    /// 类型值列表，可由ResultBuffer转换得到
    /// </summary>
    public class TypedValueList : List<TypedValue>
    {
        /// <summary>
        /// 由类型值构造列表
        /// </summary>
        public TypedValueList(IEnumerable<TypedValue> values) : base(values)
        {
        }

        /// <summary>
        /// ResultBuffer转换为类型值列表，null转换为null
        /// </summary>
        public static implicit operator TypedValueList(ResultBuffer rb)
        {
            if (rb == null)
            {
                return null;
            }
            // AsArray yields the buffer's TypedValues, and the list holds them in buffer order.
            return new TypedValueList(rb.AsArray());
        }
    }
}
