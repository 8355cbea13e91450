// Stand-in for the Boo script runtime (Boo.Lang.Runtime.RuntimeServices), written from how the converted game calls it.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        public static bool UnboxBoolean(object value) => value is bool b ? b : Convert.ToBoolean(value);

        // Truncates towards zero, as the timers expect ("75.34 s gives 01:15:03").
        public static int UnboxInt32(object value) => value is int i ? i : (int)Convert.ToDouble(value);

        // Boo truthiness: null and false are false, numbers are true when not zero, any other object is true.
        public static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool b) return b;
            if (IsNumber(value)) return Convert.ToDouble(value) != 0.0;
            return true;
        }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            Type from = value.GetType();
            foreach (var op in new[] { "op_Implicit", "op_Explicit" })
                foreach (var t in new[] { from, toType })
                    foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                        if (m.Name == op && m.ReturnType == toType && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(from))
                            return m.Invoke(null, new[] { value });
            if (value is IConvertible && (toType.IsPrimitive || toType == typeof(string) || toType == typeof(decimal)))
                return Convert.ChangeType(value, toType);
            if (toType.IsEnum && IsNumber(value)) return Enum.ToObject(toType, value);
            throw new InvalidCastException("Cannot convert " + from + " to " + toType + ".");
        }

        public static object GetSlice(object target, string name, object[] args)
        {
            object value = string.IsNullOrEmpty(name) ? target : GetMember(target, name);
            if (value is Array a) return a.GetValue(args.Select(x => UnboxInt32(x)).ToArray());
            if (value is IList l && args.Length == 1) return l[UnboxInt32(args[0])];
            var indexer = value.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == args.Length);
            if (indexer == null) throw new MissingMemberException(value.GetType().FullName, "Item");
            var ps = indexer.GetIndexParameters();
            return indexer.GetValue(value, args.Select((x, i) => Coerce(x, ps[i].ParameterType)).ToArray());
        }

        public static object SetProperty(object target, string name, object value)
        {
            Type type = target.GetType();
            for (Type t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, Members);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) { p.SetValue(target, Coerce(value, p.PropertyType)); return value; }
                var f = t.GetField(name, Members);
                if (f != null) { f.SetValue(target, Coerce(value, f.FieldType)); return value; }
            }
            throw new MissingMemberException(type.FullName, name);
        }

        // Reads field or property name of target (the most derived one when a member is hidden).
        internal static object GetMember(object target, string name)
        {
            Type type = target.GetType();
            for (Type t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, Members);
                if (p != null && p.CanRead && p.GetIndexParameters().Length == 0) return p.GetValue(target);
                var f = t.GetField(name, Members);
                if (f != null) return f.GetValue(target);
            }
            throw new MissingMemberException(type.FullName, name);
        }

        // Calls the method name of target whose parameters best take args.
        internal static object InvokeMethod(object target, string name, object[] args)
        {
            args = args ?? new object[0];
            Type type = target.GetType();
            MethodInfo best = null;
            int bestScore = -1;
            for (Type t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(Members))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int s = Score(m.GetParameters(), args);
                    if (s > bestScore) { best = m; bestScore = s; }
                }
            if (best == null) throw new MissingMethodException(type.FullName, name);
            var ps = best.GetParameters();
            return best.Invoke(best.IsStatic ? null : target, args.Select((x, i) => Coerce(x, ps[i].ParameterType)).ToArray());
        }

        // -1 when the parameters cannot take args, otherwise higher for closer matches.
        static int Score(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return -1;
            int score = 1;
            for (int i = 0; i < ps.Length; i++)
            {
                Type p = ps[i].ParameterType;
                object a = args[i];
                if (a == null) { if (p.IsValueType) return -1; continue; }
                if (a.GetType() == p) score += 2;
                else if (p.IsInstanceOfType(a)) score += 1;
                else if (!(IsNumber(a) && (p.IsPrimitive || p.IsEnum))) return -1;
            }
            return score;
        }

        static bool IsNumber(object v) => v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint
            || v is long || v is ulong || v is float || v is double || v is decimal;

        // The game multiplies only: boxed numbers (promoted as C# does) and types with their own operator (Quaternion).
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            if (operatorName == "op_Multiply" && IsNumber(lhs) && IsNumber(rhs))
            {
                if (lhs is double || rhs is double || lhs is decimal || rhs is decimal) return Convert.ToDouble(lhs) * Convert.ToDouble(rhs);
                if (lhs is float || rhs is float) return Convert.ToSingle(lhs) * Convert.ToSingle(rhs);
                if (lhs is long || rhs is long || lhs is ulong || rhs is ulong || lhs is uint || rhs is uint) return Convert.ToInt64(lhs) * Convert.ToInt64(rhs);
                return Convert.ToInt32(lhs) * Convert.ToInt32(rhs);
            }
            // Any operator other than multiplication on two boxed primitive numbers, such as int
            // or double, reaches this search. Those types declare no operator methods, so it ends
            // in the InvalidOperationException below, whereas the Boo runtime computes such
            // operators itself.
            foreach (var t in new[] { lhs?.GetType(), rhs?.GetType() })
            {
                if (t == null) continue;
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    var ps = m.GetParameters();
                    if (m.Name == operatorName && ps.Length == 2 && ps[0].ParameterType.IsInstanceOfType(lhs) && ps[1].ParameterType.IsInstanceOfType(rhs))
                        return m.Invoke(null, new[] { lhs, rhs });
                }
            }
            throw new InvalidOperationException(operatorName + " is not defined for " + lhs?.GetType() + " and " + rhs?.GetType() + ".");
        }

        public static string op_Addition(string lhs, string rhs) => string.Concat(lhs, rhs);
        public static string op_Addition(string lhs, object rhs) => string.Concat(lhs, rhs?.ToString());
        public static string op_Addition(object lhs, string rhs) => string.Concat(lhs?.ToString(), rhs);
    }
}
