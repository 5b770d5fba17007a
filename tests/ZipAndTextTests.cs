/*
 * Checks two helpers. MyNameTransfom, as a SharpZipLib name transform, stores files from nested
 * folders under their bare names. PropertyHelp's text encryption round-trips non-ASCII text, hands
 * back non-Base64 input unchanged, and turns null into an empty string.
 */
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace BelleRia.Tests
{
    public class ZipAndTextTests
    {
        [Fact]
        public void ZippedTreeHasOneFlatEntryPerFile()
        {
            // A GUID-named folder under the temp path keeps runs apart; it is deleted at the end
            // only if every assertion passes.
            string root = Path.Combine(Path.GetTempPath(), "belleria-zip-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "tree", "a", "deep"));
            Directory.CreateDirectory(Path.Combine(root, "tree", "b"));
            File.WriteAllText(Path.Combine(root, "tree", "a", "deep", "one.txt"), "1");
            File.WriteAllText(Path.Combine(root, "tree", "b", "two.txt"), "2");
            string zip = Path.Combine(root, "out.zip");

            using (ZipFile file = ZipFile.Create(zip))
            {
                file.NameTransform = new MyNameTransfom();
                file.BeginUpdate();
                foreach (string path in Directory.GetFiles(Path.Combine(root, "tree"), "*", SearchOption.AllDirectories))
                    file.Add(path);
                file.CommitUpdate();
            }

            using (ZipFile file = new ZipFile(zip))
            {
                // Names are sorted before comparing, since the order GetFiles lists files is not
                // fixed.
                Assert.Equal(new[] { "one.txt", "two.txt" }, file.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray());
            }
            Directory.Delete(root, true);
        }

        [Fact]
        public void EncryptedTextDecryptsBackAndNonBase64IsGivenBack()
        {
            string text = "密码 Grüße, 123";
            string secret = PropertyHelp.EncryptText(text);
            Assert.NotEqual(text, secret);
            Assert.Equal(text, PropertyHelp.DecryptText(secret));
            Assert.Equal("not base64!", PropertyHelp.DecryptText("not base64!"));
            Assert.Equal(string.Empty, PropertyHelp.DecryptText(null));
        }
    }
}
