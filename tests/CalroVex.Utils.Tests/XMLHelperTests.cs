/*
 * Checks that XMLHelper.FromXml fills the public fields of the requested type from child elements,
 * and that input carrying a DOCTYPE is refused with an InvalidOperationException wrapping an
 * XmlException.
 */
using System;
using System.Xml;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class XMLHelperTests
    {
        public class Sample
        {
            public string Name;
            public int Size;
        }

        [Fact]
        public void BuildsTheObjectAndRefusesADtd()
        {
            var sample = (Sample)XMLHelper.FromXml("<Sample><Name>Disc</Name><Size>25</Size></Sample>", typeof(Sample));
            Assert.Equal("Disc", sample.Name);
            Assert.Equal(25, sample.Size);
            var error = Assert.Throws<InvalidOperationException>(() => XMLHelper.FromXml("<!DOCTYPE Sample [<!ELEMENT Sample ANY>]><Sample><Name>Disc</Name></Sample>", typeof(Sample)));
            // The XmlException inner error shows the DOCTYPE is rejected while the XML is read.
            Assert.IsType<XmlException>(error.InnerException);
        }
    }
}
