// Stand-in for the dynamic runtime that scripts converted from UnityScript call: Boo.Lang.Hash,
// Boo.Lang.Runtime.RuntimeServices (operators, equality, coercion, properties, slices and late-bound
// calls by reflection), and UnityScript.Lang's Array, UnityBuiltins, Extensions and UnityRuntimeServices.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Boo.Lang
{
    public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static bool ToBool(object value)
        {
            switch (value)
            {
                case null: return false;
                case bool b: return b;
                case string s: return s.Length > 0;
                case IConvertible c when IsNumber(value): return c.ToDouble(Inv) != 0;
                default: return true;
            }
        }

        static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte || o is decimal || o is uint;

        static string Text(object o) => o is IFormattable f ? f.ToString(null, Inv) : o?.ToString() ?? "";

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs, Inv) == Convert.ToDouble(rhs, Inv);
            if (lhs is System.Array a && rhs is System.Array b)
                return a.Length == b.Length && Enumerable.Range(0, a.Length).All(i => EqualityOperator(a.GetValue(i), b.GetValue(i)));
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Knows only addition, subtraction, multiplication, division and strict greater and less
        /// than. Any other operator name, such as op_Modulus, throws InvalidOperationException
        /// here, whereas Boo's runtime evaluates it.
        /// </summary>
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            if (operatorName == "op_Addition" && (lhs is string || rhs is string)) return Text(lhs) + Text(rhs);
            if (!IsNumber(lhs) || !IsNumber(rhs))
                throw new InvalidOperationException(operatorName + " is not defined for " + lhs?.GetType().Name + " and " + rhs?.GetType().Name);
            if (lhs is double || rhs is double || lhs is decimal || rhs is decimal)
                return Apply(operatorName, Convert.ToDouble(lhs, Inv), Convert.ToDouble(rhs, Inv), r => r);
            if (lhs is float || rhs is float)
                return Apply(operatorName, Convert.ToDouble(lhs, Inv), Convert.ToDouble(rhs, Inv), r => (float)r);
            if (lhs is long || rhs is long)
                return Apply(operatorName, Convert.ToInt64(lhs, Inv), Convert.ToInt64(rhs, Inv));
            return Apply(operatorName, Convert.ToInt32(lhs, Inv), Convert.ToInt32(rhs, Inv));
        }

        static object Apply(string op, double a, double b, Func<double, object> box)
        {
            switch (op)
            {
                case "op_Addition": return box(a + b);
                case "op_Subtraction": return box(a - b);
                case "op_Multiply": return box(a * b);
                case "op_Division": return box(a / b);
                case "op_GreaterThan": return a > b;
                case "op_LessThan": return a < b;
                default: throw new InvalidOperationException(op);
            }
        }

        static object Apply(string op, long a, long b)
        {
            switch (op)
            {
                case "op_Addition": return a + b;
                case "op_Subtraction": return a - b;
                case "op_Multiply": return a * b;
                case "op_Division": return a / b;
                case "op_GreaterThan": return a > b;
                case "op_LessThan": return a < b;
                default: throw new InvalidOperationException(op);
            }
        }

        static object Apply(string op, int a, int b)
        {
            var r = Apply(op, (long)a, (long)b);
            return r is long l ? (object)(int)l : r;
        }

        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + Text(rhs);
        public static string op_Addition(object lhs, string rhs) => Text(lhs) + rhs;

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType, Inv);
            return value;
        }

        public static int UnboxInt32(object value) => Convert.ToInt32(value, Inv);
        public static float UnboxSingle(object value) => Convert.ToSingle(value, Inv);

        public static object GetProperty(object target, string name)
        {
            var type = target as Type ?? target.GetType();
            var p = type.GetProperty(name, Members);
            if (p != null) return p.GetValue(target is Type ? null : target);
            var f = type.GetField(name, Members);
            if (f != null) return f.GetValue(target is Type ? null : target);
            throw new MissingMemberException(type.Name, name);
        }

        public static object SetProperty(object target, string name, object value)
        {
            var type = target.GetType();
            var p = type.GetProperty(name, Members);
            if (p != null) { p.SetValue(target, Coerce(value, p.PropertyType)); return value; }
            var f = type.GetField(name, Members);
            if (f != null) { f.SetValue(target, Coerce(value, f.FieldType)); return value; }
            throw new MissingMemberException(type.Name, name);
        }

        public static object GetSlice(object target, string name, object[] args)
        {
            if (!string.IsNullOrEmpty(name)) target = GetProperty(target, name);
            var key = args[0];
            switch (target)
            {
                case IDictionary d: return d[key];
                case IList l: return l[Convert.ToInt32(key, Inv)];
                case string s: return s[Convert.ToInt32(key, Inv)];
                default: return Invoke(target, "get_Item", args);
            }
        }

        public static object SetSlice(object target, string name, object[] args)
        {
            if (!string.IsNullOrEmpty(name)) target = GetProperty(target, name);
            var value = args[args.Length - 1];
            switch (target)
            {
                case IDictionary d: d[args[0]] = value; break;
                case IList l: l[Convert.ToInt32(args[0], Inv)] = value; break;
                default: Invoke(target, "set_Item", args); break;
            }
            return value;
        }

        public static object Invoke(object target, string name, object[] args) =>
            InvokeMethod(target.GetType(), target, name, args);

        /// <summary>Calls the overload whose parameters take the arguments' run-time types: exact count first,
        /// then a params array, then optional parameters left out.</summary>
        internal static object InvokeMethod(Type type, object target, string name, object[] args)
        {
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var methods = type.GetMethods(flags).Where(m => m.Name == name).ToList();
            foreach (var tier in new[] { 0, 1, 2 })
                foreach (var m in methods)
                {
                    var bound = Bind(m.GetParameters(), args, tier);
                    if (bound != null) return m.Invoke(target, bound);
                }
            throw new MissingMethodException(type.Name, name);
        }

        /// <summary>
        /// An argument fits a parameter only when its run-time type already is that type, or when
        /// it is null and the parameter is a reference type. So an int never binds to a float
        /// parameter here and the call ends in MissingMethodException, whereas Boo's dynamic
        /// dispatch converts numbers implicitly.
        /// </summary>
        static bool Takes(Type t, object arg) => arg == null ? !t.IsValueType : t.IsInstanceOfType(arg);

        static object[] Bind(ParameterInfo[] ps, object[] args, int tier)
        {
            if (tier == 0)
                return ps.Length == args.Length && ps.Select((p, i) => Takes(p.ParameterType, args[i])).All(x => x) ? args : null;
            if (tier == 1)
            {
                if (ps.Length == 0 || !ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute)) || args.Length < ps.Length - 1) return null;
                var element = ps[ps.Length - 1].ParameterType.GetElementType();
                var fixedCount = ps.Length - 1;
                if (!Enumerable.Range(0, fixedCount).All(i => Takes(ps[i].ParameterType, args[i]))) return null;
                var rest = args.Skip(fixedCount).ToArray();
                if (!rest.All(a => Takes(element, a))) return null;
                var array = System.Array.CreateInstance(element, rest.Length);
                System.Array.Copy(rest, array, rest.Length);
                return args.Take(fixedCount).Append(array).ToArray();
            }
            if (ps.Length <= args.Length || !ps.Skip(args.Length).All(p => p.IsOptional)) return null;
            if (!Enumerable.Range(0, args.Length).All(i => Takes(ps[i].ParameterType, args[i]))) return null;
            return args.Concat(ps.Skip(args.Length).Select(p => p.DefaultValue)).ToArray();
        }
    }
}

