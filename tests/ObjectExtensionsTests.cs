/*
 * Tests the ZentaVia extension methods: the exception message chain, removal of leading zeros, and
 * the reflection-based CSV and string conversions. Probe supplies a field, an empty string, a
 * property and a throwing getter, and Meldung stands in for that getter's value.
 */
using System;
using System.Reflection;
using Xunit;
using ZentaVia;

namespace AzureBlog_Tests
{
    public class ObjectExtensionsTests
    {
        public class Probe
        {
            public string Feld = "a";
            public string Leer = "";
            public string Eigenschaft { get { return "b"; } }
            public string Fehler { get { throw new InvalidOperationException("kaputt"); } }
        }

        // Die Meldung, die ein werfender Getter ueber Reflection liefert
        private static readonly string Meldung = new TargetInvocationException(null).Message;

        [Fact]
        public void GetWholeMessageFolgtDenInnerenAusnahmen()
        {
            var ex = new Exception("aussen", new InvalidOperationException("innen"));
            // Each exception becomes one "type: message" line ending in \n, outermost first.
            Assert.Equal("System.Exception: aussen\nSystem.InvalidOperationException: innen\n", ex.GetWholeMessage());
        }

        [Theory]
        [InlineData("00120", "120")]
        [InlineData("000", "")]
        [InlineData("", "")]
        public void RemoveLeadingZeros(string eingabe, string erwartet)
        {
            Assert.Equal(erwartet, eingabe.RemoveLeadingZeros());
        }

        [Fact]
        public void ConvertToCSVMitUndOhneLeereWerte()
        {
            // The expected text puts Meldung directly after "b" with no separator. Passing true
            // drops the empty Leer value.
            Assert.Equal("a;;b" + Meldung, new Probe().ConvertToCSV());
            Assert.Equal("a;b" + Meldung, new Probe().ConvertToCSV(true));
            Assert.Equal("a;;b" + Meldung + "\na;;b" + Meldung + "\n", new[] { new Probe(), new Probe() }.ConvertListToCSV());
        }

        [Fact]
        public void ConvertToStringsEineZeileJeWert()
        {
            Assert.Equal("a\n\nb" + Meldung, new Probe().ConvertToStrings());
            Assert.Equal("1\n2\n", new[] { 1, 2 }.ConvertListToString());
        }

        [Fact]
        public void ConvertToStringsWithNamesNimmtNachEinemFehlerDenNaechstenWert()
        {
            Assert.Equal("Feld: a\nLeer: \nEigenschaft: b\nFehler: " + Meldung, new Probe().ConvertToStringsWithNames());
            // A null object gives an empty string instead of throwing.
            Assert.Equal("", ((object)null).ConvertToStringsWithNames());
        }
    }
}
