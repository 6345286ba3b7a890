/*
 * Tests AbstractHSBoostHelper through a private Item type and a helper that registers the same
 * kinds of entries as the example program. Boost calls the helper's Do on a fresh Booster
 * directly, so no attribute or assembly scan is needed. The tests set each field through the
 * looked-up setters. They also pin down what happens when a value has the wrong type: scalar
 * fields throw, while list fields are set to null.
 */
using System;
using System.Collections.Generic;
using CallaRix.Reflection;
using Xunit;

namespace CallaRix.Tests
{
    public class HSBoostHelperTests
    {
        private class Item
        {
            public string Name;
            public int Count;
            public bool On;
            public List<Item> Children;
        }

        private class ItemBoostHelper : AbstractHSBoostHelper<Item>
        {
            protected override void DoInner()
            {
                Register(() => new Item(), () => new List<Item>());
                Register("Name", (x, v) => x.Name = v);
                Register("Count", (x, v) => x.Count = v);
                Register("On", (x, v) => x.On = v);
                RegisterList<Item>("Children", (x, v) => x.Children = v);
            }
        }

        private static Booster Boost()
        {
            var booster = new Booster();
            new ItemBoostHelper().Do(booster);
            return booster;
        }

        private static void Set(Booster booster, object target, string name, object value)
        {
            Action<object, object> setter;
            // This asserts the setter exists before calling it, so a missing registration fails
            // the test here instead of causing a null delegate call.
            Assert.True(booster.TryGetSetter(typeof(Item), name, out setter));
            setter(target, value);
        }

        [Fact]
        public void DoRegistersFactoriesAndTypedSetters()
        {
            var booster = Boost();
            var item = (Item)booster.TryGetCreator(typeof(Item))();
            // This factory comes from the second argument of the helper's first Register call.
            var children = (List<Item>)booster.TryGetCreator(typeof(List<Item>))();

            Set(booster, item, "Name", "a");
            Set(booster, item, "Count", 3);
            Set(booster, item, "On", true);
            Set(booster, item, "Children", children);

            Assert.Equal("a", item.Name);
            Assert.Equal(3, item.Count);
            Assert.True(item.On);
            Assert.Same(children, item.Children);
        }

        [Fact]
        public void WrongValueTypesThrowForScalarsAndGiveNullForLists()
        {
            var booster = Boost();
            var item = new Item { Children = new List<Item>() };

            // A boxed long cannot be unboxed into the int field, so the typed setter throws.
            Assert.Throws<InvalidCastException>(() => Set(booster, item, "Count", 3L));
            // An Item[] is not a List<Item>, so the list setter overwrites the existing list with
            // null instead of throwing.
            Set(booster, item, "Children", new Item[0]);
            Assert.Null(item.Children);
        }
    }
}
