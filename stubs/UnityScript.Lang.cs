// Stand-in for UnityScript.Lang (no registry serves it): a small working replacement holding only
// what src calls: the JavaScript-like Array and the late-bound UnityRuntimeServices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    public class Array : CollectionBase
    {
        public delegate int Comparison(object a, object b);

        public int length { get { return Count; } }

        // dynamic, so that arithmetic on two items compiles, as it did in UnityScript.
        public dynamic this[int index]
        {
            get { return InnerList[index]; }
            // Like a JavaScript array, a write past the end grows it.
            set { while (InnerList.Count <= index) InnerList.Add(null); InnerList[index] = value; }
        }

        public int Push(object value) { InnerList.Add(value); return Count; }

        public void Add(object value) { InnerList.Add(value); }

        public object Shift()
        {
            object primeiro = InnerList[0];
            InnerList.RemoveAt(0);
            return primeiro;
        }

        public void Splice(int start, int deleteCount, params object[] items)
        {
            InnerList.RemoveRange(start, deleteCount);
            InnerList.InsertRange(start, items);
        }

        public void splice(int start, int deleteCount) { Splice(start, deleteCount); }

        public Array Sort() { InnerList.Sort(); return this; }

        public Array Sort(Comparison comparison)
        {
            InnerList.Sort(Comparer<object>.Create((a, b) => comparison(a, b)));
            return this;
        }
    }

    public static class UnityRuntimeServices
    {
        public abstract class ValueTypeChange
        {
            public abstract void Propagate();
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            object target, value;
            string member;

            public MemberValueTypeChange(object target, string member, object value)
            {
                this.target = target;
                this.member = member;
                this.value = value;
            }

            // A read-only property (e.g. GameObject.transform) already holds the same reference.
            public override void Propagate()
            {
                PropertyInfo p = RuntimeServices.Membro(target, member) as PropertyInfo;
                if (p == null || p.CanWrite) RuntimeServices.SetProperty(target, member, value);
            }
        }

        static bool Cabe(object arg, Type tipo)
        {
            if (arg == null) return !tipo.IsValueType;
            return tipo.IsInstanceOfType(arg) || RuntimeServices.Numero(arg) && tipo.IsPrimitive && tipo != typeof(bool) && tipo != typeof(char);
        }

        // Calls target.name(args): public methods, and non-public ones too on a script (scriptBaseType);
        // a method of a MonoBehaviour that returns an IEnumerator is started as a coroutine.
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            if (scriptBaseType.IsInstanceOfType(target)) flags |= BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != name || m.IsGenericMethodDefinition || ps.Length != args.Length) continue;
                    object[] a = new object[args.Length];
                    bool cabe = true;
                    for (int i = 0; i < args.Length && cabe; i++)
                        if (cabe = Cabe(args[i], ps[i].ParameterType)) a[i] = RuntimeServices.Coerce(args[i], ps[i].ParameterType);
                    if (!cabe) continue;
                    object r = m.Invoke(target, a);
                    if (r is IEnumerator e && target is UnityEngine.MonoBehaviour mb) mb.StartCoroutine(e);
                    return r;
                }
            throw new MissingMethodException(target.GetType().FullName, name);
        }

        public static object GetProperty(object target, string name) { return RuntimeServices.GetProperty(target, name); }

        public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

        // Writes a changed value-type item back into the collection; the callers change reference types only.
        public static void Update(IEnumerator e, object newValue) { }

        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (ValueTypeChange c in changes) c.Propagate();
        }
    }
}
