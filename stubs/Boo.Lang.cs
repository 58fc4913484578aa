// Stand-in for Boo.Lang and Boo.Lang.Runtime (no registry serves them): a small working replacement
// holding only what src calls. RuntimeServices does Boo's late binding by reflection on public
// fields and properties, and Boo's operators on boxed numbers.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang
{
    public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        const BindingFlags Membros = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        // Public field or property named name, most-derived first; a System.Type target gives its statics.
        internal static MemberInfo Membro(object target, string name)
        {
            for (Type t = target as Type ?? target.GetType(); t != null; t = t.BaseType)
            {
                MemberInfo m = (MemberInfo)t.GetField(name, Membros) ?? t.GetProperty(name, Membros);
                if (m != null) return m;
            }
            return null;
        }

        public static object GetProperty(object target, string name)
        {
            object inst = target is Type ? null : target;
            MemberInfo m = Membro(target, name);
            if (m is FieldInfo f) return f.GetValue(inst);
            if (m is PropertyInfo p) return p.GetValue(inst);
            if (name == "length" && target is ICollection c) return c.Count;   // UnityScript's length of a built-in array
            throw new MissingMemberException((target as Type ?? target.GetType()).FullName, name);
        }

        public static object SetProperty(object target, string name, object value)
        {
            object inst = target is Type ? null : target;
            MemberInfo m = Membro(target, name);
            if (m is FieldInfo f) f.SetValue(inst, Coerce(value, f.FieldType));
            else if (m is PropertyInfo p) p.SetValue(inst, Coerce(value, p.PropertyType));
            else throw new MissingMemberException((target as Type ?? target.GetType()).FullName, name);
            return value;
        }

        // target.name[index]; an empty name indexes target itself.
        public static object GetSlice(object target, string name, object[] args)
        {
            IList lista = (IList)(name == "" ? target : GetProperty(target, name));
            return lista[Convert.ToInt32(args[0])];
        }

        public static object SetSlice(object target, string name, object[] args)
        {
            IList lista = (IList)(name == "" ? target : GetProperty(target, name));
            object value = args[1];
            if (lista is System.Array a) value = Coerce(value, a.GetType().GetElementType());
            lista[Convert.ToInt32(args[0])] = value;
            return args[1];
        }

        internal static bool Numero(object o)
        {
            if (!(o is IConvertible c)) return false;
            TypeCode tc = c.GetTypeCode();
            return tc >= TypeCode.SByte && tc <= TypeCode.Decimal;
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null)
            {
                object o = lhs ?? rhs;
                return o == null || (o is UnityEngine.Object u && u == null);
            }
            if (Numero(lhs) && Numero(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }

        public static bool ToBool(object value)
        {
            switch (value)
            {
                case null: return false;
                case bool b: return b;
                case string s: return s.Length > 0;
                case UnityEngine.Object u: return u;
            }
            return !Numero(value) || Convert.ToDouble(value) != 0;
        }

        /// <summary>
        /// Only the four comparisons are handled here, with both sides converted to double, so
        /// other operator names throw and operands that do not convert to double fail; Boo's
        /// runtime dispatches every binary operator, arithmetic included.
        /// </summary>
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
            switch (operatorName)
            {
                case "op_LessThan": return a < b;
                case "op_LessThanOrEqual": return a <= b;
                case "op_GreaterThan": return a > b;
                case "op_GreaterThanOrEqual": return a >= b;
            }
            throw new MissingMethodException("RuntimeServices", operatorName);
        }

        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

        public static float UnboxSingle(object value) { return Convert.ToSingle(value); }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
                return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
            return value;
        }

        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }

        public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
    }
}
