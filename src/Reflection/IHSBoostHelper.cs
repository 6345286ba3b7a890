/*
 * A helper's Do writes registrations into a Booster. The generic base stores that Booster and then
 * runs the subclass's DoInner, whose typed Register calls for T become untyped object entries.
 */
using System;
using System.Collections.Generic;
using GLib;
using CallaRix.Common;
using CallaRix.Interface.IOC;

namespace CallaRix.Reflection
{
    public interface IHSBoostHelper
    {
        void Do(Booster booster);
    }


    public abstract class AbstractHSBoostHelper<T> : IHSBoostHelper
        where T : class
    {
        protected abstract void DoInner();

        protected Booster _Booster;
        public void Do(Booster booster)
        {
            // DoInner's Register calls need this field, so calling them before any Do throws a
            // NullReferenceException.
            _Booster = booster;
            DoInner();
        }

        #region 工具函数
        protected void Register(Func<object> fac, Func<object> listFac)
        {
            _Booster.Register(typeof(T), fac);
            // The list factory is keyed by List<T>, so one call covers both T and its list type.
            _Booster.Register(typeof(List<T>), listFac);
        }

        protected void Register(string name, Action<T, string> setter)
        {
            // A value of the wrong type makes the cast throw InvalidCastException, and a target
            // that is not a T reaches the setter as null.
            _Booster.Register(typeof(T), name, (x, y) => setter(x as T, (string)y));
        }
        protected void Register(string name, Action<T, int> setter)
        {
            _Booster.Register(typeof(T), name, (x, y) => setter(x as T, (int)y));
        }
        protected void Register(string name, Action<T, bool> setter)
        {
            _Booster.Register(typeof(T), name, (x, y) => setter(x as T, (bool)y));
        }
        protected void RegisterList<TP>(string name, Action<T, List<TP>> setter) where TP : class
        {
            _Booster.Register(typeof(T), name, (x, y) =>
            {
                // Here as-casts pass null instead of throwing when the types do not match.
                setter(x as T, y as List<TP>);
            });
        }
        #endregion

    }
}
