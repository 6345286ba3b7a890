/*
 * Runs a small demo of the reflection booster. Main first scans its own assembly for classes
 * marked with HSBoostAttribute, creates each one as an IHSBoostHelper and calls Do on the shared
 * Booster.Instance, which registers factories and named setters. It then builds a Person from the
 * registered factory and fills it by field name from a dictionary of boxed values. Keys that have
 * no registered setter are reported and skipped. Registration must run before any lookup, because
 * TryGetCreator gives null for a type nothing has registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CallaRix.Reflection;

namespace CallaRix.Example
{
    public class Person
    {
        public string Name;
        public int Age;
        public bool Admin;
        public List<Person> Friends;

        public override string ToString()
        {
            // A null Friends list prints as empty brackets; otherwise the friends' names are
            // joined with ", ", so two friends named A and B print as "friends: [A, B]".
            var friends = Friends == null ? "" : string.Join(", ", Friends.Select(x => x.Name));
            return string.Format("{0}, {1}, admin: {2}, friends: [{3}]", Name, Age, Admin, friends);
        }
    }

    /// <summary>
    /// The attribute is what Main's assembly scan looks for; without it this helper would never
    /// run.
    /// </summary>
    [HSBoost(typeof(Person))]
    public class PersonBoostHelper : AbstractHSBoostHelper<Person>
    {
        protected override void DoInner()
        {
            // Registers one factory for Person and one for List<Person>, so both types can later
            // be created through TryGetCreator.
            Register(() => new Person(), () => new List<Person>());
            Register("Name", (x, v) => x.Name = v);
            // A boxed value for a field like this must be exactly an int; the helper tests show a
            // boxed long throws InvalidCastException.
            Register("Age", (x, v) => x.Age = v);
            Register("Admin", (x, v) => x.Admin = v);
            // List setters behave differently: a value that is not a List<Person> sets the field
            // to null instead of throwing.
            RegisterList<Person>("Friends", (x, v) => x.Friends = v);
        }
    }

    public static class Program
    {
        public static void Main()
        {
            foreach (var type in typeof(Program).Assembly.GetTypes())
            {
                // Passing false means only types that carry the attribute directly are picked up,
                // not types that inherit from a marked class.
                if (type.IsDefined(typeof(HSBoostAttribute), false))
                {
                    ((IHSBoostHelper)Activator.CreateInstance(type)).Do(Booster.Instance);
                }
            }

            // Person's helper has already registered a factory, so the delegate is not null here.
            var person = Booster.Instance.TryGetCreator(typeof(Person))();
            var values = new Dictionary<string, object>
            {
                { "Name", "Ada" },
                { "Age", 36 },
                { "Admin", true },
                { "Friends", new List<Person> { new Person { Name = "Charles" } } },
                { "Email", "ada@example.org" },
            };
            foreach (var pair in values)
            {
                Action<object, object> setter;
                // This returns false for the key with no registered setter, so the last dictionary
                // entry takes the else branch.
                if (Booster.Instance.TryGetSetter(typeof(Person), pair.Key, out setter))
                {
                    setter(person, pair.Value);
                }
                else
                {
                    Console.WriteLine("No setter for {0}, skipped", pair.Key);
                }
            }
            Console.WriteLine(person);
            Booster.Instance.Dump();
        }
    }
}
