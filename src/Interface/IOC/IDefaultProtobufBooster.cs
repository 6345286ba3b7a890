/*
 * Contract for applying registrations to a Booster, with resettable usage text.
 */
using System;
using CallaRix.Reflection;

namespace CallaRix.Interface.IOC
{
    public interface IDefaultProtobufBooster
    {
        void Do(Booster booster);
        void ResetUsage();
        String Usage { get; }
    }
}
