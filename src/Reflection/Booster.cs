/*
 * Keeps per-type object factories, per-type member setters looked up by name, and a set of types
 * marked as sealed. Each registration overwrites any existing entry with the same key. Lookups
 * report a missing entry by returning null or false instead of throwing. The static Instance is
 * shared, and none of the collections are locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GLib;
using CallaRix.Common;

namespace CallaRix.Reflection
{
    public class Booster
    {
        private HashSet<Type> _SealedType = new HashSet<Type>();
        private readonly Dictionary<Type, Func<object>> _FactoryDict = new Dictionary<Type, Func<object>>();

        private readonly Dictionary<Type, Dictionary<string, Action<object, object>>> _SetterDict =
            new Dictionary<Type, Dictionary<string, Action<object, object>>>();

        public static readonly Booster Instance = new Booster();

        public void Dump()
        {
            _FactoryDict.Select(x => x.Key.ToString()).JoinByCRLF().go(Mini.Info);
        }

        public void MarkTypesAsSealed(IEnumerable<Type> types)
        {
            _SealedType.SafeAddRange(types);
        }

        public void MarkTypeAsSealed(Type type)
        {
            _SealedType.Add(type);
        }

        public bool IsMarkSealed(Type type)
        {
            return _SealedType.Contains(type);
        }

        public void Register(Type t, Func<object> fac)
        {
            // Assigning through the indexer means that registering a type again replaces its
            // factory.
            _FactoryDict[t] = fac;
        }

        public Func<object> TryGetCreator(Type type)
        {
            Func<object> fac;
            // The bool result is ignored, so on a miss fac stays null and the caller gets null.
            _FactoryDict.TryGetValue(type, out fac);
            return fac;
        }

        public bool TryGetCreator(Type type, out Func<object> fac)
        {
            return _FactoryDict.TryGetValue(type, out fac);
        }


        public void Register(Type type, string propOrField, Action<object, object> setter)
        {
            // Each type's setters sit in a nested dictionary keyed by member name, and a repeated
            // name replaces the earlier setter.
            _SetterDict.GetOrAdd(type)[propOrField] = setter;
        }

        public bool TryGetSetterDict(Type type, out Dictionary<string, Action<object, object>> ret)
        {
            return _SetterDict.TryGetValue(type, out ret);
        }

        public bool TryGetSetter(Type type, string propOrField, out Action<object, object> setter)
        {
            // The setter must be assigned here because the inner lookup, which assigns it, runs
            // only when the type has any setters.
            setter = null;
            Dictionary<string, Action<object, object>> methods;
            return _SetterDict.TryGetValue(type, out methods) && methods.TryGetValue(propOrField, out setter);
        }
    }
}
