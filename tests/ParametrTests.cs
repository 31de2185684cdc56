/*
 * Checks that cParametr.Create maps each var element to the subclass named by its type attribute
 * and keeps its name attribute. It also checks that ToString gives the text the window shows, and
 * that nodes Create cannot use give null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Xunit;

namespace Logger.Tests
{
    /// <summary>
    /// cParametr.Create on the logger's var elements, and each type's value as the window shows it.
    /// </summary>
    public class ParametrTests
    {
        /// <summary>
        /// Each row holds the var XML, the expected runtime type and the expected shown text.
        /// Dates, times and decimals are built with the same .NET formatting calls, so the rows
        /// hold under any current culture.
        /// </summary>
        public static IEnumerable<object[]> Vars()
        {
            // The prop child comes before the text, and only the text Abc is shown, without the
            // prop's 8.
            yield return new object[] { "<var name='n' type='string'><prop name='max'>8</prop>Abc</var>", typeof(cStringParam), "Abc" };
            yield return new object[] { "<var name='n' type='integer'>1000</var>", typeof(cIntegerParam), "1000" };
            yield return new object[] { "<var name='n' type='inttype'>2</var>", typeof(cIntTypeParam), "2" };
            yield return new object[] { "<var name='n' type='boolean'>t</var>", typeof(cBooleanParam), "Tak" };
            yield return new object[] { "<var name='n' type='enum'><i name='Stopped' value='0'/><i name='Logging' value='1'/>1</var>", typeof(cEnumParam), "Rejestracja" };
            // A raw 25000 is shown as 25 with two decimals, which is a division by 1000. The next
            // row's 1200000 is not converted at all but shown as four dashes.
            yield return new object[] { "<var name='n' type='convertable'>25000</var>", typeof(cConvertableParam), string.Format("{0:0.00}", 25f) };
            yield return new object[] { "<var name='n' type='convertable'>1200000</var>", typeof(cConvertableParam), "----" };
            yield return new object[] { "<var name='n' type='timeduration'><days>0</days><hours>1</hours><mins>10</mins><secs>5</secs><msecs>0</msecs></var>", typeof(cTimeDurationParam), "0d 1h 10m 5s " };
            // With a step prop of 1 minute the seconds part is left out, where the row above shows
            // 5s; both keep the trailing space.
            yield return new object[] { "<var name='n' type='timeduration'><prop name='step'><secs>0</secs><mins>1</mins></prop><days>0</days><hours>1</hours><mins>10</mins><secs>5</secs><msecs>0</msecs></var>", typeof(cTimeDurationParam), "0d 1h 10m " };
            yield return new object[] { "<var name='n' type='date'><year>2026</year><month>3</month><day>15</day></var>", typeof(cDateParam), new DateTime(2026, 3, 15).ToShortDateString() };
            yield return new object[] { "<var name='n' type='datetime'><year>2026</year><month>12</month><day>13</day><hour>10</hour><min>30</min><sec>0</sec></var>", typeof(cDateTimeParam), new DateTime(2026, 12, 13, 10, 30, 0).ToString() };
            // The time type is resolved by its full name in cParametr's assembly instead of by
            // typeof; the date 1/1/1 only carries the 8:05:00 time.
            yield return new object[] { "<var name='n' type='time'><hour>8</hour><min>5</min><sec>0</sec></var>", typeof(cParametr).Assembly.GetType("Logger.cTimeParam"), new DateTime(1, 1, 1, 8, 5, 0).ToShortTimeString() };
        }

        [Theory]
        [MemberData(nameof(Vars))]
        public void CreateGivesEachTypeItsShownValue(string sXml, Type oType, string sShown)
        {
            XmlDocument oXml = new XmlDocument();
            // The config root makes the var the document element's first child, which is the node
            // Create is given.
            oXml.LoadXml("<config>" + sXml + "</config>");

            cParametr oParametr = cParametr.Create(oXml.DocumentElement.FirstChild);

            Assert.IsType(oType, oParametr);
            Assert.Equal("n", oParametr.sName);
            Assert.Equal(sShown, oParametr.ToString());
        }

        [Fact]
        public void CreateRefusesUnknownTypesAndOtherElements()
        {
            XmlDocument oXml = new XmlDocument();
            // Three nodes, each refused: a var with an unknown type, a known type on an element
            // that is not var, and a var without a name.
            oXml.LoadXml("<config><var name='n' type='colour'>red</var><converter name='n' type='integer'>1</converter><var type='integer'>1</var></config>");

            foreach (XmlNode oNode in oXml.DocumentElement.ChildNodes)
                Assert.Null(cParametr.Create(oNode));
        }
    }
}
