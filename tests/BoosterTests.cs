/*
 * Tests Booster lookups on fresh instances rather than the shared singleton, so the tests don't
 * leak registrations into each other. They check that registering a type or setter again replaces
 * the earlier entry. They cover both lookup forms: the one that returns null and the one that
 * returns a bool with an out value. They also check sealed marking and what Dump writes to
 * standard output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CallaRix.Reflection;
using Xunit;

namespace CallaRix.Tests
{
    public class BoosterTests
    {
        [Fact]
        public void RegisterKeepsTheLastFactoryPerType()
        {
            var booster = new Booster();
            Func<object> first = () => "first";
            Func<object> last = () => "last";
            booster.Register(typeof(string), first);
            booster.Register(typeof(string), last);

            Func<object> fac;
            // Checked by reference, so the factory that was registered second must have replaced
            // the first.
            Assert.Same(last, booster.TryGetCreator(typeof(string)));
            Assert.True(booster.TryGetCreator(typeof(string), out fac));
            Assert.Same(last, fac);
            // An unregistered type gives null from the single-argument overload and false from the
            // out overload.
            Assert.Null(booster.TryGetCreator(typeof(int)));
            Assert.False(booster.TryGetCreator(typeof(int), out fac));
        }

        [Fact]
        public void NamedSettersAreFoundByTypeAndName()
        {
            var booster = new Booster();
            Action<object, object> first = (x, y) => { };
            Action<object, object> last = (x, y) => { };
            booster.Register(typeof(string), "Length", first);
            booster.Register(typeof(string), "Length", last);

            Action<object, object> setter;
            Dictionary<string, Action<object, object>> dict;
            Assert.True(booster.TryGetSetter(typeof(string), "Length", out setter));
            Assert.Same(last, setter);
            Assert.True(booster.TryGetSetterDict(typeof(string), out dict));
            Assert.Same(last, dict["Length"]);
            Assert.False(booster.TryGetSetter(typeof(string), "Missing", out setter));
            // A miss still clears the out value to null, for an unknown name as well as for an
            // unknown type.
            Assert.Null(setter);
            Assert.False(booster.TryGetSetter(typeof(int), "Length", out setter));
            Assert.Null(setter);
        }

        [Fact]
        public void MarkedTypesAreSealed()
        {
            var booster = new Booster();
            // Marks can come from a whole sequence or from one type at a time; the check for long
            // shows that only marked types report true.
            booster.MarkTypesAsSealed(new[] { typeof(string), typeof(int) });
            booster.MarkTypeAsSealed(typeof(bool));

            Assert.True(booster.IsMarkSealed(typeof(string)));
            Assert.True(booster.IsMarkSealed(typeof(int)));
            Assert.True(booster.IsMarkSealed(typeof(bool)));
            Assert.False(booster.IsMarkSealed(typeof(long)));
        }

        [Fact]
        public void DumpLogsTypesWithAFactoryOnly()
        {
            var booster = new Booster();
            booster.Register(typeof(string), () => "");
            booster.Register(typeof(int), () => 0);
            // bool gets a setter but no factory, so Dump must leave it out.
            booster.Register(typeof(bool), "Name", (x, y) => { });

            var output = new StringWriter();
            var stdout = Console.Out;
            // Output is captured by swapping Console.Out; the finally block restores it even if
            // Dump throws.
            Console.SetOut(output);
            try
            {
                booster.Dump();
            }
            finally
            {
                Console.SetOut(stdout);
            }
            // The expected text is the two type names in the order they were registered, joined by
            // CRLF and ending in one Environment.NewLine.
            Assert.Equal("System.String\r\nSystem.Int32" + Environment.NewLine, output.ToString());
        }
    }
}
