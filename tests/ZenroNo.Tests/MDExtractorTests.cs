/*
 * Checks MDExtractor, which reads a picture's metadata directories and gives them as tag lists and
 * as two XML forms. A 320x240 JPEG comes from TestData.Jpeg, and exiftool adds an EXIF artist and
 * two IPTC keywords. The file name and artist hold &, < and >, so Parse succeeds only if both XML
 * forms escape them.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace ZenroNo.Tests
{
    public class MDExtractorTests
    {
        private static XmlDocument Parse(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml fetches no external DTDs or entities while it checks the
            // produced XML.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc;
        }

        [Fact]
        public void ReadsExifIptcAndJpegDirectoriesOfAPicture()
        {
            string picture = Path.Combine(TestData.NewFolder(), "a&b.jpg");
            TestData.Jpeg(picture);
            TestData.Run(TestData.Exiftool, "-overwrite_original \"-EXIF:Artist=Ann <Author>\" -IPTC:Keywords=one -IPTC:Keywords=two \"" + picture + "\"");

            MDExtractor md = new MDExtractor();
            md.Load(picture);
            // Directories are listed by Java-style class names of the com.drew packages.
            foreach (string name in new[] { "com.drew.metadata.iptc.IptcDirectory", "com.drew.metadata.jpeg.JpegDirectory", "com.drew.metadata.exif.ExifDirectory" })
            {
                Assert.Contains(name, md.DirectoryNames);
            }
            Assert.Equal(new[] { "one", "two" }, md.KeywordsIPTC);
            MDExtractor.TagDesc artist = md.AllTagsEXIF().Single(t => t.Name == "Artist");
            Assert.Equal("Ann <Author>", artist.Description);
            Assert.Contains(md.AllTagsJPEG(), t => t.Name == "Image Width" && t.Description == "320 pixels");

            // The normal XML names directories by short name and joins a list tag such as Keywords
            // with ';'.
            XmlDocument normal = Parse(md.AsXML);
            Assert.Equal(picture, normal.SelectSingleNode("/metadataExtractor/file/@name").Value);
            Assert.Equal("one;two", normal.SelectSingleNode("//directory[@name='IPTC']/tag[tagLabel='Keywords']/tagDescription").InnerText);
            Assert.Equal("Ann <Author>", normal.SelectSingleNode("//tag[tagLabel='Artist']/tagDescription").InnerText);

            // The verbose XML names directories by class and gives each tag its hex type. Its
            // tagValue joins list items with a space instead.
            XmlDocument verbose = Parse(md.AsVerboseXML);
            XmlNode keywords = verbose.SelectSingleNode("//directory[@class='com.drew.metadata.iptc.IptcDirectory']/tag[tagLabel='Keywords']");
            Assert.Equal("0x0219", keywords.Attributes["typeHex"].Value);
            Assert.Equal("one two", keywords.SelectSingleNode("tagValue").InnerText);
        }

        [Fact]
        public void AFileThatIsNoJpegLeavesNoDirectories()
        {
            string file = Path.Combine(TestData.NewFolder(), "not.jpg");
            File.WriteAllText(file, "plain text");
            MDExtractor md = new MDExtractor();
            md.Load(file);
            // Load does not throw for a file that is not a JPEG; every list is simply empty.
            Assert.Empty(md.DirectoryNames);
            Assert.Empty(md.KeywordsIPTC);
            Assert.Empty(md.AllTagsEXIF());
        }
    }
}
