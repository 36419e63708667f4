/*
 * Wraps a late-bound object, such as a COM instance created from a ProgID, and reads, writes or
 * calls its members through reflection, using dotted path strings. Each path is split on '.'.
 * GetObj walks the leading parts as property gets, and InvokeObj applies the last part with the
 * requested binding. A part may carry a bracketed list of integers, which is passed to the
 * object's "Item" member. The wrapped object in _obj serves as the root whenever a caller passes
 * null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace EvdaRen.SysFunction
{
    class ComObj
    {
        #region 静态
        public static ComObj CreateFromObj(object obj)
        {
            ComObj com = new ComObj();
            com.SetObj(obj);
            return com;
        }

        /// <summary>  
        /// 打开ComObj.  
        /// </summary>  
        /// <param name="id">ProgId.</param>  
        /// <returns></returns>  
        public static ComObj CreateFromID(string id)
        {
            return new ComObj(id);
        }


        #endregion

        #region 成员
        public ComObj(string id)
        {
            Create(id);
        }

        public ComObj()
        {
        }

        public object Create(string id)
        {
            // Type.GetTypeFromProgID looks up the registered COM class; the new instance replaces
            // any object held before.
            _obj = Activator.CreateInstance(Type.GetTypeFromProgID(id));
            return _obj;
        }

        public void SetObj(object obj)
        {
            _obj = obj;
        }

        public object GetProperty(object obj, string property)
        {
            if (obj == null)
            {
                obj = _obj;
            }
            string[] Porperts = property.Split('.');
            // Unlike the setters, this walks every part including the last, so the result is the
            // value at the end of the path.
            obj = GetObj(Porperts, Porperts.Length, obj);
            return obj;
        }

        private object[] ToIntObj(string[] s)
        {
            object[] o = new object[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                // int.Parse throws on an empty entry, so an index such as "[1,]" fails here; the
                // boxed ints become the leading Item arguments.
                o[i] = int.Parse(s[i]);
            }
            return o;
        }


        public object SetProperty(object obj, string property, object value)
        {
            if (obj == null)
            {
                obj = _obj;
            }
            string[] Porperts = property.Split('.');
            // Only the parts before the last are resolved: for "Range.Value", Range is fetched
            // from obj and Value is then set on it.
            obj = GetObj(Porperts, Porperts.Length - 1, obj);
            obj = InvokeObj(Porperts[Porperts.Length - 1], obj, new object[] { value }, BindingFlags.SetProperty);
            return obj;
        }

        public object InvokeMethod(object obj, string property, params object[] value)
        {
            if (obj == null)
            {
                obj = _obj;
            }
            string[] Porperts = property.Split('.');
            obj = GetObj(Porperts, Porperts.Length - 1, obj);
            return InvokeObj(Porperts[Porperts.Length - 1], obj, value, BindingFlags.InvokeMethod);
        }

        public object Invoke(string property, params object[] value)
        {
            string[] Porperts = property.Split('.');
            object obj = GetObj(Porperts, Porperts.Length - 1, _obj);
            // Invoke always starts from the wrapped object and uses InvokeObj's default
            // InvokeMethod binding.
            return InvokeObj(Porperts[Porperts.Length - 1], obj, value);
        }

        #endregion

        #region 私有
        private object InvokeObj(string p, object obj, object[] value, BindingFlags bindingFlags = BindingFlags.InvokeMethod)
        {
            Match match = _reg.Match(p);
            if (!match.Success)
                throw new Exception("属性错误");
            // An indexed last part, such as "Cells[1,2]", sets or invokes the member's "Item" with
            // the indices ahead of the values.
            if (match.Groups[2].Success)
            {
                // A bare part such as "[3]" has no name group, so Item is applied to obj itself.
                if (match.Groups[1].Success)
                    obj = obj.GetType().InvokeMember(match.Groups[1].Value, BindingFlags.GetProperty, null, obj, null);
                return obj.GetType().InvokeMember("Item", bindingFlags, null, obj, ToIntObj(match.Groups[2].Value.Split(',')).Concat(value).ToArray());
            }
            return obj.GetType().InvokeMember(match.Groups[1].Value, bindingFlags, null, obj, value);
        }

        private object GetObj(string[] ps, int len, object obj)
        {
            object result = obj;
            for (int i = 0; i < len; i++)
            {
                Match match = _reg.Match(ps[i]);
                if (!match.Success)
                    throw new Exception("属性错误");
                // A part such as "Sheets[2]" does both steps: it gets Sheets, then Item(2) on that
                // result.
                if (match.Groups[1].Success)
                    result = result.GetType().InvokeMember(match.Groups[1].Value, BindingFlags.GetProperty, null, result, null);
                if (match.Groups[2].Success)
                {
                    result = result.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, result, ToIntObj(match.Groups[2].Value.Split(',')));
                }
            }
            return result;
        }

        /// <summary>
        /// Forwards to GetProperty and SetProperty with the wrapped object as the root, so a path
        /// such as "a.b[1]" works as a key.
        /// </summary>
        public object this[string name]
        {
            get
            {
                return GetProperty(_obj, name);
            }
            set
            {
                SetProperty(_obj, name, value);
            }
        }

        #endregion

        #region 字段

        object _obj = null;
        /// <summary>
        /// Matches an optional name of letters, digits and hyphens, then an optional bracketed list
        /// of digits and commas; the lookahead rejects an empty part, so "a..b" throws.
        /// </summary>
        Regex _reg = new Regex(@"^(?=\S+)([0-9a-zA-Z-]+)?(?:\[([0-9,]+)\])?$");
        #endregion

    }
}
