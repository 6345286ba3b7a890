/*
 * Attribute, allowed only on classes, that records one Type in the public BoostType field.
 */
using System;

namespace CallaRix.Reflection
{
    [AttributeUsage(AttributeTargets.Class)]
    public class HSBoostAttribute : Attribute
    {
        public readonly Type BoostType;
        public HSBoostAttribute(Type boostType)
        {
            BoostType = boostType;
        }
    }
}
