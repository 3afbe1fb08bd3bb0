using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using CalroVex.CommonComponents.General;
using CalroVex.Utils.PropertyHandling;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class PropertyGridTests
    {
        [Flags]
        public enum Level { Low = 10, High = 20 }

        static readonly Dictionary<string, string> Table = new Dictionary<string, string>
        {
            { "Speed_DisplayName", "Tempo" }, { "Speed_Description", "From {0} to {1}" },
            { "Gain_Description", "{0} .. {1}" }, { "CatA", "Alpha" }, { "CatB", "Beta" },
            { "Level_Low", "Niedrig" }, { "Level_High", "Hoch" },
        };

        class LevelConverter : LocalizedEnumConverter
        {
            public LevelConverter() : base(typeof(Level), new ResourceManager("None", typeof(Level).Assembly), null) { }
            protected override string GetString(string name) { return Table[name]; }
        }

        class SampleConverter : LocalizedPropertiesTypeConverter
        {
            protected override string GetString(string name) { return Table.TryGetValue(name, out var s) ? s : null; }
        }

        public class Sample
        {
            [LocalizedCategory("CatB", CategoryOrder = 2), PropertyOrder(2), IntValueRange(1, 100)]
            public int Speed { get; set; }

            [LocalizedCategory("CatA", CategoryOrder = 1), PropertyOrder(1)]
            [DoubleValueRange(0.5, 2, Format = DoubleFormatter.DoubleFormat.Fixed, Precision = 2)]
            public double Gain { get; set; }

            [TypeConverter(typeof(LevelConverter))]
            public Level Level { get; set; }

            [DynamicAttributesProvider("HideSecret")]
            public int Secret { get; set; }

            public void HideSecret(PropertyDescriptionAttributes atts) { atts.IsBrowsable = false; }
        }

        [Fact]
        public void GetPropertiesLocalizesOrdersAndHides()
        {
            var props = new SampleConverter().GetProperties(null, new Sample(), null);
            Assert.Equal(new[] { "Level", "Gain", "Speed" }, props.Cast<PropertyDescriptor>().Select(p => p.Name));
            Assert.Equal("Tempo", props["Speed"].DisplayName);
            Assert.Equal("From 1 to 100", props["Speed"].Description);
            Assert.Equal(0.5.ToString("F2") + " .. " + 2.0.ToString("F2"), props["Gain"].Description);
            Assert.Equal(new string('\t', 9) + "Alpha", props["Gain"].Category);
            Assert.True(string.CompareOrdinal(props["Gain"].Category, props["Speed"].Category) < 0);

            var sample = new Sample();
            props["Level"].SetValue(sample, "hoch");
            Assert.Equal(Level.High, sample.Level);
        }

        [Fact]
        public void ConvertersGoBothWaysAndRefuseUnknownText()
        {
            var level = new LevelConverter();
            Assert.Equal(Level.Low, level.ConvertFromString("Niedrig"));
            Assert.Equal("Hoch", level.ConvertToString(Level.High));
            Assert.Equal(Level.Low | Level.High, level.ConvertFromString(level.ConvertToString(Level.Low | Level.High)));
            Assert.Throws<FormatException>(() => level.ConvertFromString("Mittel"));

            var yesNo = new YesNoBooleanConverter();
            Assert.Equal(false, yesNo.ConvertFromString("false"));
            Assert.Equal("True", yesNo.ConvertToString(true));
            Assert.Throws<ArgumentException>(() => yesNo.ConvertFromString("maybe"));
        }
    }
}
