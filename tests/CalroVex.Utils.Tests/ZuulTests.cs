/*
 * Exercises Zuul's key files and key validation with a made-up key. Two writes for the same
 * customer name into one folder produce two files, the second with a number added, and each reads
 * back its own name, order number and key. The made-up key cannot be turned into an expiry date
 * and flags. ValidKey is checked only for its rejection results.
 */
using System;
using System.IO;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class ZuulTests
    {
        // A made-up key string: twenty characters of the key alphabet, not a key.
        const string MadeUp = "ABCD-EFGH-JKMN-PRST-UVWX";

        [Fact]
        public void KeyFileRoundTripsAndASecondFileGetsANewName()
        {
            // The folder is cleared first so the first write gets the plain file name, not a
            // numbered one left from an earlier run.
            string dir = Path.Combine(Path.GetTempPath(), "CalroVexKeys");
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Assert.True(Zuul.WriteKeyToFile("Acme/Lab", "PO-17", MadeUp, dir));
            Assert.True(Zuul.WriteKeyToFile("Acme/Lab", "PO-18", MadeUp, dir));

            string name, po, key;
            // The slash is dropped from "Acme/Lab", giving "AcmeLab" plus the .TAKey extension.
            Assert.True(Zuul.ReadKeyFile(Path.Combine(dir, "AcmeLab.TAKey"), out name, out po, out key));
            Assert.Equal(new[] { "Acme/Lab", "PO-17", MadeUp }, new[] { name, po, key });
            // The second write found "AcmeLab.TAKey" taken and appended 1.
            Assert.True(Zuul.ReadKeyFile(Path.Combine(dir, "AcmeLab1.TAKey"), out name, out po, out key));
            Assert.Equal("PO-18", po);

            DateTime expires;
            long flags;
            Assert.False(Zuul.GetKeyFromFile(Path.Combine(dir, "AcmeLab.TAKey"), out expires, out flags));
        }

        [Fact]
        public void ValidKeyRefusesBadInput()
        {
            string dir = Path.GetTempPath();
            Assert.Equal(Zuul.ValidationResult.InvalidParameters, Zuul.ValidKey("", "PO-17", MadeUp, dir));
            Assert.Equal(Zuul.ValidationResult.InvalidKey, Zuul.ValidKey("Acme", "PO-17", "ABCD-EFGH", dir));
            // Full length alone is not enough; this twenty-character key is still refused as
            // InvalidKey.
            Assert.Equal(Zuul.ValidationResult.InvalidKey, Zuul.ValidKey("Acme", "PO-17", "ABCD-EFGH-IJKL-MNOP-0RST", dir));
            // The made-up key passes the format checks but fails when decoded.
            Assert.Equal(Zuul.ValidationResult.InvalidDecypher, Zuul.ValidKey("Acme", "PO-17", MadeUp, dir));
        }
    }
}