namespace UnityScript.Lang
{
    using Boo.Lang.Runtime;

    /// <summary>UnityScript's growable list: setting an index past the end grows it.</summary>
    public class Array : ArrayList
    {
        public int length => Count;

        public override object this[int index]
        {
            get => base[index];
            set
            {
                while (Count <= index) base.Add(null);
                base[index] = value;
            }
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        public static int parseInt(float value) => (int)value;
        public static float parseFloat(string value) => float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    public static class Extensions
    {
        public static int get_length(string s) => s.Length;
        public static int get_length(System.Array a) => a.Length;
    }

    public static class UnityRuntimeServices
    {
        public abstract class ValueTypeChange
        {
            public readonly object Target, Value;
            protected ValueTypeChange(object target, object value) { Target = target; Value = value; }
            internal abstract void Write();
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            readonly string member;
            public MemberValueTypeChange(object target, string member, object value) : base(target, value) { this.member = member; }
            internal override void Write() => RuntimeServices.SetProperty(Target, member, Value);
        }

        public static object GetProperty(object target, string name)
        {
            if (name == "length")
                switch (target)
                {
                    case string s: return s.Length;
                    case System.Array a: return a.Length;
                    case ICollection c: return c.Count;
                }
            return RuntimeServices.GetProperty(target, name);
        }

        public static object Invoke(object target, string name, object[] args, Type scriptBaseType) =>
            target is Type type ? RuntimeServices.InvokeMethod(type, null, name, args) : RuntimeServices.Invoke(target, name, args);

        /// <summary>Writes each changed struct back into its owner, stopping at the first value that is not a struct.</summary>
        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (var change in changes)
            {
                if (!(change.Value is ValueType)) break;
                change.Write();
            }
        }
    }
}
